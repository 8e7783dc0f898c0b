/*
 * Hosts a single CustomGridView, passing it to AdditionalInfoPanel as DockedControl and exposing
 * it to callers as DataGridView.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Controls;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Panel hosting a custom grid view.
    /// </summary>
    public partial class Table : AdditionalInfoPanel
    {
        public Table()
        {
            InitializeComponent();
        }

        protected override Control DockedControl
        {
            get { return this.customGridView1; }
        }

        public CustomGridView DataGridView
        {
            get { return this.customGridView1; }
        }
    }
}
