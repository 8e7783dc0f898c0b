/*
 * Chooses the aggregation for a measurement from its interval type, its channel quantity and its
 * position in the tree. Minimum and maximum intervals get MinProcessAlgorithm or
 * MaxProcessAlgorithm. Average, RMS and undefined intervals get averaging for frequency or power
 * and energy data, and RMS otherwise. Any other interval gets null. IsChildOf is also used by
 * EvmenoNumOfRecToAvgProvider.
 */
using System;
using Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class ProcessAlgorithmProvider : IProcessAlgorithmProvider
    {
        public IProcessAlgorithm Get(PQMeasurement measurment, DataNode dataNode)
        {
            var pqChannel = measurment.ParentChannel;
            // The quantity type is read from the parent channel, so a measurement without one is
            // rejected here.
            if (pqChannel == null) throw new ArgumentNullException("pqChannel");
            var qType = pqChannel.QuantityInfo.QuantityType;

            // Both lookups run. Their interval sets do not overlap, so at most one result is
            // non-null; the loop keeps that one, or leaves null when both are null.
            IProcessAlgorithm[] providedProcAlgorihms = {
                                                            GetBy(measurment.IntervalType),
                                                            GetBy(measurment.IntervalType, dataNode, qType)
                                                        };

            IProcessAlgorithm result = null;
            for (int i = 0; i < providedProcAlgorihms.Length; i++)
            {
                if (providedProcAlgorihms[i] != null)
                {
                    result = providedProcAlgorihms[i];
                    break;
                }
            }

            return result;
        }
		
		/// <summary>
		/// Walks the parent chain and matches exact runtime types only, so a subclass of t does not
		/// count, and the node itself is not checked.
		/// </summary>
		public static bool IsChildOf(DataNode node, Type t)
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

        private IProcessAlgorithm GetBy(IntervalType intervalType)
        {
            switch (intervalType)
            {
                case IntervalType.Min1:
                    return new MinProcessAlgorithm();

                case IntervalType.Max1:
                case IntervalType.Max1EN:
                case IntervalType.Max1Half:
                case IntervalType.MaxFull:
                case IntervalType.MaxEvent:
                case IntervalType.MaxPrecise1p:
                case IntervalType.MaxPrecise3p:
                    return new MaxProcessAlgorithm();

                default:
                    return null;
            }
        }
        private IProcessAlgorithm GetBy(IntervalType intervalType, DataNode dataNode, QuantityType qType)
        {
            switch (intervalType)
            {
                case IntervalType.Avg:
                case IntervalType.AvgEN:
                case IntervalType.AvgFull:
                case IntervalType.AvgHalf:
                case IntervalType.Rms:
                case IntervalType.AvgEvent:
                case IntervalType.Undefined:
                case IntervalType.RmsPrecise:
                case IntervalType.AvgPrecise1p:
                case IntervalType.AvgPrecise3p:

                    // For example, AvgEN on a frequency channel gives averaging, AvgEN under
                    // PowerEnergyGroup gives averaging, and AvgEN anywhere else gives RMS.
                    // Frequency is tested before the tree position.
                    if (qType == QuantityType.Freq)
                    {
                        return new V3.Common.Logic.AvgProcessAlgorithm();
                    }

                    if (IsChildOf(dataNode, typeof(PowerEnergyGroupPV)) ||           // Power and Energy
                        IsChildOf(dataNode, typeof(PowerEnergyGroup)))
                    {
                        return new V3.Common.Logic.AvgProcessAlgorithm();
                    }

                    return new V3.Common.Logic.RmsProcessAlgorithm();
            }

            return null;
        }
    }
}
