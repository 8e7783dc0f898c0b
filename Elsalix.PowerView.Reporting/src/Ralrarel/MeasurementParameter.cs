/*
 * Report row holding a name and value pair, both stored through ReportRow's Get and Set under the
 * keys "Name" and "Value".
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    public class MeasurementParameter : ReportRow
    {
        public string Name
        {
            get { return Get("Name"); }
            set { Set("Name", value); }
        }

        public string Value
        {
            get { return Get("Value"); }
            set { Set("Value", value); }
        }
    }
}
