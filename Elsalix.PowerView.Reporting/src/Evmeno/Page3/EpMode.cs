/*
 * Two-value mode choice, Custom or Automatic, converted for display through EnumTypeConverter.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EpMode
    {
        [EnumDisplayName("Custom")]
        Custom,
        [EnumDisplayName("Automatic")]
        Automatic
    }
}
