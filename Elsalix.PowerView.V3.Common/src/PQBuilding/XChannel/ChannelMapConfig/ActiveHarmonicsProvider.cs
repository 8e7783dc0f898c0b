/*
 * Works out which harmonic orders a recording holds for a given instrument, firmware and nominal
 * frequency. The number of supported orders comes from the nominal frequency. Newer instrument and
 * firmware combinations read each bit of the active-harmonics mask. All others report every
 * supported order.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    internal class ActiveHarmonicsProvider
    {
        private readonly FileVersion _fileVersion;
        private readonly double _nominalFrequency;
        private readonly ulong _activeHarm;

        public ActiveHarmonicsProvider(FileVersion fileVersion, ulong activeHarm, double nominalFrequency)
        {
            _fileVersion = fileVersion;
            _nominalFrequency = nominalFrequency;
            _activeHarm = activeHarm;
        }

        public IList<int> GetListOfActiveHarmonics()
        {
            IList<int> harmList = new List<int>();

            var supportedHarmsNr = GetNrOfSupportedHarmonics();

            switch (_fileVersion.InstrumentId)
            {
                // These cases take the bit mask. Instruments 1 to 3 qualify only from the firmware
                // level shown. Instruments 4 and 5 qualify at any firmware.
                case 1 when _fileVersion.FirmwareId >= 11:
                case 2 when _fileVersion.FirmwareId >= 6:
                case 3 when _fileVersion.FirmwareId >= 2:
                case 4:
                case 5:
                    // Bit i of the mask marks order i as active. For example, mask 10 (binary
                    // 1010) with 51 supported orders gives [1, 3].
                    for (var i = 0; i < supportedHarmsNr; i++)
                        if ((_activeHarm >> i & 1) == 1)
                            harmList.Add(i);

                    break;
                default:
                    // Orders are zero-based, so 21 supported orders give 0 to 20.
                    harmList = Enumerable.Range(0, supportedHarmsNr).ToList();
                    break;
            }

            return harmList;
        }

        private int GetNrOfSupportedHarmonics()
        {
            // The test uses exact equality, so only a nominal frequency of exactly 55 gives 21
            // orders. A value such as 55.0001 gives 51.
            return _nominalFrequency.Equals(55d)
                ? 21
                : 51;
        }
    }
}
