/*
 * Shows a record's descriptive information in a RecordInfoPanel and also offers it as plain text
 * on the clipboard, as a printed report section and as an RTF report. Update fetches the
 * RecordInfo from the data node and hands it to the panel. The report components capture the
 * instance that is current when they are requested, while the clipboard provider reads the
 * parent's field at click time. The panel must be set through GetDefaultGuiControl or
 * SetSupportedGuiControl before Update or ClipboardMenuProvider is used.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls.CommonCommands;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation.TreeModel;
using ReportPrinting;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Provides the UI view of a RecordInfo data object
    /// </summary>
    internal class RecordInfoView : SingleView
    {
        #region private fields and properties

        RecordInfo _recordInfo;
        RecordInfoPanel _panel;
        /// <summary>
        /// Created once in the constructor and returned whenever no text box in the panel has
        /// focus.
        /// </summary>
        private readonly RecInfoClipboardProvider _recInfoClipboardMenuProvider;

        public override Control Control => _panel;
        
        #endregion

        #region overhead methods

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True, if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// The panel's edit handler is removed before the base class releases its resources.
			DetachHandlers();
			base.Dispose( disposing );
        }

        #endregion

        #region callbacks

        private void AttachHandlers()
        {
            if(_panel != null)
                _panel.StartedEditing += _panel_StartedEditing;
        }

        private void DetachHandlers()
        {
            if (_panel != null)
                _panel.StartedEditing -= _panel_StartedEditing;
        }

        /// <summary>
        /// Refreshes the main form's toolstrip each time the panel starts an edit.
        /// </summary>
        private static void _panel_StartedEditing(object sender, EventArgs e)
        {
            MDIParentForm.MainForm.UpdateToolstrip();
        }

        #endregion

        #region constructors

        public RecordInfoView()
        {
            _recInfoClipboardMenuProvider = new RecInfoClipboardProvider(this);
        }

        #endregion

        #region IGuiSupport members

        public override void SetSupportedGuiControl(Control control)
        {
            // A control that is not a RecordInfoPanel leaves _panel null, and AttachHandlers then
            // hooks nothing.
            _panel = control as RecordInfoPanel;
        }
        #endregion

        #region IRecordSupport members
        
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // True when any of bits 4 to 15 of the node type is set; a value of 0x0010 is
            // supported, while 0x000F is not.
            return ((long)dataNodeType & 0xFFF0) > 0;
        }

        public override Control GetDefaultGuiControl()
        {
            _panel = new RecordInfoPanel();
            return _panel;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return true;
        }

        #endregion

        #region ISingleDataView members
        public override bool ContainsData => _recordInfo != null;
        #endregion

        #region event handling methods
		protected override void InitInternal()
		{
            // The panel must already be set here, or no edit handler is attached.
            AttachHandlers();
        }

        public override void Update(IDataNodeView dataNode)
        {
            // The info is kept for the clipboard and the reports, and the panel is then repainted
            // with it.
            _recordInfo = dataNode.GetRecordInfoData();
            _panel.SetRecordInfo(_recordInfo);
            _panel.Invalidate();
        }

        private class InfoReport : Reports.ISimpleReportComponent
        {
            private readonly RecordInfo _recordInfo;

            public InfoReport(RecordInfo recordInfo)
            {
                _recordInfo = recordInfo;
            }

            public string Name => Localization.GetString("ViewNameProperties");

            public bool IsRecordSupported(IDataNodeView recordNode) => true;

            public bool ShouldIncludeByDefault => true;

            public void AppendComponent(PrintReportBuilder reportBuilder)
            {
                // With no record info nothing is added. Otherwise the report gets the name as a
                // heading, the details, the optional description, then the info groups as a
                // hierarchical table.
                if (_recordInfo != null)
                {
                    reportBuilder.AddText(_recordInfo.Name, TextStyle.Heading1);
                    reportBuilder.AddText(_recordInfo.Details);
                    if (!string.IsNullOrEmpty(_recordInfo.CustomDescription))
                        reportBuilder.AddText(_recordInfo.CustomDescription);

                    {
                        var table = new RecordInfoTable(_recordInfo, true);
                        var renderer = new RecordInfoTableRenderer();
                        var calc = new HierarchicalTableCalculator(table, renderer);
                        reportBuilder.AddSection(new SectionHierachicalTable(table, renderer, calc));
                    }
                }
            }

            public int ComponentPrintOrder => -10000;
        }

        private class RecInfoClipboardProvider : BasicClipboardMenuProvider
        {
            private readonly RecordInfoView _parent;

            public RecInfoClipboardProvider(RecordInfoView parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Only the Copy command is offered.
            /// </summary>
            protected override ClipboardCommandType ItemsToEnable => ClipboardCommandType.Copy;

            /// <summary>
            /// Writes name, details and description lines, then for each group a blank line, the
            /// group name and one "Name: Value" line per item.
            /// </summary>
            protected override void MenuClicked(ClipboardCommandType typeOfClickedItem)
            {
                var sb = new StringBuilder();
                sb.AppendLine(_parent._recordInfo.Name);
                sb.AppendLine(_parent._recordInfo.Details);
                // An empty or null description still produces an empty line here.
                sb.AppendLine(_parent._recordInfo.CustomDescription);

                foreach (var g in _parent._recordInfo.InfoGroups)
                {
                    sb.AppendLine();
                    sb.AppendLine(g.Name);
                    foreach (var p in g.InfoItems)
                    {
                        sb.Append(p.Name);
                        sb.Append(": ");
                        sb.AppendLine(p.Value);
                    }
                }

                Clipboard.SetText(sb.ToString());
            }
        }

        /// <summary>
        /// RTF report with a title, a subtitle, the optional description and an
        /// automatically-generated caption, then each group's name followed by its items as "Name:
        /// Value" paragraphs.
        /// </summary>
        private class RichInfoReport : Reports.IRichReportComponent
        {
            private readonly RecordInfo _recordInfo;

            public RichInfoReport(RecordInfo recordInfo)
            {
                _recordInfo = recordInfo;
            }

            public void Render(DW.RtfWriter.RtfDocument rtb)
            {
                rtb.AddParagraph(_recordInfo.Name, rtb.Styles.Title);
                rtb.AddParagraph(_recordInfo.Details, rtb.Styles.Subtitle);
                rtb.AddParagraph();

                if (!string.IsNullOrEmpty(_recordInfo.CustomDescription))
                {
                    rtb.AddParagraph(_recordInfo.CustomDescription, rtb.Styles.Default);
                    rtb.AddParagraph();
                }
                rtb.AddParagraph(Localization.GetReportAutomaticallyGenerated(), rtb.Styles.FigureCaption);
                rtb.AddParagraph(Environment.NewLine);

                foreach (var g in _recordInfo.InfoGroups)
                {
                    rtb.AddParagraph(g.Name, rtb.Styles.TableHeaderCell);
                    foreach (var p in g.InfoItems)
                        rtb.AddParagraph(p.Name + ": " + p.Value);
                    rtb.AddParagraph(Environment.NewLine);
                }
            }

            public int ComponentPrintOrder => 100;
            public string Name => Localization.GetString("ViewNameProperties");
        }

        /// <summary>
        /// A new report component is made on every read, holding the current _recordInfo, which may
        /// be null.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ISimpleReportComponent> SimpleReportComponents =>
            EnumerableHelper.FromSingleItem<ISimpleReportComponent>(new InfoReport(_recordInfo));

        public override IRichReportComponent RichReportComponent => new RichInfoReport(_recordInfo);
        
        #endregion

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            get
            {
                Log.DebugWriteLine(this, "ClipboardMP");

                // When a text box inside the panel has focus, a new provider wraps it so clipboard
                // commands act on that box. Otherwise the record-wide copy provider is returned.
                if (_panel.ActiveControl is TextBox)
                {
                    Log.DebugWriteLine(this, "text box clipboard");
                    return new TextBoxClipboardMenuProvider(MDIParentForm.MainForm.CommandManager, new TextBoxEditableWrapper((TextBox)_panel.ActiveControl));
                }
                else
                {
                    Log.DebugWriteLine(this, "rec. info clipboard");
                    return _recInfoClipboardMenuProvider;
                }
            }
        }

        public override string Text => Localization.GetString("ViewNameProperties");

        public override string Name => Localization.GetInvariantString("ViewNameProperties");

        public override bool IsStatic => true;
        public override int SortOrder => 100;

        public override int FocusPriority => 300;
    }
}
