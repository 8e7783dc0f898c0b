/*
 * Adds two clipboard items to the vector symmetry diagram's menu, copying the diagram as a bitmap
 * with Ctrl+C or as a metafile with Ctrl+Shift+C. Both render through the diagram's own
 * PrintToGraphics at its client size, so the copy matches what is on screen.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    internal class VectorDiagramClipboardMenuProvider : IClipboardMenuProvider
    {
        private readonly VectorSymmetryDiagramBase _vectorDiagram;

        public VectorDiagramClipboardMenuProvider(VectorSymmetryDiagramBase vectorDiagram)
        {
            _vectorDiagram = vectorDiagram;
        }

        public bool SupportsClipboardMenu => true;

        public void AppendMenuItems(ToolStripItemCollection menu)
        {
            Keys copyKeys = Keys.C | Keys.Control;

            menu.Add(new ToolStripMenuItem(Localization.GetString("ChartCopyAsBitmap"), Resources.CopyHS,
                                           ChartCopyAsBitmapMenu_Click, copyKeys));
            menu.Add(new ToolStripMenuItem(Localization.GetString("ChartCopyAsMetafile"), Resources.CopyHS,
                                           ChartCopyAsMetafileMenu_Click, copyKeys | Keys.Shift));
        }

        /// <summary>
        /// The diagram adds no toolbar buttons.
        /// </summary>
        public void AppendToolbarItems(ToolStripItemCollection toolbar)
        {
        }

        private void ChartCopyAsBitmapMenu_Click(object sender, EventArgs e)
        {
            // The bitmap is 24-bit RGB with no alpha channel, sized to the diagram's client area.
            using (Bitmap bmp = new Bitmap(_vectorDiagram.ClientRectangle.Width, _vectorDiagram.ClientRectangle.Height,
                                           PixelFormat.Format24bppRgb))
            {
                using (Graphics gbmp = Graphics.FromImage(bmp))
                {
                    // The Graphics is disposed before the bitmap is handed to the clipboard, which
                    // finishes the drawing first.
                    _vectorDiagram.PrintToGraphics(gbmp, _vectorDiagram.ClientRectangle, true);
                }

                Clipboard.SetImage(bmp);
            }
        }
        

        private void ChartCopyAsMetafileMenu_Click(object sender, EventArgs e)
        {
            using (MetafileHelper metafileHelper = new MetafileHelper(_vectorDiagram))
            {
                _vectorDiagram.PrintToGraphics(metafileHelper.Graphics, _vectorDiagram.ClientRectangle, true);
                // The metafile is copied while the helper is still alive, before the using block
                // disposes it.
                metafileHelper.CopyToClipboard();
            }
        }
    }
}
