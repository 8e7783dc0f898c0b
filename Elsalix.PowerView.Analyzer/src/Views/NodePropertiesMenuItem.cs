/*
 * Edit-group Properties item with an icon and the F4 shortcut, placed after a separator. It is
 * offered for any node but refuses the null-node case, and choosing it asks the tree view model to
 * show its properties form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class NodePropertiesMenuItem : NodeMenuItem
    {

        public override string MenuItemText
        {
            get { return Localization.GetString("ContextMenuProperties"); }
        }
        /// <summary>
        /// Every node qualifies; the null-node case is refused separately by SupportsNullNode.
        /// </summary>
        public override bool SupportsNode(DataNode dataNode)
        {
            return true;
        }

        public override Keys ShortcutKeys
        {
            get { return Keys.F4; }
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Edit; }
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            dataExplorer.ShowPropertiesForm();
        }

        public NodePropertiesMenuItem(ISupportTreeViewModel dataExplorer)
            :base(dataExplorer)
        {
            // Set in the constructor, so every instance places its separator.
            PlaceSeparatorBeforeItem = true;
        }

        public override Image MenuItemImage
        {
            get { return Resources.PropertiesHS; }
        }
    }
}
