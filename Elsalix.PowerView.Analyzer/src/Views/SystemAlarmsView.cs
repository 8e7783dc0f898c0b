/*
 * Shows a record's system alarm text in a read-only panel. Update copies the alarm content from
 * the record properties into the panel's text box and turns escaped line breaks into real ones.
 * ContainsData then reads that text box, so GetDefaultGuiControl must create the panel before
 * Update or ContainsData is used.
 */
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class SystemAlarmsView : SingleView
    {
        private SystemAlarmsPanel _ctl;

        /// <summary>
        /// Control function
        /// </summary>
        public override Control Control => _ctl;

        public override bool IsStatic => true;

        /// <summary>
        /// SetSupportedGuiControl - Sets the graphical element for the current view.
        /// </summary>
        /// <param name="control">Element to be used when displaying the data</param>
        public override void SetSupportedGuiControl(Control control)
        {
            // Any control that is not a SystemAlarmsPanel leaves _ctl null.
            _ctl = control as SystemAlarmsPanel;
        }

        /// <inheritdoc />
        /// <summary>
        /// Tells the caller can this particular view display the given data
        /// </summary>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // The data node's own type is checked, while IsRecordSupported below checks the type
            // of the node's parent record.
            return dataNodeType.IsNodeTypeRecordIp();
        }

        /// <summary>
        /// True only after Update has written non-empty alarm text.
        /// </summary>
        public override bool ContainsData => !string.IsNullOrEmpty(_ctl.txtContent.Text);

        protected override void InitInternal()
        {
        }

        public override void Update(IDataNodeView dataNode)
        {
            var content = string.Empty;

            // Null or empty content leaves the text box cleared, which also makes ContainsData
            // false.
            if (!string.IsNullOrEmpty(dataNode.ParentRecord.PQRecordProperties.SystemAlarmsContent))
            {
                // The verbatim pattern matches a literal backslash-r-backslash-n sequence of four
                // characters, not a real line break, and turns each one into the platform newline.
                content = dataNode.ParentRecord.PQRecordProperties.SystemAlarmsContent.Replace(@"\r\n", System.Environment.NewLine);
            }

            _ctl.txtContent.Text = content;
        }

        public override string Name => Localization.GetString("SystemAlarmsGroup");

        public override string Text => Localization.GetString("SystemAlarmsGroup");

        public override int SortOrder => 1001;

        public override int FocusPriority => 10000;

        public override Control GetDefaultGuiControl()
        {
            _ctl = new SystemAlarmsPanel();
            return _ctl;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.ParentRecordDataNodeType.IsNodeTypeRecordIp();
        }
    }
}
