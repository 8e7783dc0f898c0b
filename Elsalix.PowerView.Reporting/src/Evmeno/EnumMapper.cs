/*
 * Pairs an enum value, held untyped as object, with a description string; both are set only in the
 * constructor.
 */
namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EnumMapper
    {
        public EnumMapper(object enumValue, string enumDescription)
        {
            Enum = enumValue;
            Description = enumDescription;
        }

        public object Enum { get; private set; }

        public string Description { get; private set; }
    }
}
