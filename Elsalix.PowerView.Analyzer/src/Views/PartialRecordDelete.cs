/*
 * Context-menu action for deleting part of a record. It supplies only the localized menu text and
 * the delete icon; the handler and the selected table range go to the base action.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class PartialRecordDelete : TableSelectionAction
    {
        public PartialRecordDelete(Action<TableRangeEventArgs> handler, IGetTableRange selectedRows) : base(handler, selectedRows)
        {
        }

        protected override string MenuText => Localization.GetString("ContextMenuPartialDelete");

        protected override Bitmap MenuIcon => Resources.DeleteHS;
    }
}
