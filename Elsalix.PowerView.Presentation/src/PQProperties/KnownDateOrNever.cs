/*
 * Date converter showing the Never resource text for MinValue or MaxValue, omitting milliseconds.
 */
using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class KnownDateOrNever : DateConverter
    {
        public KnownDateOrNever () : base(Resources.Never, Localization.GetLongDateTimeWithoutMs)
        {
        }
    }
}
