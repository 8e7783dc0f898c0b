using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Provides support for printing a <see cref="Chart"/> object.
  /// </summary>
  public class Printer : WrapperObject<global::DravoTec.WinForms.Printer>
  {
    /// <summary>
    /// Kept alongside the base object so calls go straight to the typed printer.
    /// </summary>
    global::DravoTec.WinForms.Printer m_printer;
    /// <summary>
    /// Initializes a new instance of the <see cref="Printer"/> class.
    /// </summary>
    /// <param name="printer">The printer.</param>
    public Printer(global::DravoTec.WinForms.Printer printer)
      : base(printer)
    {
      m_printer = printer;
    }
    /// <summary>
    /// Gets or sets a value indicating whether the printing document resulting from
    /// the Printer object's Preview and Print() methods should be compressed (that is,
    /// be affected by the Chart Compression factory).
    /// </summary>
    public bool Compress
    {
      get
      {
        return m_printer.Compress;
      }
      set
      {
        m_printer.Compress = value;
      }
    }
    /// <summary>
    /// Gets the current page lineral number that is being printed (1-based).
    /// </summary>
    public int CurrentPage
    {
      get
      {
        return m_printer.CurrentPage;
      }
    }
    /// <summary>
    /// Gets or sets the <see cref="PrintDocument"/> to use for all printing relative operations.
    /// </summary>
    public PrintDocument Document
    {
      get
      {
        return m_printer.Document;
      }
      set
      {
        m_printer.Document = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether the background should be printed.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if background is to be drawn; otherwise, <b>false</b>.
    /// </value>
    public bool DrawBackground
    {
      get
      {
        return m_printer.DrawBackground;
      }
      set
      {
        m_printer.DrawBackground = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether to disregard system settings during printing operations.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if to disregard system settings during printing operations; otherwise, <b>false</b>.
    /// </value>
    public bool ForceColors
    {
      get
      {
        return m_printer.ForceColors;
      }
      set
      {
        m_printer.ForceColors = value;
      }
    }
    /// <summary>
    /// Gets or sets the page margins.
    /// </summary>
    public System.Drawing.Printing.Margins Margins
    {
      get
      {
        return m_printer.Margins;
      }
      set
      {
        m_printer.Margins = value;
      }
    }
    /// <summary>
    /// Gets or sets the page orientation, which is <see cref="Orientation.Portrait"/>
    /// or <see cref="Orientation.Landscape"/>.
    /// </summary>
    public Wrapper.Orientation Orientation
    {
      get
      {
        // The legacy Orientation enum and PageOrientation are mapped through EnumConverter; a
        // value with no counterpart depends on that converter's behaviour.
        return EnumConverter<Orientation, PageOrientation>.ConvertToWrapper(m_printer.Orientation);
      }
      set
      {
        m_printer.Orientation = EnumConverter<Orientation, PageOrientation>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether to use printer resolution dpi
    /// during printing operations.
    /// </summary>
    public bool UsePrinterResolution
    {
      get
      {
        return m_printer.UsePrinterResolution;
      }
      set
      {
        m_printer.UsePrinterResolution = value;
      }
    }
    /// <summary>
    /// Invokes a pre-customized page setup.
    /// </summary>
    /// <returns></returns>
    public DialogResult PageSetup()
    {
      // Each dialog method returns the dialog's result unchanged, so callers can tell whether it
      // was confirmed or cancelled.
      return m_printer.PageSetup();
    }
    /// <summary>
    /// Prints the <see cref="Chart"/> object.
    /// </summary>
    public void Print()
    {
      m_printer.Print();
    }
    /// <summary>
    /// Invokes a pre-customized print dialog.
    /// </summary>
    /// <returns></returns>
    public DialogResult PrintDialog()
    {
      return m_printer.PrintDialog();
    }
    /// <summary>
    /// Invokes a pre-customized print preview dialog.
    /// </summary>
    /// <returns></returns>
    public DialogResult PrintPreview()
    {
      return m_printer.PrintPreview();
    }
  }
}
