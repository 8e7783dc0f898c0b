/*
 * Picks how voltage ratios are changed for a file version. Instruments 2 or 3 from firmware 11,
 * instrument 4 from firmware 2, and any firmware of instrument 5 get the primary/secondary form.
 * Every other version falls back to the single-ratio form.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class ChangeVoltageRatioFactory
    {
        public IChangeVoltageRatio Get(FileVersion fileVersion)
        {
            if ((fileVersion.InstrumentId == 2 || fileVersion.InstrumentId == 3) && fileVersion.FirmwareId >= 11)
            {
                return new VoltageRatioPrimarySecondary();
            }

            if (fileVersion.InstrumentId == 4 && fileVersion.FirmwareId >= 2)
            {
                return new VoltageRatioPrimarySecondary();
            }

            if (fileVersion.InstrumentId == 5)
            {
                return new VoltageRatioPrimarySecondary();
            }

            return new VoltageRatioSingle();
        }
    }
}
