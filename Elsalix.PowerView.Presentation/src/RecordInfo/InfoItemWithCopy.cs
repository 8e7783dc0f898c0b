/*
 * Adds no behaviour to InfoItem and only fixes its third constructor argument to false.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class InfoItemWithCopy : InfoItem
    {
        public InfoItemWithCopy(string name, string value)
            : base(name, value, false)
        {}
    }
}
