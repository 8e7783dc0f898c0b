/*
 * Target Q = 0.75·pmax·(pem/(4·pmax) + (ucg−ud)/(0.1·un)), band 0.1·pmax; pmax 100, pem 100, ucg =
 * ud gives 18.75.
 */
namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class ReactivePowerCharacteristics_JN3 : IReactivePowerCharacteristics
    {
        public Qem Calculate(float pmax, float pem, float ucg, float ud, float un)
        {
            var value = 0.75 * pmax * (pem / (4 * pmax) + (ucg - ud) / (0.1 * un));
            return new Qem(){Value = value, MaxOffset = 0.1 * pmax};
        }
    }
}
