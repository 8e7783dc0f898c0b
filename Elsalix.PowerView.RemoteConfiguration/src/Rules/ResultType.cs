/*
 * Parse outcome categories; Undefined is zero and thus the default value.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    public enum ResultType
    {
        Undefined = 0,
        NotEnoughData,
        Success,
        FailedParsingResponse,
        SpecificError,
        InstrumentBusy,
        UnknownQueryCommand
    }
}
