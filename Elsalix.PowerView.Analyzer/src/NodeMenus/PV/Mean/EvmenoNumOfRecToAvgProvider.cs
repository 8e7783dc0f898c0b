/*
 * Record count for Evmeno means, taken from fixed periods and ignoring the time span: 10 minutes
 * under harmonic THD, interharmonic THD or flicker groups, and 15 minutes for anything else.
 */
using System;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class EvmenoNumOfRecToAvgProvider : INumberOfRecordsToAverageProvider
    {
        private readonly int _durationSeconds;

        public EvmenoNumOfRecToAvgProvider(int durationSeconds)
        {
            _durationSeconds = durationSeconds;
        }

        public int Get(TimeSpan timeSpan, DataNode loggingData)
        {
            if (ProcessAlgorithmProvider.IsChildOf(loggingData, typeof(HarmonicsTHDGroup))
                || ProcessAlgorithmProvider.IsChildOf(loggingData, typeof(InterHarmonicsTHDGroup))
                || ProcessAlgorithmProvider.IsChildOf(loggingData, typeof(FlickerGroup)))
            {
                // 600 s over the duration gives 200 records at 3 s; a zero duration throws
                // DivideByZeroException.
                return (int)TimeSpan.FromMinutes(10).TotalSeconds / _durationSeconds;
            }

            // 900 s over the duration gives 300 records at 3 s.
            return (int) TimeSpan.FromMinutes(15).TotalSeconds/_durationSeconds;
        }
    }
}
