/*
 * As JN3, but the voltage term divides by 0.05·un, doubling its weight: pmax 100, pem 0, ucg−ud =
 * 0.01·un gives 15, not 7.5.
 */
namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class ReactivePowerCharacteristics_JS1 : IReactivePowerCharacteristics
    {
        public Qem Calculate(float pmax, float pem, float ucg, float ud, float un)
        {
            var value = 0.75 * pmax * (pem / (4 * pmax) + (ucg - ud) / (0.05 * un));
            return new Qem(){Value = value, MaxOffset = 0.1 * pmax};
        }
    }
}
