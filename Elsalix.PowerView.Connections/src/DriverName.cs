/*
 * Lists the instrument drivers a connection can name, with UNKNOWN as a fallback.
 */
namespace Elsalix.PowerView.Connections
{
    public enum DriverName
    {
        MI2892,
        MEASUREMENT_INSTRUMENT,
        UNKNOWN
    }
}
