/*
 * Extends the PQ110 structures with a record entry whose phase wiring, when the settings say AUTO,
 * is read from the entry's meastype field instead of using the base rule.
 */
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.Instrument
{
    internal class PQ110_690Structs : PQ110Structs
    {
        public override NativeData GetRecEntry()
        {
            return new PQ110_690RecEntry();
        }
        
        protected class PQ110_690RecEntry : PQ110RecEntry
        {

            protected override PhaseWiring GetPhaseWiring(IntermediateData pqIntermediateData)
            {
                if (pqIntermediateData.Settings.WiringConfiguration == WiringConfiguration.AUTO)
                {
                    // Bits 12 to 15 of meastype hold the wiring mode: meastype 0x1234 gives 1 and
                    // so FOUR_WIRE_QUARTER, while 0 and every other value give FourWire.
                    int wiring = (int)(REC_ENTRY_PP.meastype >> 12) & 0x0F;
                    switch (wiring)
                    {
                        case 0:     // wiring is set manualy
                            return PhaseWiring.FourWire;
                        case 1:     // wiring is auto detected
                            return PhaseWiring.FOUR_WIRE_QUARTER;                            
                        default:
                            return PhaseWiring.FourWire;                            
                    }
                }                
                return base.GetPhaseWiring(pqIntermediateData);                
            }    
        }

    }

}
