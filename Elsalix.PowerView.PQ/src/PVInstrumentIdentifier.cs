/*
 * Turns the model string an instrument reports into a PVInstrument value.
 */
namespace Elsalix.PowerView.PQ
{
    public  class PVInstrumentIdentifier : IInstrumentIdentifier
    {
        public PVInstrument GetInstrument(string actualModel)
        {
            // Matching is exact and case-sensitive, so spacing matters: only the literal "MI2792"
            // yields Unknown, and any string not listed, null included, takes the default branch
            // and yields the same value as "MI 2892".
            switch (actualModel)
            {
                case "MI 2893":
                    return PVInstrument.PowerMasterXt;
                case "MI 2892":
                case "MW 9690":
                    return PVInstrument.PowerMaster;
                case "MI 2883":
                case "MW 9683":
                    return PVInstrument.EnergyMaster;
                case "MI 2885":
                    return PVInstrument.MasterQ4;
                case "MI 2891":
                    return PVInstrument.PowerSimulator;
                case "CS 2890":
                case "MI 2890":
                    return PVInstrument.PowerSimulatorCalibrator;
                case "MI 2884":
                    return PVInstrument.EnergyMasterXa;
                case "MI2792":
                    return PVInstrument.Unknown;
                default:   // old instruments don't give the Model
                    return PVInstrument.PowerMaster;
            }
        }

       
    }
}
