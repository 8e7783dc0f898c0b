/*
 * Progress dialog shown while a file loads. Its Cancel button closes the form, and callers can set
 * the title and the description text or hide the button.
 */
using System; 
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    public sealed partial class AsyncLoadingMessage : Form
    {
        public AsyncLoadingMessage()
        {
            InitializeComponent();

        }
        void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        public string WarningText
        {
            get
            {
                return progressPanel1.Description;
            }
            set
            {
                progressPanel1.Description = value;
            }
        }

        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public void DisableCancel()
        {
            button1.Visible = false;
            // Shrinks the form by 40 to remove the space the hidden button took.
            Height -= 40;
        }
    }
}
