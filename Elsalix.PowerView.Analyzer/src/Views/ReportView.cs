/*
 * Hosts an editable rich-text report as a numbered, static single view whose content does not come
 * from the data tree. The RichEditControl is wrapped once in a RicherTextBox at construction, and
 * that same wrapper is always returned as the Control and as the default GUI control. When the
 * container supplies a CommandManager, InitInternal builds an undo manager over the wrapper, which
 * then also provides the clipboard menu. The view disposes that manager along with itself.
 */
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// A report made from the rich report components of a record's views (ReportManager renders
    /// them into RichTextBox). It is a tab of its own that the user edits, with undo through the
    /// container's command manager, and closes on its own; it does not follow the selected nodes.
    /// </summary>
    public class ReportView : SingleView
    {
        /// <summary>
        /// Tells reports apart: it appears in Name and Text and offsets SortOrder, so report 3
        /// sorts at 1003.
        /// </summary>
        private readonly int _number;
        private readonly RichEditControl _richTextBox = new RichEditControl();
        private readonly RicherTextBox _control;
        private RichTextBoxUndoManager _undoManager;

        public ReportView(int number)
        {
            _number = number;
            _control = new RicherTextBox(_richTextBox);
        }

        public RichEditControl RichTextBox
        {
            get { return _richTextBox; }
        }

        public override Control Control
        {
            get { return _control; }
        }

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            // Before InitInternal, or when there is no CommandManager, the base class's clipboard
            // provider is used.
            get { return _undoManager != null ? _undoManager.ClipboardMenuProvider : base.ClipboardMenuProvider; }
        }

        /// <summary>
        /// Any control offered here is ignored; the view keeps the wrapper made in the constructor.
        /// </summary>
        public override void SetSupportedGuiControl(Control control)
        {
        }

        public override Control GetDefaultGuiControl()
        {
            return _control;
        }

        /// <summary>
        /// No data node type is accepted, although every record is.
        /// </summary>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return false;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return true;
        }

        public override bool ContainsData
        {
            get { return true; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        public override bool CanBeClosedIndividually
        {
            get { return true; }
        }

        public override bool CanCloseNow
        {
            get { return true; }
        }

        protected override void InitInternal()
        {
            if (CommandManager != null)
                _undoManager = new RichTextBoxUndoManager(CommandManager, _control);
        }

        /// <summary>
        /// Node changes are ignored; the report's text changes only through editing.
        /// </summary>
        public override void Update(IDataNodeView dataNode)
        {
        }

        public override string Name
        {
            // Name uses the invariant string and Text the localized one; both end with the number.
            get { return Localization.GetInvariantString("ViewNameReport") + " " + _number; }
        }

        public override string Text
        {
            get { return Localization.GetString("ViewNameReport") + " " + _number; }
        }

        public override int SortOrder
        {
            get { return 1000 + _number; }
        }

        public override int FocusPriority
        {
            get { return 0; }
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the field to null also sends ClipboardMenuProvider back to the base provider
            // if it is read after disposal.
            if (disposing && _undoManager != null)
            {
                _undoManager.Dispose();
                _undoManager = null;
            }
            base.Dispose(disposing);
        }
    }
}
