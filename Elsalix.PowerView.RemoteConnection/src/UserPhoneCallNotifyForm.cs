/*
 * A fixed, topmost dialog without a control box that shows a message built around a phone number.
 * The number is filled into its title and detail labels, and its single button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 618
namespace Elsalix.PowerView.RemoteConnection
{
    public partial class UserPhoneCallNotifyForm : Form
    {
        public UserPhoneCallNotifyForm()
        {
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            titleMsg.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 12.0f, FontStyle.Regular);
        }

        public UserPhoneCallNotifyForm(string phoneNumber)
            : this()
        {
            // The label texts loaded from resources serve as format strings, and null becomes an
            // empty string so the placeholder is filled with nothing.
            phoneNumber = phoneNumber ?? "";

            titleMsg.Text = string.Format(titleMsg.Text, phoneNumber);
            detailedMsg.Text = string.Format(detailedMsg.Text, phoneNumber);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
#pragma warning restore 618
