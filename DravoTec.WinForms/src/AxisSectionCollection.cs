/*
 * Holds the sections of one axis and lets the axis painter find, location by location, which
 * section covers a point and what drawing attributes apply there. BeginScan resets a cursor, and
 * GetNextSection then relies on locations arriving in ascending order (descending when inverted)
 * and on sections ordered by From, so the cursor only moves forward. Fonts, text drawing and pens
 * created for a section are kept in mAttributesCurrent and released on the next call or by
 * ReleaseAttributes, which also restores the defaults captured at the first call of the scan. The
 * same items serve as legend entries through ILegendItemCollection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
  public class AxisSectionCollection : LabelAwareCollection, IRequiresAmbient, ILegendItemCollection
  {
    /// <summary>
    /// Creates a collection with no ambient and no axis yet; the internal Axis setter can assign
    /// the axis afterwards.
    /// </summary>
    public AxisSectionCollection()
      : this(null, null) { }
    internal AxisSectionCollection(IAmbient ambient, Axis axis)
      : base(ambient, false, RepaintFlags.Axes)
    {
      mAxis = axis;
    }

    protected override object NewItem() { return new AxisSection(); }
    protected override void PrepareItemBeforeAdding(object item, int index)
    {
      base.PrepareItemBeforeAdding(item, index);
      var axisSection = (AxisSection)item;
      // Every added section takes this collection's axis, so sections added before and after the
      // Axis setter runs agree.
      axisSection.Axis = mAxis;
    }

    /// <summary>
    /// Must run before each pass of GetNextSection. The negative infinity bounds send the first
    /// call into the advancing loop for any location, and mNeedResetCache makes that call snapshot
    /// the caller's default attributes.
    /// </summary>
    internal void BeginScan(bool inverted)
    {
      mCurrentSection = -1;
      mSectionEnd = mSectionStart = double.NegativeInfinity;
      mCurrentAxisSection = null;
      mInverted = inverted;
      mNeedResetCache = true;
    }

    internal AxisSection GetNextSection(MarkerPainter painter, Axis axis, bool major, double location, ref SectionAttributes attributesDefault)
    {
      int count = Count;
      bool found = true;
      HighlightState state = HighlightState.Normal, titleState = HighlightState.Normal;
      if (mNeedResetCache)
      {
        mAttributesDefault = attributesDefault;
        mNeedResetCache = false;
      }
      // On an inverted axis the locations decrease during the scan, so they are negated and each
      // section becomes [-To, -From]; for From 2, To 5 and location 3 that is [-5, -2], which
      // holds -3.
      if (mInverted)
        location = -location;
      if (location < mSectionStart)
        found = false;
      else
      {
        // Still inside the current section, so the attributes handed out by the previous call stay
        // valid.
        if (location <= mSectionEnd)
          return mCurrentAxisSection;
        // With sections [0,10] and [20,30], location 15 passes the end 10, the cursor moves to
        // [20,30], finds 15 before its start and steps back, giving null; a later 25 advances to
        // it again and returns it.
        while (location > mSectionEnd)
        {
          if (mCurrentSection >= count - 1)
          {
            found = false;
            break;
          }
          mCurrentSection++;
          mCurrentAxisSection = this[mCurrentSection];
          mSectionStart = mInverted ? -mCurrentAxisSection.To : mCurrentAxisSection.From;
          double end = mInverted ? -mCurrentAxisSection.From : mCurrentAxisSection.To;
          if (location < mSectionStart)
          {
            // Stepping back lets a later call reach this section again through the loop, while
            // mSectionStart already holds its start so earlier locations fail at once.
            mCurrentSection--;
            found = false;
            break;
          }
          mSectionEnd = end;
        }
      }

      // Releases what the previous call created and restores the snapshot, so each section starts
      // from the scan defaults rather than from the previous section's changes.
      mAttributesCurrent.Dispose();
      attributesDefault = mAttributesDefault;
      if (!found || !mCurrentAxisSection.Visible)
      {
        painter.m_gx.CurrentObject = axis;
        return null;
      }

      mCurrentAxisSection.GetHighlightState(painter, out state, out titleState);
      painter.m_gx.CurrentObject = mCurrentAxisSection;
      mAttributesCurrent = new SectionAttributes();
      // Font and text color change only for major locations; the new Font and DrawText go both
      // into the caller's attributes and into mAttributesCurrent, which owns them for disposal.
      if (major)
      {
        FontStyle fontStyle = mCurrentAxisSection.FontStyle;
        if (fontStyle != attributesDefault.font.Style)
          mAttributesCurrent.font = attributesDefault.font = new Font(attributesDefault.font.Name, attributesDefault.font.Size, fontStyle);
        Color color = mCurrentAxisSection.TextColor;
        if (!color.IsEmpty)
        {
          color = painter.GetHighlightedColor(color, titleState);
          mAttributesCurrent.TextDrawing = attributesDefault.TextDrawing = new DrawText(attributesDefault.TextDrawing, color);
        }
      }

      GridLine grid = major ? mCurrentAxisSection.Grids.Major : mCurrentAxisSection.Grids.Minor;
      attributesDefault.showGrid = grid.Visible;
      if (attributesDefault.showGrid)
        mAttributesCurrent.penGrid = attributesDefault.penGrid = grid.CreatePen(Color.Empty);
      TickMark tickMark = grid.TickMark;
      // A section grid with TickMark.None keeps the axis tick mark instead of hiding it.
      if (tickMark != TickMark.None)
        attributesDefault.tickMark = tickMark;
      // Interlacing is overridden only when the section's interlaced color differs from its
      // default.
      if (mCurrentAxisSection.Grids.ShouldSerializeInterlacedColor())
      {
        attributesDefault.colorInterlaced = painter.GetHighlightedColor(mCurrentAxisSection.Grids.InterlacedColor, state);
        attributesDefault.interlaced = mCurrentAxisSection.Grids.Interlaced;
      }
      mCurrentAxisSection.FallBackUIObject = axis;
      return mCurrentAxisSection;
    }

    /// <summary>
    /// Ends a scan: disposes the last section's objects and gives the caller back the defaults
    /// captured by the first GetNextSection call.
    /// </summary>
    internal void ReleaseAttributes(ref SectionAttributes attributesDefault)
    {
      mAttributesCurrent.Dispose();
      attributesDefault = mAttributesDefault;
    }

    public AxisSection this[int index]
    {
      get
      {
        return (AxisSection)base[index];
      }
    }

    [
      EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public Axis Axis
    {
      get
      {
        return mAxis;
      }
      internal set
      {
        // Passes the axis on to every section already held.
        mAxis = value;
        foreach (AxisSection axisSection in this)
          axisSection.Axis = value;
      }
    }

    public void AddRange(AxisSection[] items)
    {
      base.AddRange(items);
    }
    public void Add(AxisSection axisSection)
    {
      base.Add(axisSection);
    }
    public void Insert(int index, AxisSection axisSection)
    {
      base.Insert(index, axisSection);
    }
    public void CopyTo(AxisSection[] items, int index)
    {
      base.CopyTo(items, index);
    }
    public void Remove(AxisSection item)
    {
      base.Remove(item);
    }

    bool ILegendItemCollection.ShowInLegend
    {
      // The legend shows the list whenever it has items, but CountVisible counts only sections
      // with non-empty text.
      get { return Count != 0; }
    }
    int ILegendItemCollection.CountVisible()
    {
      return ((ILabelCollection)this).CountNotEmpty;
    }

    bool ILegendItemCollection.HasKeyLegends
    {
      get { return false; }
    }

    bool ILegendItemCollection.DrawLine(PaintMarkBase paint)
    {
      return false;
    }
    /// <summary>
    /// Sets up a walk over all sections, backwards when reverse; the cursor starts one step before
    /// the first item so NextItem advances before reading. Three sections reversed give first 2,
    /// last 0, step -1, cursor 3. With no sections the cursor already equals the last index in both
    /// directions, so NextItem stops at once.
    /// </summary>
    void ILegendItemCollection.BeforeLoop(PaintMarkBase paint, bool reverse, bool vertical, ref bool skip)
    {
      paint.m_firstSeries = 0;
      paint.m_lastSeries = Count - 1;
      if (reverse)
        PersistenceHelper.Swap(ref paint.m_firstSeries, ref paint.m_lastSeries);
      paint.m_seriesSign = reverse ? -1 : 1;
      paint.m_currentSeries = paint.m_firstSeries - paint.m_seriesSign;
    }
    void ILegendItemCollection.AfterLoop(PaintMarkBase paint)
    {
    }
    bool ILegendItemCollection.NextItem(PaintMarkBase paint, bool reverse, out string key, out string text, out ILegendBoxItem item, out int index)
    {
      AxisSection axisSection;
      key = null;
      text = null;
      item = null;
      index = -1;
      // The walk ends once the last index has been returned.
      if (paint.m_currentSeries == paint.m_lastSeries)
        return false;

      paint.m_currentSeries += paint.m_seriesSign;
      index = paint.m_currentSeries;
      axisSection = this[paint.m_currentSeries];
      paint.m_attributesThis.markerShape = MarkerShape.Rect;
      paint.m_attributesThis.color = axisSection.BackColor;
      // A fully transparent back color falls back to the text color for the rectangle marker.
      if (paint.m_attributesThis.color.A == 0)
        paint.m_attributesThis.color = axisSection.TextColor;
      paint.m_attributesThis.flags |= AttributesFlags.NoBorders;

      if (paint.m_modeHighlight != 0)
        paint.DimOrHighlight(axisSection.Series, axisSection.Point, false);
      paint.CreateGDIObjects(false);
      text = axisSection.Text;
      item = axisSection;
      return true;
    }
    Size ILegendItemCollection.GetTextExtent(IGraphicsEx graphics, Font font, out bool measured, out Size extraSize)
    {
      extraSize = Size.Empty;
      // Legend text is measured without filling the extent cache, and needs no extra space.
      return ((ILabelCollection)this).GetTextExtent(graphics, font, false, out measured);
    }
    bool ILegendItemCollection.GetHighlightArgs(Chart chart, int index, Internal.Highlight.HighlightEventArgs args)
    {
      AxisSection axisSection = this[index];
      return ((Internal.Highlight.IHighlightObject)axisSection).IsHighlight(chart, null, args);
    }

    ILabelCollection ILegendItemCollection.Labels { get { return this; } }

    private int mCurrentSection;
    private double mSectionStart, mSectionEnd;
    private AxisSection mCurrentAxisSection;
    private bool mInverted;
    private SectionAttributes mAttributesCurrent;
    private SectionAttributes mAttributesDefault;
    private Axis mAxis;
    private bool mNeedResetCache;
  }
}
