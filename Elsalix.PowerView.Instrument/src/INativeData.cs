/*
 * Declares the contract that parses bytes from a BinaryQueue into a record, returning a
 * ParserResult and taking a ParserExceptionHandling choice from the caller.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Members are implicitly numbered 0 to 2 in declaration order, so ThrowAllExceptions is the
    /// default of an unassigned field.
    /// </summary>
    public enum ParserExceptionHandling { ThrowAllExceptions, ThrowAllExceptCookie, ReturnResultOnly };

    public interface INativeData
    {
        ParserResult GetParserResult(ParserExceptionHandling parserExceptionHandling, BinaryQueue receiveBuffer, StateData stateData, IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord);
    }

    public enum ParserResult
    {
        /// <summary>
        /// Undefined is first, so it is the value 0 of any ParserResult that has not been assigned.
        /// </summary>
        Undefined,
        Success,
        CookieNotFound,
        NotEnoughDataForCookie,
        NotEnoughDataForObject,
        DeserializationError,
        CRCError,                   // a.k.a. checksum error
    };
}
