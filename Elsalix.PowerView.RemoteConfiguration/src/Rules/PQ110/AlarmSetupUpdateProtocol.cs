/*
 * Reuses the alarm query rule from AlarmSetupQueryProtocol, but builds its command by serializing
 * Instance, so the command carries the current values.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    using Data;

    internal class AlarmSetupUpdateProtocol : AlarmSetupQueryProtocol
    {
        public AlarmSetupUpdateProtocol(RemoteData setup)
            : base(setup) { }

        public override string GetCommand()
        {
            return Rule.Serialize(Instance);
        }
    }
}
