/*
 * Base for axis data; each instance gets its own new AxisProperties.
 */
namespace Elsalix.PowerView.Analyzer
{
    public class AxisData : ISupportAxisProperties
    {
        public IAxisProperties Properties { get; }

        protected AxisData()
        {
            Properties = new AxisProperties();
        }
    }
}
