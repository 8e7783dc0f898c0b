using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    /// <summary>
    /// Represents the printable output of the <see cref="Chart"/> control.
    /// </summary>
    public class Printer : IPersistable, IRequiresAmbient, IDisposable
    {
        const ChartStyles c_compressStyle = (ChartStyles)0x100000;
        const PaintBar c_printPaint = (PaintBar)0x3000;
        const PaintBar c_backgroundPaint = (PaintBar)0x12;
        const RepaintFlags c_printRepaint = (RepaintFlags)0xF0010;

        Chart m_chart;
        IAmbient m_ambient;
        bool m_forceColors = false;
        bool m_usePrinterResolution = false;
        bool m_compress = false;
        PageOrientation m_orientation = PageOrientation.Default;
        MyMargins m_margins;
        bool m_drawBackground;
        LayoutFlag m_userFlags;
        LayoutFlag m_noleave;
        ChartStyles m_oldExtra;
        int[] m_oldPos;
        int m_fromPage;
        int m_toPage;
        PrintDocument m_doc;
        bool m_externalDoc;
        int m_currentPage;
        bool m_firstPage;
        bool m_forceBounds;

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer"/> class.
        /// </summary>
        public Printer()
        {
            m_margins = new MyMargins(50, 50, 50, 50);
        }

        internal Printer(Chart c)
            : this()
        {
            m_chart = c; m_ambient = c;
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            if (m_doc != null && !m_externalDoc)
                m_doc.Dispose();
        }

        #endregion

        #region IRequiresAmbient Members

        void IRequiresAmbient.SetAmbient(IAmbient ambient)
        {
            m_ambient = ambient;
            m_chart = (Chart)ambient;
        }

        #endregion

        #region IPersistable Members

        void IPersistable.Serialize(bool bXmlFormat, IPersistBase blob)
        {
            blob.Serialize("ForceColors", ref m_forceColors, false);
            blob.Serialize("UsePrinterResolution", ref m_usePrinterResolution, false);
            blob.Serialize("Compress", ref m_compress, false);
            m_orientation = (PageOrientation)blob.Serialize("Orientation", m_orientation, PageOrientation.Default);
            m_margins = (MyMargins)blob.Serialize("Margins", m_margins, "MyMargins", ObjFlags.IgnoreYAround);
            blob.Serialize("DrawBackground", ref m_drawBackground, false);
        }

        #endregion

        void ValidateDocument()
        {
            // A document always starts out printing page ranges, not a selection.
            m_forceBounds = false;
            if (m_doc != null)
                return;
            m_doc = new PrintDocument();
            // The first title names the print job only when it is plain text; otherwise a
            // localized default name is used.
            if (m_chart.ShouldSerializeTitles() && m_chart.Titles[0] != null && !m_chart.Titles[0].RichText)
                m_doc.DocumentName = m_chart.Titles[0].Text;
            else
                m_doc.DocumentName = m_ambient.GetStringFromTable("Chart");
            if (m_orientation != PageOrientation.Default)
                m_doc.DefaultPageSettings.Landscape = (m_orientation == PageOrientation.Landscape);
            if (m_margins != null)
                m_doc.DefaultPageSettings.Margins = m_margins;
            AttachDocument();
        }

        void AttachDocument()
        {
            m_doc.BeginPrint += new PrintEventHandler(this.OnBeginPrint);
            m_doc.EndPrint += new PrintEventHandler(this.OnEndPrint);
            m_doc.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
        }

		/// <summary>
		/// Represents the associated PrintDocument.
		/// </summary>
        public PrintDocument Document
        {
            get
            {
                if (m_doc == null)
                    ValidateDocument();
                return m_doc;
            }
            set
            {
                if (m_doc != null && !m_externalDoc)
                    m_doc.Dispose();
                m_doc = value;
                m_externalDoc = (value != null);
                if (value != null)
                    AttachDocument();
            }
        }

		/// <summary>
		/// Prints the entire chart to the default printer.
		/// </summary>
        public void Print()
        {
            Print(0, 0);
        }

		/// <summary>
		/// Prints a range of pages.
		/// </summary>
		/// <param name="fromPage">First page to print.</param>
		/// <param name="toPage">Last page to print.</param>
        public void Print(int fromPage, int toPage)
        {
            ValidateDocument();
            // Passing -1 for both pages prints only the currently visible part of the chart.
            // Otherwise a negative bound leaves the document's existing setting unchanged.
            if (fromPage == -1 && toPage == -1)
                m_forceBounds = true;
            else
            {
                if (fromPage >= 0)
                    m_doc.PrinterSettings.FromPage = fromPage;
                if (toPage >= 0)
                    m_doc.PrinterSettings.ToPage = toPage;
            }
            m_doc.Print();
            // A document created here is thrown away after each job, so the next call rebuilds it
            // from the current margins, orientation and title.
            if (!m_externalDoc)
            {
                m_doc.Dispose();
                m_doc = null;
            }
        }

		/// <summary>
		/// Displays a standard Print dialog box and prints to the selected printer.
		/// </summary>
		/// <returns>The dialog result.</returns>
        public DialogResult PrintDialog()
        {
            return PrintDialog(false);
        }

		/// <summary>
		/// Displays a standard Print dialog box and prints to the selected printer.
		/// It also lets the user to print a range of pages.
		/// </summary>
		/// <returns>The dialog result.</returns>
        public DialogResult PrintDialog(bool fromTo)
        {
            ValidateDocument();
            DialogResult result;
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.UseEXDialog = true;
                dialog.Document = m_doc;
                dialog.AllowSomePages = fromTo;
                dialog.AllowSelection = true;
                result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    m_doc = dialog.Document;
                    // Choosing "Selection" in the dialog prints the visible view as a single page.
                    m_forceBounds = (dialog.PrinterSettings.PrintRange == PrintRange.Selection);
                    try
                    {
                        m_doc.Print();
                    }
                    catch
                    {
                    }
                }
                // A document created here is disposed whether the dialog was confirmed or cancelled.
                if (!m_externalDoc)
                {
                    m_doc.Dispose();
                    m_doc = null;
                }
            }
            return result;
        }

		/// <summary>
		/// Displays a standard Print Preview dialog box.
		/// </summary>
		/// <returns>The dialog result.</returns>
        public DialogResult PrintPreview()
        {
            ValidateDocument();
            DialogResult result;
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = m_doc;
            result = dialog.ShowDialog();
            dialog.Dispose();
            if (!m_externalDoc)
            {
                m_doc.Dispose();
                m_doc = null;
            }
            return result;
        }

		/// <summary>
		/// Displays a standard Page Setup dialog box.
		/// </summary>
		/// <returns>The dialog result.</returns>
        public DialogResult PageSetup()
        {
            DialogResult result;
            PageSetupDialog dialog = new PageSetupDialog();
            PageSettings settings = new PageSettings();
            if (m_margins != null)
                settings.Margins = m_margins;
            if (m_orientation != PageOrientation.Default)
                settings.Landscape = (m_orientation == PageOrientation.Landscape);
            dialog.PageSettings = settings;
            dialog.AllowPaper = false;
            dialog.AllowPrinter = false;
            result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Copied out of the dialog's settings so that later changes to that object do not
                // affect this printer.
                m_margins = new MyMargins(settings.Margins);
                m_orientation = (settings.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait);
            }
            return result;
        }

        void OnBeginPrint(object sender, PrintEventArgs e)
        {
            m_noleave = LayoutFlag.FullLayout | LayoutFlag.NoVisible;
            m_chart.BeginUpdate();
            // Lowered here and raised again in OnEndPrint, so the pair must always run together.
            m_chart.Frame.IgnoreLayout--;

            if (m_forceBounds)
            {
                // A selection print renders only the current view, as exactly one page.
                m_fromPage = m_toPage = 1;
            }
            else
            {
                m_fromPage = m_doc.PrinterSettings.FromPage;
                m_toPage = m_doc.PrinterSettings.ToPage;
                // A FromPage of zero or less from the printer settings means the job starts at
                // page 1.
                if (m_fromPage <= 0)
                    m_fromPage = 1;
            }

            // Save old properties
            m_oldExtra = m_chart.ExtraStyle;
            Axis[] axes = m_chart.GetAllAxes(true);
            // Old positions are stored in the order of the non-null axes; OnEndPrint walks the
            // same list in the same order to restore them.
            m_oldPos = new int[axes.Length];
            int j = 0;
            foreach (Axis axis in axes)
            {
                if (axis != null)
                    m_oldPos[j++] = axis.ScrollPosition;
            }

            if (m_compress)
                m_chart.ExtraStyle |= c_compressStyle;
            if (!m_doc.PrinterSettings.SupportsColor && !m_forceColors)
                m_chart.ExtraStyle |= ChartStyles.Monochrome;

            ScaleInfoBase sb = m_ambient.ScaleInfo;
            if (!m_usePrinterResolution)
            {
                // A zero logical resolution makes LogicalToPhysical return values unscaled, so the
                // chart is drawn in screen units.
                sb.m_nLogX = sb.m_nLogY = 0;
            }
            else
            {
                sb.m_nLogX = (short)m_doc.DefaultPageSettings.PrinterResolution.X;
                sb.m_nLogY = (short)m_doc.DefaultPageSettings.PrinterResolution.Y;
            }
            m_firstPage = true;
        }

        void OnEndPrint(object sender, PrintEventArgs e)
        {
            ScaleInfoBase sb = m_ambient.ScaleInfo;
            sb.m_nLogX = sb.m_nLogY = 0;

            // Restore old properties
			m_chart.ExtraStyle = m_oldExtra;

            // Restore old position
            int j = 0;
            foreach (Axis axis in m_chart.GetAllAxes(true))
            {
                if (axis != null)
                    axis.ScrollPosition = m_oldPos[j++];
            }

            m_chart.Frame.EndPaint(null, m_noleave);
            // Balances the decrement made in OnBeginPrint; the layout-ignore counter must return
            // to its value before printing, otherwise the on-screen chart keeps the print-time
            // layout state.
            m_chart.Frame.IgnoreLayout++;
            m_chart.CancelUpdate();
        }

        void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            IGraphicsEx gr;
            PaintBar barFlags;
            Rectangle rcRect = e.MarginBounds;
            ScaleInfoBase sb = m_ambient.ScaleInfo;
            if (m_usePrinterResolution)
            {
                e.Graphics.PageUnit = GraphicsUnit.Pixel;
                Rectangle rcTemp = rcRect;
                // Margin bounds come in hundredths of an inch, so with the page unit switched to
                // pixels they are scaled by the printer DPI. A 100-unit margin at 600 DPI becomes
                // 600 pixels.
                rcRect.X = PersistenceHelper.MulDiv(rcTemp.X, sb.m_nLogX, 100);
                rcRect.Width = PersistenceHelper.MulDiv(rcTemp.Width, sb.m_nLogX, 100);
                rcRect.Y = PersistenceHelper.MulDiv(rcTemp.Y, sb.m_nLogY, 100);
                rcRect.Height = PersistenceHelper.MulDiv(rcTemp.Height, sb.m_nLogY, 100);
            }

            gr = new GraphicsEx(e.Graphics);
            barFlags = c_printPaint;
            if (m_drawBackground)
                barFlags |= c_backgroundPaint;

            if (m_firstPage)
            {
                // Layout and the page count are worked out once per job, on the first page; later
                // pages reuse the user flags captured here.
                m_firstPage = false;
                m_chart.InvalidateComponents(c_printRepaint);
                m_chart.Frame.BeginPaint(gr, ref rcRect, barFlags, out m_userFlags, out m_noleave);

                int nNumToPrint;
                if (sb.m_nNumMark != 0)
                    nNumToPrint = (m_chart.AxisX.ScrollSize + sb.m_nNumMark - 1) / sb.m_nNumMark + 1;
                else
                    nNumToPrint = 0;
                // A page count of zero or less means the range is open, so printing runs to the
                // last page; a requested end beyond the available pages is clamped.
                if (m_toPage <= 0 || m_toPage > nNumToPrint)
                    m_toPage = nNumToPrint;
                if (m_fromPage > m_toPage)
                    m_fromPage = m_toPage;
                m_currentPage = m_fromPage;
            }

            if (!m_forceBounds)
                m_chart.AxisX.ScrollPosition = (int)((m_currentPage - 1) * sb.m_nNumMark / Math.Abs(m_chart.AxisX.MinorStep));

            m_chart.Frame.DoPaint(gr, ref rcRect, barFlags, m_userFlags);
            m_currentPage++;
            e.HasMorePages = m_currentPage <= m_toPage;
        }

        /// <summary>
        /// Gets or sets whether the chart is printed in color even when the printer does not support color.
        /// </summary>
        /// <value><b>True</b> if printed with the chart's colors. Default value is <b>false</b>.</value>
        public bool ForceColors
        {
            get
            {
                return m_forceColors;
            }
            set
            {
                m_forceColors = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the chart is compressed when printing.
        /// </summary>
        /// <value>Default value is <b>false</b>.</value>
        public bool Compress
        {
            get
            {
                return m_compress;
            }
            set
            {
                m_compress = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the chart should be printed at the printer's native resolution.
        /// </summary>
        /// <value><b>True</b> if printed with printer resolution. In general, printing at a higher resolution increases the output quality.</value>
        public bool UsePrinterResolution
        {
            get
            {
                return m_usePrinterResolution;
            }
            set
            {
                m_usePrinterResolution = value;
            }
        }

        /// <summary>
        /// Gets or sets the paper orientation when printing.
        /// </summary>
        public PageOrientation Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                m_orientation = value;
            }
        }

        /// <summary>
        /// Gets or sets the locations at which the charts will be printed.
        /// </summary>
        public System.Drawing.Printing.Margins Margins
        {
            get
            {
                return m_margins;
            }
            set
            {
                m_margins = new MyMargins(value);
            }
        }

        /// <summary>
        /// Gets or sets whether the chart's background should be printed.
        /// </summary>
        /// <value><b>True</b> if Background is drawn. Default value is <b>false</b>.</value>
        public bool DrawBackground
        {
            get
            {
                return m_drawBackground;
            }
            set
            {
                m_drawBackground = value;
            }
        }

        /// <summary>
        /// Specifies the current page number being printed.
        /// </summary>
        public int CurrentPage
        {
            get { return m_currentPage; }
        }
    }
}
