/*
 * Converts the clamp settings in a parameter block into clamp data objects, lazily through an
 * iterator.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public class PowerMasterClampDataBuilder
    {
        private readonly ProjectUIF_PARAMS _parameters;

        public PowerMasterClampDataBuilder(ProjectUIF_PARAMS parameters)
        {
            _parameters = parameters;
        }

        public IEnumerable<PowerMasterClampData> BuildAll()
        {
            // The neutral clamp always comes first. If a single CLAMP_PH entry exists it follows;
            // otherwise the per-phase entries follow in the order 1, 2, 3. Callers therefore get
            // either two or four items.
            yield return CommonUtils.CreateFrom(_parameters.CLAMP_N);
            if (_parameters.CLAMP_PH != null)
            {
                yield return CommonUtils.CreateFrom(_parameters.CLAMP_PH);
            }
            else
            {
                yield return CommonUtils.CreateFrom(_parameters.CLAMP_PH1);
                yield return CommonUtils.CreateFrom(_parameters.CLAMP_PH2);
                yield return CommonUtils.CreateFrom(_parameters.CLAMP_PH3);
            }
        }
    }
}
