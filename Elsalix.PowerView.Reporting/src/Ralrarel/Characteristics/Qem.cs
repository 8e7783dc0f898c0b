/*
 * Reactive-power target Value, with MaxOffset as the half-width of the band a measured value must
 * fall strictly inside.
 */
namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class Qem
    {
        public double Value { get; set; }
        public double MaxOffset { get; set; }
    }
}
