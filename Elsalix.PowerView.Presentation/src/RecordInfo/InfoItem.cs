/*
 * Immutable name and value pair for one row of record information, with an extra flag that
 * defaults to false when the caller omits it.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class InfoItem : IInfoItem
    {
        public bool IsClampDescription { get; }
        public string Name { get; }
        public string Value { get; }

        public InfoItem(string name, string value, bool isClampDesc = false)
        {
            Name = name;
            Value = value;
            IsClampDescription = isClampDesc;
        }
    }
}
