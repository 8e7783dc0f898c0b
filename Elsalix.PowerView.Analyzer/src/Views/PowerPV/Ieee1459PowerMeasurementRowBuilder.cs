/*
 * Maps a quantity type to the group heading row that goes above it in the IEEE table: Combined,
 * Fundamental or NonFundamental.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    public class Ieee1459PowerMeasurementRowBuilder
    {
        public CustomRmsRow GetRow(QuantityType quantityType)
        {
            switch (quantityType)
            {
                case QuantityType.ActiveCombined:
                    return new CustomRmsRow(Localization.GetGroupName("Combined"));
                case QuantityType.ActiveIeee:
                case QuantityType.RactiveFundFLybl:
                case QuantityType.RactiveFundSqrDiff:
                case QuantityType.FundamentalApparentPower:
                case QuantityType.PowerFactorFund:
                case QuantityType.CosPhiFund:
                    return new CustomRmsRow(Localization.GetGroupName("Fundamental"));
                case QuantityType.DistortionPowerNonFund:
                    return new CustomRmsRow(Localization.GetGroupName("NonFundamental"));
            }
            // Any other type gets null, and callers check for it so that no heading row is added.
            // For example, ApparentIeee falls through to here.
            return default;
        }
    }
}
