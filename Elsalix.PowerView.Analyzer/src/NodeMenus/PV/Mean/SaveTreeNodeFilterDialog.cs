using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    /// <summary>
    /// Asks for the title a saved measurement filter is listed under; OK needs a title.
    /// </summary>
    public class SaveTreeNodeFilterDialog : WindowsForms.SimpleSettingsForm
    {
        private readonly TextBox _title;

        public SaveTreeNodeFilterDialog()
            : base(Properties.Resources.SaveFilterTitle)
        {
            _title = AddRow(Properties.Resources.SaveCriteriaName, new TextBox { Width = 240 });
        }

        public string Title => _title.Text.Trim();

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && Title.Length == 0)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
    }
}
