using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Asks for the name of a new saved criteria list; OK is taken only for a name that is not
    /// empty and not one of TakenNames.
    /// </summary>
    public class AddCustomCriteriaForm : WindowsForms.SimpleSettingsForm
    {
        private readonly TextBox _name;

        public AddCustomCriteriaForm()
            : base(Properties.Resources.SaveCriteriaTitle)
        {
            _name = AddRow(Properties.Resources.SaveCriteriaName, new TextBox { Width = 240 });
        }

        public IList<string> TakenNames { get; set; } = new List<string>();

        public string CriteriaListName => _name.Text.Trim();

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK
                && (CriteriaListName.Length == 0 || TakenNames.Contains(CriteriaListName, StringComparer.CurrentCultureIgnoreCase)))
            {
                MessageBox.Show(this, Properties.Resources.SaveCriteriaNameTaken, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
    }
}
