/*
 * Chooses between two directory-listing commands by firmware version, and defines DIRSET, which
 * returns every reply line unfiltered.
 */
using System.Linq;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Commands
{

    public class DirOrDirSetCmd
    {
        public CommandBase<string[]> Get(string version, ISpecification<string> spec)
        {
            var factory = new PowerMasterInstrumentFactory();
            var instr = factory.Create(version);
            // The instrument built from the version string supplies an extended firmware version;
            // System.Version throws if that is not a valid version string.
            var priorVersion = new System.Version(instr.FirmwareVersionExtended);
            var minExpectedVersion = new System.Version("1.0.1584");
            
            // For example, 1.0.1600 gets DirSetCmd and the specification goes unused, while
            // 1.0.1500 gets DirCmd with it.
            if (priorVersion >= minExpectedVersion )
            {
                return new DirSetCmd();
            }
            return new DirCmd(spec);
        }
    }

    public class DirSetCmd : CommandBase<string[]>
    {
        public override string GetCommandString()
        {
            return "~SD;DIRSET\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex(@"OK\n\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(@"ERROR\n\r").Success;
        }

        public override string[] GetSuccessArgument()
        {
            // Every piece from the split is returned, including empty ones.
            return (from file in ReceivedData.Split(new[] { "\n\r" }, System.StringSplitOptions.None)
                select file).ToArray();
        }
    }
}
