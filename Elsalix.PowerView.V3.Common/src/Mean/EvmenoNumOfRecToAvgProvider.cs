/*
 * Gives how many logged records make up one averaging block. The target window is 10 minutes under
 * harmonic THD, interharmonic THD or flicker groups, and 15 minutes otherwise. It is divided by
 * the record duration.
 */
using System;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.V3.Common.Mean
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
            // The timeSpan argument is not used; only the node's ancestry matters.
            if (IsChildOf(loggingData, typeof(HarmonicsTHDGroup)) || 
                IsChildOf(loggingData, typeof(InterHarmonicsTHDGroup)) ||
                IsChildOf(loggingData, typeof(FlickerGroup)))
                return (int)TimeSpan.FromMinutes(10).TotalSeconds / _durationSeconds;
            // Integer division truncates: with a 200 s duration, 600/200 = 3 and 900/200 = 4 (not
            // 4.5); a zero duration throws DivideByZeroException.
            return (int) TimeSpan.FromMinutes(15).TotalSeconds / _durationSeconds;
        }

        /// <summary>
        /// The node itself is not tested, only its ancestors, and GetType() == t needs the exact
        /// type, so subclasses of a group type do not match.
        /// </summary>
        private static bool IsChildOf(DataNode node, Type t)
        {
            while (node.Parent != null)
            {
                if (node.Parent.GetType() == t)
                {
                    return true;
                }
                node = node.Parent;
            }

            return false;
        }
    }
}
