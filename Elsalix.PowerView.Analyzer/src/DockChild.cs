using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Base for docked windows; font and scaling are set in the constructor so every docked child
    /// uses the system message font and scales with it.
    /// </summary>
    public class DockChild : DockContent
    {
        public DockChild()
        {
            Font = SystemFonts.MessageBoxFont;
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
