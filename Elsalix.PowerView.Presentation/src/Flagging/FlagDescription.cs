/*
 * Builds a text description of a quality flag. It asks which flag codes apply, tests each one
 * against the flag, and passes the description of every code that is set to a shared formatter.
 * Within one call the formatter is reset, given a title, filled and then built.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Flagging
{
    public class FlagDescription : IFlagDescription
    {
        private readonly ISingleFlagDescription _singleFlagDescription;
        private readonly IApplicableFlagCodes _applicableFlagCodes;
        private readonly IFlagDescriptionFormatter _formatter;

        public FlagDescription(ISingleFlagDescription singleFlagDescription, IApplicableFlagCodes applicableFlagCodes,
                               IFlagDescriptionFormatter formatter)
        {
            _singleFlagDescription = singleFlagDescription;
            _applicableFlagCodes = applicableFlagCodes;
            _formatter = formatter;
        }

        public string GetDescription(IPQFlag flag)
        {
            IEnumerable<PQFlag.FlagCode> applicableCodes = _applicableFlagCodes.GetApplicableCodes();

            // The same formatter instance serves every call, so Init is called each time before
            // anything is added.
            _formatter.Init();
            _formatter.AddTitle();

            foreach (PQFlag.FlagCode code in applicableCodes)
            {
                if (flag.CheckFlag(code))
                {
                    // A separator is requested after every matched code, including the last one;
                    // the formatter decides whether it actually appears.
                    _formatter.AddElement(_singleFlagDescription.GetDescription(code));
                    _formatter.AddSeparator();
                }
            }

            return _formatter.Build();
        }
    }
}
