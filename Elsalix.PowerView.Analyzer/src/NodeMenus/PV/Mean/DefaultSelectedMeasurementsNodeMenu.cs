/*
 * Lets the user save the set of checked measurement leaves under a record as a named filter, and
 * later re-apply or delete those filters. GetMenuItem builds a drop-down with a Save as entry
 * followed by one entry per stored filter. The filters are listed from the injected filter logic
 * at build time, and each has Activate and Delete sub-entries. Saving copies the harmonic, phase
 * and quantity fields of every checked leaf into a TreeNodeFilter. Activating unchecks all leaves
 * and re-checks those whose channel matches any stored element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Presentation;

using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class DefaultSelectedMeasurementsNodeMenu : NodeMenuItem
    {
        /// <summary>
        /// Store for saved filters; every read, save and delete in this menu goes through it.
        /// </summary>
        private readonly ITreeNodeFilterRepositoryLogic _filterLogic;

        public DefaultSelectedMeasurementsNodeMenu(ISupportTreeViewModel dataExplorer,
            ITreeNodeFilterRepositoryLogic filterLogic) : base(dataExplorer)
        {
            _filterLogic = filterLogic;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Elsalix.PowerView.Presentation.Localization.GetString("DefaultSelectMeasurementsNode_Title"); }
        }

        public override System.Drawing.Image MenuItemImage
        {
            get { return null; }
        }

        /// <summary>
        /// The top item only opens the drop-down.
        /// </summary>
        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
        }

        public override bool SupportsNode(DataNode dataNode)
        {
            // Checks the tree's selected node for its type but the passed node for measurements,
            // so both must fit.
            if (TreeView.SelectedNodes.Count != 1)
            {
                return false;
            }
            if (!TreeView.SelectedNode.DataNode.DataNodeType.IsNodeTypeRecordIp())
            {
                return false;
            }
            if (!dataNode.ContainsMeasurements)
            {
                return false;
            }
            
            return true;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        protected override ToolStripItem GetMenuItem(bool enabled)
        {
            // Returns null instead of an item when the current selection is not supported.
            if (!SupportsNode(DataExplorer.TreeView.SelectedNode?.DataNode))
            {
                return null;
            }
            var baseMenuItem = new ToolStripMenuItem(MenuItemText, MenuItemImage);
            ApplyDefaultSettings(baseMenuItem, enabled);
            // With no records loaded, the item is returned without a drop-down.
            if (PqModel.PQData.PQDataRecords.Count > 0 && DataExplorer.TreeView.SelectedNode != null)
            {
                // A selected node index past the end of the record list yields no item at all; for
                // example, index 3 with 3 records returns null.
                if (DataExplorer.TreeView.SelectedNode.Index >= PqModel.PQData.PQDataRecords.Count)
                {
                    return null;
                }
                baseMenuItem.DropDownItems.AddRange(GetAvailableFilters());
            }
            return baseMenuItem;
        }

        /// <summary>
        /// Rebuilt on every menu build, so filters saved or deleted since then show up the next
        /// time the menu opens.
        /// </summary>
        private ToolStripItem[] GetAvailableFilters()
        {
            var list = new List<ToolStripItem>();

            var stripMenuItem = new ToolStripMenuItem
            {
                Text = Elsalix.PowerView.Presentation.Localization.GetString("Shared_SaveAs")
            };

            stripMenuItem.Click += (sender, args) =>
            {
                // Only leaves that are checked are saved; a checked inner node adds nothing by
                // itself.
                List<DataNode> toSave =
                    DataExplorer.TreeView.SelectedNode.DataNode.GetAllChildren(x => x.IsLeaf && x.IsChecked).ToList();

                // An empty selection would store a filter that matches nothing, so the user is
                // told and no dialog opens.
                if (!toSave.Any())
                {
                    MessageBox.Show(
                        Elsalix.PowerView.Presentation.Localization.GetString("DefaultSelectMeasurements_UnableToCreateFilter_Description"),
                        Elsalix.PowerView.Presentation.Localization.GetString("Shared_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                using (var saveDialog = new SaveTreeNodeFilterDialog())
                {
                    saveDialog.ShowDialog(MDIParentForm.MainForm);
                    // Cancelling the dialog stores nothing.
                    if (saveDialog.DialogResult == DialogResult.OK)
                    {
                        // Id is a new Guid from the TreeNodeFilter initializer, so each save
                        // creates a separate entry even when a title is repeated.
                        var saveObject = new TreeNodeFilter
                        {
                            Title = saveDialog.Title,
                        };

                        foreach (var dataNode in toSave)
                        {
                            // Stores the node's own fields; activation later compares them against
                            // the channel's QuantityInfo.
                            saveObject.Filters.Add(new TreeNodeFilterElement
                            {
                                HarmonicNumber = dataNode.HarmonicNumber,
                                PhaseNumber = dataNode.PhaseNo,
                                PhaseType = dataNode.PhaseType,
                                QuantityType = dataNode.QuantityType,
                            });
                        }

                        _filterLogic.AddFilter(saveObject);
                    }
                }

                list.Add(ApplyDefaultSettings(stripMenuItem, true));
            };
            list.Add(stripMenuItem);

            // Each tuple is the stored Guid and title; the Guid goes into every Tag so the click
            // handlers can find the filter.
            foreach (var (id, titleStr) in _filterLogic.GetFiltersMetaData())
            {
                stripMenuItem = new ToolStripMenuItem
                {
                    Tag = id,
                    Image = null,
                    Text = titleStr
                };

                var activate = new ToolStripMenuItem
                {
                    Tag = id,
                    Text = Elsalix.PowerView.Presentation.Localization.GetString("Shared_Activate"),
                };

                activate.Click += OnStripMenuItemClick;
                stripMenuItem.DropDownItems.Add(activate);

                var remove = new ToolStripMenuItem
                {
                    Tag = id,
                    Text = Elsalix.PowerView.Presentation.Localization.GetString("Shared_Delete"),
                };

                // Deletes only after the user confirms with OK.
                remove.Click += (o, eventArgs) =>
                {
                    if (MessageBox.Show(
                        Elsalix.PowerView.Presentation.Localization.GetString("DefaultSelectMeasurements_Remove_Description"),
                        Elsalix.PowerView.Presentation.Localization.GetString("DefaultSelectMeasurements_Remove_Title"),
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        _filterLogic.RemoveFilter(id);
                    }
                };

                stripMenuItem.DropDownItems.Add(remove);

                list.Add(ApplyDefaultSettings(stripMenuItem, true));
            }

            return list.ToArray();
        }

        private void OnStripMenuItemClick(object sender, EventArgs eventArgs)
        {
            // Only the Activate entries, whose Tag holds a filter Guid, are wired to this handler.
            var strip = sender as ToolStripMenuItem;
            if (strip == null)
            {
                return;
            }

            var filterElements = _filterLogic.GetFilter((Guid) strip.Tag);
            var allChildren = DataExplorer.TreeView.SelectedNode.DataNode.GetAllChildren(x => x.IsLeaf);
            // All leaves are cleared first, so the result is exactly the filter's set rather than
            // an addition to the old checks.
            allChildren.ForEach(x => x.CheckState = ChkState.Unchecked);

            foreach (var filter in filterElements.Filters)
            {
                foreach (var dataNode in allChildren)
                {
                    // Leaves whose data is not a channel cannot match and stay unchecked.
                    var channel = dataNode.ActualData as PQ.PQChannel;
                    if (channel == null)
                    {
                        continue;
                    }
                    // All four fields must agree; for example, an element for harmonic 5 of phase
                    // 1 does not check harmonic 5 of phase 2.
                    if (channel.QuantityInfo.QuantityType == filter.QuantityType &&
                        channel.QuantityInfo.PhaseType == filter.PhaseType &&
                        channel.QuantityInfo.PhaseNumber == filter.PhaseNumber &&
                        channel.QuantityInfo.HarmonicNumber == filter.HarmonicNumber)
                    {
                        dataNode.CheckState = ChkState.Checked;
                    }
                }
            }
        }
    }
}
