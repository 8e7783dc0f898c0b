using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.CommandHandlers.RemoteDevice;
using Elsalix.PowerView.Presentation.NodeMenuBuilder;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.Utils;
using Elsalix.PowerView.PQ.UpdateProcess;
using Elsalix.Updater;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IRemoteNodeFactory
    {
        /// <summary>
        /// Builds the tree nodes for one instrument, which depend on the dealer given.
        /// </summary>
        IEnumerable<TreeNode> Build(PVInstrument instrument, Dealer dealer);
    }
}
