/*
 * Supplies the Windows Forms tree nodes for remote configuration and chooses between two builders
 * by instrument id. Both builders yield the measurement setup node and the general node first.
 * They then add waveform, transient and emeter nodes depending on the PVInstrument value. Each
 * node carries a fixed Name and a Text taken from resources.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class NodeBuilder : IRemoteNodeFactory
	{
		/// <summary>
		/// Nodes are created lazily, during enumeration. Waveform nodes go to C10005, C10001,
		/// C10006 and C10002, and transient nodes to the same list without C10005. No emeter node
		/// is built here.
		/// </summary>
		public IEnumerable<TreeNode> Build(PVInstrument instrument, Dealer dealer = Dealer.Unknown)
		{

			var measSetupNode = new TreeNode
			{
				Text = Resources.MeasSetup,
				Name = @"NodeMeasurementSetup"
			};

			yield return measSetupNode;

			var generalNode = new TreeNode
			{
				Text = Resources.GenRecorder,
				Name = @"NodeGeneral"
			};
			yield return generalNode;

			if (instrument == PVInstrument.C10005 ||
				instrument == PVInstrument.C10001 ||
				instrument == PVInstrument.C10006 ||
				instrument == PVInstrument.C10002)
			{
				var waveformNode = new TreeNode
				{
					Text = Resources.WfRecorder,
					Name = @"NodeWave"
				};
				yield return waveformNode;
			}

			if (instrument == PVInstrument.C10001 ||
				instrument == PVInstrument.C10006 ||
				instrument == PVInstrument.C10002)
			{
				var transientNode = new TreeNode
				{
					Text = Resources.TransRecorder,
					Name = @"NodeTransient"
				};
				yield return transientNode;
			}
		}
    }

    internal class NodeBuilderHw9 : IRemoteNodeFactory
	{
		/// <summary>
		/// Unlike NodeBuilder, this builder gives C10005 a transient node, and gives C10001 and
		/// C10005 an emeter node, always last. For example, C10005 yields five nodes and C10006
		/// yields four.
		/// </summary>
		public IEnumerable<TreeNode> Build(PVInstrument instrument, Dealer dealer)
		{
			var measSetupNode = new TreeNode
			{
				Text = Resources.MeasSetup,
				Name = @"NodeMeasurementSetup"
			};

			yield return measSetupNode;

			var generalNode = new TreeNode
			{
				Text = Resources.GenRecorder,
				Name = @"NodeGeneral"
			};
			yield return generalNode;          

            if (instrument == PVInstrument.C10005 ||
			instrument == PVInstrument.C10001 ||
			instrument == PVInstrument.C10006 ||
			instrument == PVInstrument.C10002)
			{
				yield return new TreeNode
				{
					Text = Resources.WfRecorder,
					Name = @"NodeWave"
				};
			}

            if (instrument == PVInstrument.C10005 ||
                instrument == PVInstrument.C10001 ||
                instrument == PVInstrument.C10006 ||
                instrument == PVInstrument.C10002)
            {
                yield return new TreeNode
                {
                    Text = Resources.TransRecorder,
                    Name = @"NodeTransient"
                };
            }
            if (instrument == PVInstrument.C10001 ||
				instrument == PVInstrument.C10005)
			{
				yield return new TreeNode
				{
					Text = Resources.EmeterRecorder,
					Name = @"NodeEmeter"
				};
			}
		}
    }

    internal class RemoteRecorderNodeBuilder
    {
        public IRemoteNodeFactory GetFactory(FileVersion fileVersion)
        {
            // Instrument id 5 gets NodeBuilderHw9; every other id, including unknown ones, gets
            // NodeBuilder.
            if (fileVersion.InstrumentId == 5)
            {
                return new NodeBuilderHw9();
            }
            return new NodeBuilder();
        }
    }
}
