using System;
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;
using System.Drawing;
using WinToolBar = DravoTec.WinForms.ToolBar;

namespace SysaVo.DravoTec.Wrapper.Base
{
  /// <summary>
  /// <see cref="Chart"/> menu bar settings class.
  /// </summary>
  public class ToolBar : WrapperObject<WinToolBar>, IBarClient
  {
    /// <summary>
    /// Commands are read from the chart and not from the toolbar, so this reference is required.
    /// </summary>
    global::DravoTec.WinForms.Chart m_chart;
    /// <summary>
    /// Initializes a new instance of the <see cref="ToolBar"/> class.
    /// </summary>
    /// <param name="toolBar">The tool bar.</param>
    /// <param name="chart">The chart.</param>
    public ToolBar(WinToolBar toolBar, global::DravoTec.WinForms.Chart chart)
      : base(toolBar)
    {
      m_chart = chart;
    }
    /// <summary>
    /// Gets or sets a value indicating whether this tool bar sizes according to its contents.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if [auto size]; otherwise, <b>false</b>.
    /// </value>
    public bool AutoSize
    {
      get
      {
        return m_object.AutoSize;
      }
      set
      {
        m_object.AutoSize = value;
      }
    }
    /// <summary>
    /// Gets or sets the tool bar background color.
    /// </summary>
    /// <value>The color of the back.</value>
    public Color BackColor
    {
      get
      {
        return m_object.BackColor;
      }
      set
      {
        m_object.BackColor = value;
      }
    }
    /// <summary>
    /// Gets or sets the commands.
    /// </summary>
    /// <value>The commands.</value>
    public CommandBar Commands
    {
      get
      {
        // Each read wraps the chart's whole command set, not just the commands on this bar.
        return new CommandBar(m_chart.Commands);
      }
      set
      {
        throw new NotImplementedException();
      }
    }
    /// <summary>
    /// Gets or sets the docking mode.
    /// </summary>
    /// <value>The docked.</value>
    public Docked Docked
    {
      get
      {
        // The legacy Docked enum is mapped from the new DockArea through EnumConverter.
        return EnumConverter<Docked, global::DravoTec.WinForms.DockArea>.ConvertToWrapper(m_object.Dock);
      }
      set
      {
        m_object.Dock = EnumConverter<Docked, global::DravoTec.WinForms.DockArea>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Gets or sets the height of this tool bar.
    /// </summary>
    /// <value>The height.</value>
    public int Height
    {
      get
      {
        return m_object.Height;
      }
      set
      {
        m_object.Height = value;
      }
    }
    /// <summary>
    /// Gets or sets the <see cref="CommandBar"/> object maped to this item.
    /// </summary>
    /// <value>The <see cref="Int32"/>.</value>
    public int this[int n]
    {
      get
      {
        // Position n reads or writes the command id of the n-th toolbar item.
        return m_object[n].CommandId;
      }
      set
      {
        m_object[n].CommandId = value;
      }
    }
    /// <summary>
    /// Gets the length.
    /// </summary>
    /// <value>The length.</value>
    public int Length
    {
      get
      {
        return m_object.Length;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this tool bar show images.
    /// </summary>
    /// <value>
    /// 	<b>true</b> if [show images]; otherwise, <b>false</b>.
    /// </value>
    public bool ShowImages
    {
      get
      {
        return m_object.ShowImages;
      }
      set
      {
        m_object.ShowImages = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this tool bar is visible.
    /// </summary>
    /// <value><b>true</b> if visible; otherwise, <b>false</b>.</value>
    public bool Visible
    {
      get
      {
        return m_object.Visible;
      }
      set
      {
        m_object.Visible = value;
      }
    }
    /// <summary>
    /// Gets or sets the width of this tool bar.
    /// </summary>
    /// <value>The width.</value>
    public int Width
    {
      get
      {
        return m_object.Width;
      }
      set
      {
        m_object.Width = value;
      }
    }
    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear()
    {
      m_object.Clear();
    }
    /// <summary>
    /// Inserts at.
    /// </summary>
    /// <param name="nPos">The n position.</param>
    public void InsertAt(int nPos)
    {
    }
    /// <summary>
    /// Invalidates this instance.
    /// </summary>
    public void Invalidate()
    {
      throw new NotImplementedException("Method Invalidate in ToolBar not implemented");
    }
    /// <summary>
    /// Removes at.
    /// </summary>
    /// <param name="nPos">The n position.</param>
    /// <param name="nItems">The n items.</param>
    public void RemoveAt(int nPos, int nItems)
    {
      // Removes nItems items starting at position nPos.
      m_object.RemoveAt(nPos, nItems);
    }
  }
}
