/*
 * Turns the string fields of a clamp settings element into a PowerMasterClampData. Each field is
 * parsed by a TryParse extension whose success flag is dropped, so a field that fails to parse
 * passes on whatever the extension leaves in the out variable. Only DIRECTION gets an explicit
 * fallback.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.Utils
{
    public static class CommonUtils
    {
        public static PowerMasterClampData CreateFrom(this ProjectUIF_PARAMSCLAMP_PH clamp)
        {
            int typeInd;
            clamp.TYPE_IND.TryParseInt(out typeInd);

            string name = clamp.NAME;

            int type;
            clamp.TYPE.TryParseInt(out type);

            float range;
            clamp.RANGE.TryParseFloat(out range);

            float cRange;
            clamp.CURRENT_RANGE.TryParseFloat(out cRange);

            int parallelFeeders;
            clamp.PARALLEL_FEEDERS.TryParseInt(out parallelFeeders);

            int wiresNumber;
            clamp.WIRES_NUM.TryParseInt(out wiresNumber);

            int ts1;
            clamp.TRAFO.TryParseInt(out ts1);

            int primCurrent;
            clamp.TRAFO_PRIM_I.TryParseInt(out primCurrent);

            int secCurrent;
            clamp.TRAFO_SEC_I.TryParseInt(out secCurrent);

            float atlA;
            clamp.A_NA_V.TryParseFloat(out atlA);

            int autoRange;
            clamp.AUTORANGE.TryParseInt(out autoRange);

            // Direction falls back to Default when the element is missing or not an
            // integer.
            var direction = ClampDirection.Default;
            int dir;
            if (clamp.DIRECTION != null && clamp.DIRECTION.TryParseInt(out dir))
            {
                // The cast keeps any integer, including one that matches no named ClampDirection
                // member.
                direction = (ClampDirection) dir;
            }

            // The arguments are positional and several share a type, so their order must follow
            // the PowerMasterClampData constructor exactly; swapping two ints would still compile.
            return new PowerMasterClampData(typeInd, name, type, range, cRange, parallelFeeders,
                wiresNumber, ts1, primCurrent, secCurrent, atlA, autoRange, direction);
        }
    }
}
