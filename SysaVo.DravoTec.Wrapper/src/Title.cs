using System;
using DravoTec.WinForms;
using WinTitle = DravoTec.WinForms.Title;
using WinTitleDockable = DravoTec.WinForms.TitleDockable;
using SysaVo.DravoTec.Wrapper.Internal;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Provides support for displaying a title.
  /// </summary>
  public class Title : WrapperObject<WinTitle>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Title"/> class.
    /// </summary>
    /// <param name="title">The title.</param>
    public Title(WinTitle title)
      : base(title)
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Title"/> class.
    /// </summary>
    public Title()
      : base(new WinTitle())
    {
    }
    /// <summary>
    /// Gets or sets the alignment type of the can is title area.
    /// </summary>
    public StringAlignment Alignment
    {
      get
      {
        return m_object.Alignment;
      }
      set
      {
        m_object.Alignment = value;
      }
    }
    /// <summary>
    /// Gets or sets the Title background color.
    /// </summary>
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
    /// Gets or sets a value indicating whether the Title is excluded
    /// from drawing area margin computation.
    /// </summary>
    public bool DrawingArea
    {
      get
      {
        // Only dockable titles have PlotAreaOnly; any other title reads as true, and setting the
        // value on it does nothing.
        if (m_object is WinTitleDockable)
        {
          WinTitleDockable titleDockable = (WinTitleDockable)m_object;
          return titleDockable.PlotAreaOnly;
        }
        return true;
      }
      set
      {
        if (m_object is WinTitleDockable)
        {
          WinTitleDockable titleDockable = (WinTitleDockable)m_object;
          titleDockable.PlotAreaOnly = value;
        }
      }
    }
    /// <summary>
    /// Gets and sets flags for this object.
    /// </summary>
    public TitleFlag Flags
    {
      get
      {
        // ExcludeFromBorder is always reported. Only DrawingArea follows the underlying state, and
        // a set looks only at that bit.
        TitleFlag flags = TitleFlag.ExcludeFromBorder;
        if (DrawingArea)
          flags |= TitleFlag.DrawingArea;
        return flags;
      }
      set
      {
        DrawingArea = (value & TitleFlag.DrawingArea) == TitleFlag.DrawingArea;
      }
    }
    /// <summary>
    /// Gets or sets the Title font.
    /// </summary>
    public Font Font
    {
      get
      {
        return m_object.Font;
      }
      set
      {
        m_object.Font = value;
      }
    }
    /// <summary>
    /// Gets or sets the gap this title is inset from its parent object.
    /// </summary>
    public int Gap
    {
      get
      {
        // The legacy Gap name maps onto Indentation.
        return m_object.Indentation;
      }
      set
      {
        m_object.Indentation = value;
      }
    }
    /// <summary>
    /// Gets or sets the leading this title uses for multiline titles.
    /// </summary>
    public int LineGap
    {
      get
      {
        // The legacy LineGap name maps onto Separation.
        return m_object.Separation;
      }
      set
      {
        m_object.Separation = value;
      }
    }
    /// <summary>
    /// Accesses the Link object associated with this title.
    /// </summary>
    public Link Link
    {
      get
      {
        return new Link(m_object.Link);
      }
    }
    /// <summary>
    /// Gets or sets the Title text (implicitly defining visibility thereof).
    /// </summary>
    public string Text
    {
      get
      {
        return m_object.Text;
      }
      set
      {
        m_object.Text = value;
      }
    }
    /// <summary>
    /// Gets or sets the Title text color.
    /// </summary>
    public Color TextColor
    {
      get
      {
        return m_object.TextColor;
      }
      set
      {
        m_object.TextColor = value;
      }
    }
  }
}
