/*
 * A nested helper struct lets DataGrid draw cell text with chart highlight styling. The
 * constructor captures the grid font, the chart's monochrome style and the cell spacing, and
 * builds a highlight paint context only when highlighting is switched on. DrawHighlightedText asks
 * the highlight manager for the state of a series point. It then applies either the highlight cell
 * style or the grid's own cell attributes, draws the text inset by the spacing, and may paint a
 * marker. Release disposes the highlight context and the text drawing objects.
 */
namespace DravoTec.WinForms
{
	using System.Drawing;
	using System.ComponentModel;
	using DravoTec.WinForms.Internal;
	using DravoTec.WinForms.Internal.Highlight;

	/// <summary>
	/// Encapsulates the Chart Data Grid UI.
	/// </summary>
	[ToolboxItem(false), TypeConverter(typeof(ExpandableObjectConverter))]	
	public sealed partial class DataGrid : DockableBar, IRequiresAmbient, 
    IPersistable,
    #region IUI Derivation
	  IUIObject,
 	  IScrollBarContainer,
    IDockableBarMouse,
    IHitTest,
    IHighlightSource,
    IHighlightTarget
    #endregion
 	{		


    #region Draw
    #region DrawText

    /// <summary>
    /// Holds per-paint state; m_font and m_color are working values that a call may override and
    /// that are reset afterwards. Because this is a struct, those changes live only in the instance
    /// being called.
    /// </summary>
    private struct HighlightPainter
    {
      internal MarkerPainter m_chart;
      internal IGraphicsEx m_gx;
      internal Font m_font;
      internal Font m_prevFont;
      internal Color m_color;
      internal DataGrid m_grid;
      internal bool m_monochrome;
      internal int m_vSpacing;
      internal int m_hSpacing;
      internal HighlightPaintContext m_hm;
      internal SeriesPointInfo m_point_info;
      internal DrawText m_header_text;
      internal DrawText m_header_background;
      internal HighlightType m_hover_rect_type;

      public HighlightPainter(DataGrid grid, MarkerPainter chart, IGraphicsEx gx)
      {
        m_chart = chart;
        m_gx = gx;
        m_prevFont = grid.Font;
        m_font = m_prevFont;
        m_color = Color.Empty;
        m_grid = grid;
        m_monochrome = chart.IsStyle(ChartStyles.Monochrome);
        // Spacing is converted from logical units to physical pixels: 2 vertically and 1
        // horizontally.
        m_vSpacing = chart.m_scaleInfo.LogicalToPhysical(2);
        m_hSpacing = chart.m_scaleInfo.LogicalToPhysical(1);
        // The context is null unless a highlight manager exists and its Mode includes the On flag;
        // a null context makes DrawHighlightedText skip all highlight lookups.
        m_hm = grid.highlightAttributes != null && grid.highlightAttributes.HighlightManager != null && (grid.highlightAttributes.HighlightManager.Mode & HighlightModes.On) != 0 ? new HighlightPaintContext(grid.highlightAttributes.HighlightManager) : null;
        if (grid.highlightAttributes != null && grid.highlightAttributes.HighlightManager != null && (grid.highlightAttributes.HighlightManager.Mode & HighlightModes.On) != 0)
        {
          m_hm.font = m_font;
          grid.highlightAttributes.ApplyPaintStyle(m_hm);
        }
        // A single SeriesPointInfo is reused for every call; its Series and Point are overwritten
        // before each state query.
        m_point_info = new SeriesPointInfo();
        m_point_info.ForcePoint = true;
        m_header_text = null;
        m_header_background = null;
        m_hover_rect_type = HighlightType.SeriesPoint;      
      }

      internal HighlightState DrawHighlightedText(bool withMarker, int series, int point, int row, int column, ref Rectangle rect, string text, ref ColumnLayout layout, bool isHeader, bool markerFlag)
      {
        bool changed = false;
        bool dimmed = false;
        HighlightState state = HighlightState.Normal;

        if (m_hm != null)
        {
          m_point_info.Series = series;
          m_point_info.Point = point;
          state = m_hm.highlightManager.GetState(m_hover_rect_type, m_point_info);
          if (state == HighlightState.Highlighted)
          {
            changed = true;
            // DrawCellStyle may replace the font and colour through its ref parameters.
            DataGrid.DrawCellStyle(m_gx, rect, ref m_font, ref m_color, m_hm);
          }
          else if (state == HighlightState.Dimmed && m_hm.dimText)
          {
            changed = true;
            dimmed = true;
          }
        }

        // Per-cell attributes apply only when the cell is not highlighted, so highlight styling
        // takes precedence; changed records whether either path altered the font or colour.
        if (state != HighlightState.Highlighted)
          changed |= m_grid.ApplyCellAttributes(m_gx, row, column, rect, ref m_font, ref m_color);

        if (text != null)
        {
          Rectangle saved = rect;
          // Insets the text area. If spacing maps one to one, a 100x20 cell becomes 98x16, and
          // with a marker padding of 10 it becomes 88 wide starting 9 pixels further right.
          rect.Inflate(-m_hSpacing, -m_vSpacing);
          if (withMarker)
          {
            rect.X += layout.padding - 1;
            rect.Width -= layout.padding;
          }

          if (!isHeader)
          {
            if (dimmed)
              m_color = m_chart.DimmedColor(m_header_text.Color);
            m_header_text.DrawString(m_gx, m_font, text, ref rect, m_color);
          }
          else
          {
            if (dimmed)
              m_color = m_chart.DimmedColor(m_header_background.Color);
            m_header_background.DrawString(m_gx, m_font, text, ref rect, m_color);
          }

          // Restores the full cell, since DrawString receives rect by ref, so the marker is
          // painted against the whole cell.
          rect = saved;
          if (withMarker)
          {
            if (layout.padding != 0)
              m_grid.PaintMarker(m_chart, rect, m_hSpacing, markerFlag);
            // Clears the chart's current object after marker painting.
            m_chart.m_gx.CurrentObject = null;
          }
        }

        if (changed)
        {
          // Resets the overrides so the next cell starts with the grid font and no colour.
          m_color = Color.Empty;
          m_font = m_prevFont;
        }
        return state;
      }

      void ReleaseResources()
      {
        if (m_header_text != null)
        {
          m_header_text.Dispose();
          m_header_text = null;
        }
        if (m_header_background != null)
        {
          if (m_header_background != m_header_text)
            m_header_background.Dispose();
          m_header_background = null;
        }
      }

      /// <summary>
      /// Disposes the highlight context when one was created, then the text drawing objects.
      /// </summary>
      public void Release()
      {
        if (m_hm != null)
          m_hm.Dispose();
        ReleaseResources();
      }
    }

    #endregion DrawText
    #endregion
	}
}
