/*
 * Supplies the Edit-group clipboard commands (cut, copy, paste, delete, rename) for a
 * DataExplorer. The explorer receives the same item sequence either as menu entries or as toolbar
 * items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer {
internal class DataExplorerClipboard : IViewMenuProvider, IClipboardMenuProvider
{
	private readonly DataExplorer _parent;

	public bool SupportsClipboardMenu => true;

	/// <summary>
	/// As an iterator, this builds new item objects on every enumeration, so the menu and the
	/// toolbar each get their own instances.
	/// </summary>
	private IEnumerable<NodeMenuItem> GetMenuItems()
	{
		yield return new NodeCutMenuItem(_parent);
		yield return new NodeCopyMenuItem(_parent);
		yield return new NodePasteMenuItem(_parent);
		yield return new NodeDeleteMenuItem(_parent);
		yield return new NodeRenameMenuItem(_parent);
	}

	public void AppendMenuItems(ToolStripItemCollection menu) {
		_parent.AppendNodeMenuItems(GetMenuItems(), MenuGroupType.Edit, menu, null);
	}

	public void AppendToolbarItems(ToolStripItemCollection toolbar)
	{
		_parent.AppendNodeMenuItems(GetMenuItems(), MenuGroupType.Edit, null, toolbar);
	}

	public DataExplorerClipboard(DataExplorer parent)
	{
		_parent = parent;
	}
}
}
