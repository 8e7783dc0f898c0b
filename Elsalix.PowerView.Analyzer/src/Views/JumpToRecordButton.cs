/*
 * Compact auto-sizing button with localized jump-to-record text, placed at the top-left of its
 * parent in a 7-point font.
 */
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal sealed class JumpToRecordButton : Button
    {
        public JumpToRecordButton()
        {
            Text = Localization.GetString("JumpToRecord");
            Location = new Point(1, 1);
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AutoSize = true;
            Font = new Font(Font.FontFamily, 7);
            Height = 15;
            TextAlign = ContentAlignment.MiddleCenter;
        }
    }
}
