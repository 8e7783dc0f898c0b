/*
 * Divides a waveform record's flat sample array into windows. It uses the per-window sample counts
 * in SamplesPerWfRecord when present, and otherwise a uniform length of NumberOfIntervals /
 * NumberOfConsecutiveWf samples. Offsets and lengths come from the same record, so window n spans
 * from GetWindowOffset(n) to GetWindowOffset(n) + GetWindowLength(n).
 */
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView
{
    public class WaveformWindowProperties : IWindowProperties
    {
        private readonly PQDataSingleRecord _rec;

        public WaveformWindowProperties(PQDataSingleRecord rec)
        {
            _rec = rec;
        }
        /// <summary>
        /// With counts, the window count is the number of counts; otherwise integer division drops
        /// a trailing partial window.
        /// </summary>
        public int GetNumberOfWindows(float[] source)
        {
            uint windowsPerRecord = (uint)(_rec.PQRecordProperties.NumberOfIntervals / _rec.PQRecordProperties.NumberOfConsecutiveWf);
            return _rec.PQRecordProperties.SamplesPerWfRecord != null ? _rec.PQRecordProperties.SamplesPerWfRecord.Length : source.Length / (int)windowsPerRecord;
        }

        /// <summary>
        /// With counts [100, 200, 150], window 2 starts at 300. With no counts, 1024 intervals and
        /// 4 consecutive waveforms give a uniform length of 256, so window 3 starts at 768.
        /// </summary>
        public int GetWindowOffset(int windowNo)
        {
            uint windowsPerRecord = (uint)(_rec.PQRecordProperties.NumberOfIntervals / _rec.PQRecordProperties.NumberOfConsecutiveWf);

            return _rec.PQRecordProperties.IsRecordTransient ?

                (_rec.PQRecordProperties.SamplesPerWfRecord != null ?
                    _rec.PQRecordProperties.SamplesPerWfRecord.Take(windowNo).Sum() :
                    windowNo * (int)windowsPerRecord) :

                (_rec.PQRecordProperties.SamplesPerWfRecord != null ?
                    _rec.PQRecordProperties.SamplesPerWfRecord.Take(windowNo).Sum() :
                    windowNo * (int)windowsPerRecord);
        }

        public int GetWindowLength(int windowNo)
        {
            uint windowsPerRecord = (uint)(_rec.PQRecordProperties.NumberOfIntervals / _rec.PQRecordProperties.NumberOfConsecutiveWf);

            return _rec.PQRecordProperties.IsRecordTransient ?

                (_rec.PQRecordProperties.SamplesPerWfRecord != null ?
                    _rec.PQRecordProperties.SamplesPerWfRecord[windowNo] :
                    (int)windowsPerRecord) :

                (_rec.PQRecordProperties.SamplesPerWfRecord != null ?
                    _rec.PQRecordProperties.SamplesPerWfRecord[windowNo] :
                    (int)windowsPerRecord);
        }
    }
}
