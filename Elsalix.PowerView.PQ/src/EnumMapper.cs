/*
 * Immutable pair of a boxed enum value and its display text, for reverse lookup.
 */
namespace Elsalix.PowerView.PQ
{
    public class EnumMapper
    {
        public EnumMapper(object enumValue, string enumDescription)
        {
            Enum = enumValue;
            Description = enumDescription;
        }

        public object Enum { get; }

        public string Description { get; }
    }
}
