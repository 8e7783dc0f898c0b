/*
 * Computes the same formula and tolerance as JS1: voltage term over 0.05·un, MaxOffset 0.1·pmax.
 */
namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class ReactivePowerCharacteristics_JS2 : IReactivePowerCharacteristics
    {
        public Qem Calculate(float pmax, float pem, float ucg, float ud, float un)
        {
            var value = 0.75 * pmax * (pem / (4 * pmax) + (ucg - ud) / (0.05 * un));
            return new Qem(){Value = value, MaxOffset = 0.1 * pmax};
        }
    }
}
