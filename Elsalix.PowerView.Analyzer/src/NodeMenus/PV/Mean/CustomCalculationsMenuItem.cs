/*
 * Adds a submenu of custom measurement entries for a single selected record. The item itself has
 * no click action or icon. GetMenuItem replaces the base item with a plain menu item whose
 * drop-down holds the five entries from GetToolStripItems.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Views;
using Image = System.Drawing.Image;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
	public class CustomCalculationsMenuItem : NodeMenuItem
	{
		public CustomCalculationsMenuItem( ISupportTreeViewModel dataExplorer ) : base( dataExplorer )
		{}

		public override MenuGroupType MenuGroupType
		{
			get { return MenuGroupType.Action; }
		}

		public override string MenuItemText
		{
			get { return Elsalix.PowerView.Presentation.Localization.GetString( "CustomMeasurementMenuItem" ); }
		}

		public override Image MenuItemImage
		{
			get { return null; }
		}

		/// <summary>
		/// Clicking the parent does nothing; the work happens in the sub-entries.
		/// </summary>
		protected override void MenuItemClickedEventHandler( object sender, EventArgs e )
		{
            
		}

	    /// <summary>
	    /// This builds the item anew on each call, so the sub-entries are new objects every time
	    /// the menu is built.
	    /// </summary>
	    protected override ToolStripItem GetMenuItem(bool enabled)
	    {
	        var baseMenuItem = new ToolStripMenuItem(MenuItemText, MenuItemImage)
	        {
	            Enabled = enabled,
	        };
            baseMenuItem.DropDownItems.AddRange(GetToolStripItems());
	        return baseMenuItem;
	    }

        /// <summary>
        /// List order is the order the entries show in the submenu, and each entry gets this item's
        /// DataExplorer.
        /// </summary>
        private ToolStripMenuItem[] GetToolStripItems()
		{
		    return new List<ToolStripMenuItem>
		    {
		        new Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements.PwhdMenuItem(this.DataExplorer),
		        new Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements.TransformerDeratingFactorMenuItem(this.DataExplorer),
		        new Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements.NetPowerDemandMenuItem(this.DataExplorer),
		        new Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements.PhaseMeasurementsMenuItem(this.DataExplorer),
                new Elsalix.PowerView.Analyzer.NodeMenus.CustomMeasurements.CurrentDirectionMenuItem(this.DataExplorer)
            }.ToArray();
        }

        public override bool SupportsNode( DataNode dataNode )
		{
		    // Same rule as the drop-down: record nodes only, with exactly one node selected.
		    return dataNode.DataNodeType.IsNodeTypeRecordIp() 
                && TreeView.SelectedNodes.Count == 1;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }
    }
}
