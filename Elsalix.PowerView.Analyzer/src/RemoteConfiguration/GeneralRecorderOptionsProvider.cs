/*
 * Picks the general recorder options: instrument ids 4 and 5 get GeneralRecorderOptionsXt, built
 * from the model and file version, and every other id gets GeneralRecorderOptions.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    class GeneralRecorderOptionsProvider
    {
        public GeneralRecorderOptionsBase Get(PVInstrument instrument, FileVersion fileVersion)
        {
           if (fileVersion.InstrumentId == 4 || fileVersion.InstrumentId ==5)
           {
               return new GeneralRecorderOptionsXt(instrument,fileVersion);
           }
           return new GeneralRecorderOptions();
        }
    }
}
