/*
 * Provides three tree context-menu items: one adds a top-level site, one adds a sub-site under a
 * selected site, and one adds a view snapshot. Each item decides whether it is offered through
 * SupportsNode for a selected node and SupportsNullNode for an empty selection. On click, each
 * item changes the model, then locates the new object's tree node through
 * PqModel.FindNodeByActualData and FindTreeNodeByDataNode, selects it and starts in-place editing.
 * The site and snapshot additions run through DataExplorer.CommandManager, while the sub-site
 * addition calls PQDataManager directly. The selection step must come after the model change,
 * because the tree node is looked up from the newly created data.
 */
using System.Drawing;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Offered only when no node is selected, never for a specific node.
    /// </summary>
    class AddSiteMenuItem : NodeMenuItem
    {
        public override bool SupportsNode(DataNode dataNode)
        {
            return false;
        }

        public override bool SupportsNullNode()
        {
            return true;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("ContextMenuAddSite"); }
        }

        public override Image MenuItemImage
        {
            get { return Resources.nodeSite; }
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            // The command is kept in a variable so that its Site property can be read after
            // Execute to find the site that was created.
            var addSiteCommand = new SiteAddCommand(PqModel);
            DataExplorer.CommandManager.Execute(addSiteCommand);

            // The new site is selected and put into rename mode at once.
            TreeView.SelectedNode = TreeView.FindTreeNodeByDataNode(PqModel.FindNodeByActualData(addSiteCommand.Site));
            // BeginNodeEdit takes no argument, so it relies on SelectedNode having been set on the
            // line above.
            TreeView.BeginNodeEdit();
        }

        public AddSiteMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }
    }

    /// <summary>
    /// Offered only for a node of type Site and never when nothing is selected.
    /// </summary>
    class AddSubSiteMenuItem : NodeMenuItem
    {
        public override bool SupportsNode(DataNode dataNode)
        {
            return dataNode.DataNodeType == DataNodeType.Site;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("ContextMenuAddSubSite"); }
        }

        public override Image MenuItemImage
        {
            get { return Resources.nodeSite; }
        }

        /// <summary>
        /// Adds a sub-site to the selected site and moves every record directly under the site into
        /// it.
        /// </summary>
        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {

            // The handler reads the tree's current selection, not a node passed to it, so it does
            // nothing when nothing is selected or when the selected data is not a PQSite.
            var dataNode = TreeView.SelectedNode?.DataNode;
            if (dataNode == null) return;

            var site = dataNode.ActualData as PQSite;
            if (site == null) return;


            // The sub-site is created through the data manager directly rather than through a
            // command, unlike the other two additions here.
            var subSite = PqModel.PQDataManager.AddSubSiteToSite(site);

            // Only record nodes holding a PQDataSingleRecord are moved; other children stay on the
            // site.
            if (dataNode.HasRecordChildren)
            {
                // The eight record node types are OR-ed into one mask, so a single GetDataNodes
                // call gathers every kind of record.
                var allRecords = dataNode.GetDataNodes(
                    DataNodeType.RecordGeneral | DataNodeType.RecordVoltageQuality |
                    DataNodeType.RecordIp | DataNodeType.RecordInrush | DataNodeType.RecordEmeter |
                    DataNodeType.RecordTransient | DataNodeType.RecordWaveform | DataNodeType.RecordLongWaveform);

                foreach (var node in allRecords)
                {
                    if (node.ActualData is PQDataSingleRecord record)
                        PqModel.PQDataManager.SetRecordSubSite(record, subSite);
                }
            }

            // The parent is expanded first so the new sub-site node is visible before it is
            // selected for editing.
            TreeView.FindTreeNodeByDataNode(dataNode).Expand();
            // The sub-site's node is looked up from the object returned by AddSubSiteToSite, so
            // this only works once the model holds that object.
            TreeView.SelectedNode = TreeView.FindTreeNodeByDataNode(PqModel.FindNodeByActualData(subSite));
            TreeView.BeginNodeEdit();
        }

        public AddSubSiteMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }
    }


    /// <summary>
    /// Offered for a selected node or for an empty selection, in both cases only when some record
    /// has checked children to capture.
    /// </summary>
    class AddViewSnapshotMenuItem : NodeMenuItem
    {
        /// <summary>
        /// Offered only when the node's parent record has checked children to snapshot.
        /// </summary>
        public override bool SupportsNode(DataNode dataNode)
        {
            var record = dataNode.GetParentRecordNode();
            if (record == null) return false;

            return record.HasCheckedChildren;
        }

        public override bool SupportsNullNode()
        {
            // With no selection, the tree's active data node decides instead; the &&
            // short-circuits, so a null active node gives false rather than throwing.
            return TreeView.ActiveDataNode != null && TreeView.ActiveDataNode.HasCheckedChildren;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("ContextMenuAddViewSnapshot"); }
        }

        public override Image MenuItemImage
        {
            get { return Resources.ViewSnapshot; }
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            var viewSnapShot = DataExplorer.CreateViewSnapshot();
            // A null snapshot means there was nothing to capture, so nothing is added.
            if(viewSnapShot == null) return;

            // Unlike the null check above, adding the snapshot goes through the command manager,
            // the same way sites are added.
            DataExplorer.CommandManager.Execute(new Presentation.ModelCommands.ViewSnapshotAddCommand(PqModel, viewSnapShot));
            TreeView.SelectedNode = TreeView.FindTreeNodeByDataNode(PqModel.FindNodeByActualData(viewSnapShot));
            TreeView.BeginNodeEdit();
        }

        public AddViewSnapshotMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }
    }
}
