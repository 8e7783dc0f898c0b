/*
 * Builds clamp update commands: GetCommand serializes Instance through a lazily built rule whose
 * pattern comes from the overridable ClampCommand, so the N variant only swaps the prefix and the
 * settings object.
 */
using System.Diagnostics;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Map = Elsalix.PowerView.RemoteConfiguration.Parser.Map;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class ClampSetupUpdateProtocol : ClampSetupQueryProtocol
    {
        /// <summary>
        /// Null until UpdateRule is first read, then reused for later calls.
        /// </summary>
        private ParserRule<ClampSetup> _updateRule;


        public ClampSetupUpdateProtocol(Data.RemoteData setup) : base(setup)
        {
        }


        protected IParserRule<ClampSetup> UpdateRule
        {
            get
            {
                // Virtual dispatch picks the subclass prefix, so the N variant's pattern becomes
                // "CN0{3}"; SelectedFlexRange is the only mapped field.
                _updateRule = _updateRule
                              ?? new ParserRule<ClampSetup>(Name,
                                                            ClampCommand + "0{3}",
                                                            Map.Field("SelectedFlexRange")
                                  );

                return _updateRule;
            }
        }


        /// <summary>
        /// Serializes the current Instance on each call, while the rule itself stays cached.
        /// </summary>
        public override string GetCommand()
        {
            return UpdateRule.Serialize(Instance);
        }
    }


    internal class ClampNSetupUpdateProtocol : ClampSetupUpdateProtocol
    {
        public ClampNSetupUpdateProtocol(Data.RemoteData setup) : base(setup)
        {
        }


        protected override string ClampCommand => "CN";

        /// <summary>
        /// Read on every access, so GetCommand uses whatever ClampsN holds at that moment.
        /// </summary>
        protected override ClampSetup Instance
        {
            [DebuggerStepThrough]
            get { return RemoteData.Settings.ClampsN; }
        }
    }
}
