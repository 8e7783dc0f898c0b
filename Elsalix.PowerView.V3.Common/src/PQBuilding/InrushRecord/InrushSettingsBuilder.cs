/*
 * Turns the text fields of an inrush parameter block into an InrushXtSettings object, and a null
 * block gives back default settings. LEVEL is always assigned, even when parsing fails. SLOPE,
 * DURATION and PRETRIGGER are assigned only when they parse, so otherwise they keep the object's
 * own defaults.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class InrushSettingsBuilder
    {
        private readonly ProjectUIF_PARAMSINRUSH_PARAMS _parameters;

        public InrushSettingsBuilder(ProjectUIF_PARAMSINRUSH_PARAMS parameters)
        {
            _parameters = parameters;
        }

        public InrushXtSettings Build()
        {
            var inrushXtSettings = new InrushXtSettings();

            if (_parameters == null)
                return inrushXtSettings;

            // float.TryParse and double.TryParse follow the current culture, so the decimal
            // separator in the text must match it for a value to parse.
            float.TryParse(_parameters.LEVEL, out var level);
            inrushXtSettings.InrushLevel = level;

            double tmpData;
            if (double.TryParse(_parameters.SLOPE, out tmpData))
            {
                // Converting the double to the enum truncates toward zero, so "1.7" becomes value
                // 1.
                inrushXtSettings.InrushSlope = (InrushSlopeEnum) tmpData;
            }

            if (double.TryParse(_parameters.DURATION, out tmpData))
            {
                inrushXtSettings.InrushDuration = tmpData;
            }

            if (double.TryParse(_parameters.PRETRIGGER, out tmpData))
            {
                inrushXtSettings.InrushPretrigger = tmpData;
            }

            return inrushXtSettings;
        }
    }
}
