/*
 * Adds one context-menu entry whose text and icon come from a subclass. Clicking it fetches range
 * args from the IGetTableRange at click time and passes them to the stored handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
	public abstract class TableSelectionAction : IViewMenuProvider
	{
		private readonly Action<TableRangeEventArgs> _handler;
		private readonly IGetTableRange _range;
		protected abstract string MenuText { get; }
		protected abstract Bitmap MenuIcon { get; }

		public TableSelectionAction(Action<TableRangeEventArgs> handler, IGetTableRange range)
		{
			_handler = handler;
			_range = range;
		}

		public void AppendMenuItems(ToolStripItemCollection menu)
		{
			menu.Add(new ToolStripMenuItem(MenuText, MenuIcon, ShowInChart_Clicked, Keys.None));
		}

		/// <summary>
		/// The toolbar gets nothing; only the menu carries this action.
		/// </summary>
		public void AppendToolbarItems(ToolStripItemCollection toolbar)
		{
		}


		private void ShowInChart_Clicked(object sender, EventArgs e)
		{
			var args = _range.GetArgs();
			_handler(args);
		}
	}

	public class TableToChartLink : TableSelectionAction
	{
		public TableToChartLink(Action<TableRangeEventArgs> handler, IGetTableRange range) : base(handler, range) { }
		/// <summary>
		/// The show-in-chart subclass supplies localized text and the zoom icon.
		/// </summary>
		protected override string MenuText => Localization.GetString("ContextMenuShowInChartView");
		protected override Bitmap MenuIcon => Resources.ZoomIcon;

	}
}
