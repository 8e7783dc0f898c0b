/*
 * Accumulates report components into one RTF document, with each component rendering itself onto
 * it in insertion order, then copies the finished RTF text into a rich edit control.
 */
using DevExpress.XtraRichEdit;
using DW.RtfWriter;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class RichReportGenerator
    {
        private readonly RtfDocument _rtfDocument;
        
        public RichReportGenerator()
        {
            _rtfDocument = new RtfDocument();
        }

        public void InsertComponent(IRichReportComponent component)
        {
            component.Render(_rtfDocument);
        }

        public void Render(RichEditControl rtb)
        {
            // Each call replaces the control's text with the whole document built so far.
            rtb.RtfText = _rtfDocument.ToRtf();
        }
    }
}
