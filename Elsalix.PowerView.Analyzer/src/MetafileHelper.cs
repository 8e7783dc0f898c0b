using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A metafile the size of a control to draw into (Graphics) and put on the clipboard as an
    /// enhanced metafile.
    /// </summary>
    internal class MetafileHelper : IDisposable
    {
        private readonly Metafile _metafile;
        private Graphics _graphics;

        public MetafileHelper(Control control)
        {
            using (Graphics reference = control.CreateGraphics())
            {
                IntPtr hdc = reference.GetHdc();
                try
                {
                    _metafile = new Metafile(hdc, new Rectangle(Point.Empty, control.ClientSize), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                }
                finally
                {
                    reference.ReleaseHdc(hdc);
                }
            }
            _graphics = Graphics.FromImage(_metafile);
        }

        public Graphics Graphics => _graphics;

        /// <summary>
        /// Ends the drawing and puts the metafile on the clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            if (_graphics != null)
            {
                _graphics.Dispose();
                _graphics = null;
            }
            var data = new DataObject();
            data.SetData(DataFormats.EnhancedMetafile, _metafile);
            Clipboard.SetDataObject(data, true);
        }

        public void Dispose()
        {
            _graphics?.Dispose();
            _metafile.Dispose();
        }
    }
}
