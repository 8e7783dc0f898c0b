/*
 * Chooses which window-properties object to create for a record from the normalized file version
 * of the instrument that recorded it. Depending on the instrument id and firmware id, it returns
 * either WaveformWindowProperties or SimpleWaveformWindowProperties, each built around the same
 * record.
 */
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class WindowPropertiesFactory : IWindowPropertiesFactory
    {
        public IWindowProperties GetWindowProperties(PQDataSingleRecord parent)
        {
            var ver = parent.PQRecordProperties.ActualInstrumentUsed.FileVersionNormalized;

            IWindowProperties result;

            switch (ver.InstrumentId)
            {
                case 1:
                    {
                        // For instrument id 1, firmware id 9 or higher gets
                        // WaveformWindowProperties. For example, firmware 8 gets the simple kind.
                        result = (ver.FirmwareId >= 9)
                            ? new WaveformWindowProperties(parent)
                            : new SimpleWaveformWindowProperties(parent);
                        break;
                    }

                case 2:
                    {
                        // For instrument id 2 the threshold is 2: firmware 1 gets the simple kind,
                        // and 2 and up get WaveformWindowProperties.
                        result = (ver.FirmwareId >= 2)
                            ? new WaveformWindowProperties(parent)
                            : new SimpleWaveformWindowProperties(parent);
                        break;
                    }

                // Ids 3 to 5 get WaveformWindowProperties whatever the firmware id.
                case 3:
                case 4:
                case 5:
                    {
                        result = new WaveformWindowProperties(parent);
                        break;
                    }

                // Every other instrument id falls back to SimpleWaveformWindowProperties.
                default:
                    {
                        result = new SimpleWaveformWindowProperties(parent);
                        break;
                    }
            }

            return result;
        }
    }
}
