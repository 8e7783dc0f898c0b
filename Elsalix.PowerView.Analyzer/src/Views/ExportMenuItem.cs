using System;
using System.Drawing;
using Elsalix.PowerView.Analyzer.Properties;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Analyzer.Views {
    /// <summary>
    /// Exports one record node to a target the user picks in a dialog.
    /// </summary>
    class ExportMenuItem : NodeMenuItem {
		public override bool SupportsNode(DataNode dataNode) {
			return NodeTypeExtensions.IsNodeTypeRecord(dataNode.DataNodeType);
		}

		public override bool SupportsNullNode() {
			return false;
		}

        public override MenuGroupType MenuGroupType {
            get { return MenuGroupType.Edit; }
        }

        public override string MenuItemText {
            get {
                // This text is used as it stands and does not go through Localization.
                return "(L) Export";
            }
        }

        public override Image MenuItemImage {
            get {
                return Resources.TableExportHS;
            }
        }


        protected override void MenuItemClickedEventHandler(object sender, EventArgs e) {
            // Nothing happens unless exactly one node is selected.
            if ((dataExplorer.TreeView.SelectedDataNodes).Count == 1) {
                ExportTarget exportTo;
                using (var dialog = new ExportDialog(new CheckedNodesExportProvider(MDIParentForm.MainForm.GetActiveDocument())))
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return;
                    exportTo = dialog.GetExportTarget();
                }
                
                // The target comes straight from the dialog and is passed on without checks.
                PresentationModel.Export(((DataNode)dataExplorer.TreeView.SelectedNode.DataNode), exportTo);
            }
        }



        public ExportMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer) {
        }
    }
}
