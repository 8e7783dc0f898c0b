/*
 * A TreeView that turns on the native double-buffering extended style as soon as its window handle
 * is created.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Controls
{
    public sealed class DoubleBufferedTreeView : TreeView
    {
        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        private const int TVM_GETEXTENDEDSTYLE = 0x1100 + 45;
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg,
            IntPtr wp, IntPtr lp);
        /// <summary>
        /// Because this runs on every handle creation, a recreated handle also gets double
        /// buffering again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE,
                (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }
    }
}
