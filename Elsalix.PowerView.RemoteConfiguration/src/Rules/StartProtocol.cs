/*
 * Base for one-shot commands such as starting a recorder. GetCommand returns the fixed
 * ActivateCommand, and the reply rule uses that same text as its pattern with a spare mapping, so
 * success means the instrument echoed the command exactly.
 */
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    /// <summary>
    ///     Base class for activation protocols (start settings, measurement...)
    /// </summary>
    public abstract class StartProtocol<T> : RemoteProtocol<T>
        where T : new()
    {
        protected abstract string ActivateCommand { get; }

        public StartProtocol(RemoteData data)
            : base(data)
        {
        }

        public override string GetCommand()
        {
            return ActivateCommand;
        }

        protected override ParserRule<T> CreateRule()
        {
            return new ParserRule<T>(Name, ActivateCommand,
                Map.Spare(ActivateCommand));
        }
    }
}
