/*
 * A borderless, topmost popup that edits a TabularAnnotation's Description. The text box is filled
 * from the annotation when it is assigned or when the form loads, and the form closes itself once
 * it is deactivated. Only the annotation-taking constructor wires edits in the box straight back
 * to the annotation.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.ViewSnapshots;

namespace Elsalix.PowerView.Analyzer
{
    public partial class TabAnnotationProps : PowerViewBaseForm
    {
        private TabularAnnotation _ann;

        public TabularAnnotation Annotation
        {
            get { return _ann; }
            set
            {
                // Assigning the same reference again does not refill the box, so text being edited
                // is not overwritten.
                if (_ann == value) return;

                _ann = value;
                SetTextBoxValue(_ann);
            }
        }

        private void SetTextBoxValue(TabularAnnotation ann)
        {
            if (ann == null) return;
            // Posts itself to the UI thread when called from another thread.
            if (InvokeRequired) { BeginInvoke(new Action<TabularAnnotation>(SetTextBoxValue), ann); return; }
            tbDesc.Text = ann.Description;
        }

        public TabAnnotationProps()
            : base()
        {
            Font = System.Drawing.SystemFonts.MessageBoxFont;

            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            SetTextBoxValue(_ann);
            Focus();
            tbDesc.Focus();
            // Subscribed on load, so clicking anywhere outside the popup closes it.
            Deactivate += TabAnnotationProps_Deactivate;
            base.OnLoad(e);
        }

        void TabAnnotationProps_Deactivate(object sender, EventArgs e)
        {
            Close();
        }

        void TabAnnotationProps_LostFocus(object sender, EventArgs e)
        {
            
        }

        public TabAnnotationProps( TabularAnnotation ann )
            : this( )
        {
            // Sets the field directly, bypassing the setter; the box is filled later in OnLoad.
            _ann = ann;

            tbDesc.TextChanged += tbDesc_TextChanged;
        }

        void tbDesc_TextChanged(object sender, EventArgs e)
        {
            _ann.Description = tbDesc.Text;
        }
    }
}
