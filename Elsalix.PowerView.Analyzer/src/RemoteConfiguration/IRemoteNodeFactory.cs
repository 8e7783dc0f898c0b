/*
 * Builds the Windows Forms tree nodes shown for an instrument, given the instrument and its
 * dealer.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.Updater;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IRemoteNodeFactory
    {
        IEnumerable<TreeNode> Build(PVInstrument instrument, Dealer dealer);
    }
}
