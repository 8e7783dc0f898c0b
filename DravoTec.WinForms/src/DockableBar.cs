/*
 * Provides the base for a bar docked to one edge of a frame. The bar owns a child control, works
 * out its own thickness during the frame's layout pass, and paints borders, titles and a client
 * area that subclasses fill in. The frame drives it through IDockableBar: RecalcLayout calls
 * RecalcSelfLayout, which carves the bar's strip out of the remaining frame rectangle in the
 * layout arguments and then moves the control, and Paint reuses the margins and rectangles
 * computed there. Deferred work is tracked as BarState bits (DockPending, LayoutPending,
 * BorderPending, RepaintPending); property setters set them and the layout and paint steps clear
 * them as they act on them. m_ignoreLayout is a nesting counter that blocks frame relayout
 * requests and makes resizes count as ignored while the bar changes itself. Subclasses receive
 * dock changes, best-size queries and drawing hooks through OnBarEvent and PaintClient.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
  /// <summary>
  /// The bar also serves as the ambient for its own titles: font, colors, scaling and relayout
  /// requests are forwarded to the frame ambient given to SetAmbient.
  /// </summary>
  public abstract class DockableBar : IDockableBar, IInteractiveToolBar, IRequiresFrameAmbient, IFrameAmbient, IDisposable
  {
    /// <summary>
    /// Child control that displays the bar; created in the constructor and disposed in Dispose.
    /// </summary>
    private DockBarControl m_ctrl;
    /// <summary>
    /// Ambient received through SetAmbient; it supplies colors, font, plot-area margins,
    /// logical-to-physical scaling and relayout. It is null until SetAmbient runs.
    /// </summary>
    private IFrameAmbient m_ambientFrame;
    /// <summary>
    /// Frame set by AddToFrame; it supplies adornment info for painting and its own IgnoreLayout
    /// counter for IgnoreResize.
    /// </summary>
    private IFrame m_frame;
    private AmbientColor m_ambientBackColor;
    private DockArea m_dock;
    private DockBorder m_border;
    bool m_visible = false;
    bool m_bAutoSize = false;
    /// <summary>
    /// Requested outer thickness including all margins; -1 means no stored size (set when loading
    /// compactly with AutoSize on), and RecalcSelfLayout treats 0 as "no size, auto size this
    /// pass".
    /// </summary>
    int m_width, m_height;
    TitleCollection m_titles;
    /// <summary>
    /// Nesting counter rather than a flag, so paired ++/-- blocks can overlap; nonzero suppresses
    /// RecalcFrameLayout and makes IgnoreResize true.
    /// </summary>
    int m_ignoreLayout;

    /// <summary>
    /// Border margins per edge, read back from the adornment by DeflateBorders.
    /// </summary>
    private RECT m_margins = new RECT();
    /// <summary>
    /// Title margins per edge, measured by DeflateTitles.
    /// </summary>
    private RECT m_marginAll = new RECT();

    /// <summary>
    /// Title measure from CalcItemHeights; used as a minimum width for the best size and for a
    /// vertical compact client.
    /// </summary>
    int m_verticalTextSize;

    /// <summary>
    /// m_rCtrl is the bar's outer strip in frame coordinates, m_rClient the client part from the
    /// last layout, m_rPaint the inner content rectangle from the last Paint.
    /// </summary>
    Rectangle m_rCtrl, m_rClient, m_rPaint;

    BarFlags m_flags;

    private BarState m_state;
    /// <summary>
    /// Gap in logical units; it is converted with LogicalToPhysical wherever it is applied.
    /// </summary>
    private int m_externalGap;

    private Size m_internalGap;

    /// <summary>
    /// Negated thickness of the adornment's border rectangle across the docked edge; the back
    /// rectangle overlaps the bar by this amount.
    /// </summary>
    private int m_borderGap;

    private int m_zOrder;

    /// <summary>
    /// Client location from the last layout; used as the adornment offset in print-mode passes.
    /// </summary>
    private Point m_ptLastOffset;
    private EventHandler m_visibleChanged;

    protected DockableBar(ElementColor backColor)
    {
      // The counter is held at 1 while the control is created, so IgnoreResize reports true for
      // any resize raised during construction.
      m_ignoreLayout = 1;
      Init( backColor );
      m_ctrl = new DockBarControl(this);
      m_ignoreLayout = 0;
    }

    private void InitAmbient()
    {
      // The ambient is handed over through an as-cast, so an ambient that doesn't implement
      // IChartComponent arrives as null.
      m_ctrl.SetInteractionHandler(this.Ambient as IChartComponent);
    }

    /// <summary>
    /// Loading is followed by a size restore in compact mode. A stored outer width of 120 with 10
    /// pixels of margins is passed as 110, and SetControlSize adds the margins back to give 120. It
    /// also turns AutoSize off, so the restored size holds.
    /// </summary>
    protected void Serialize(bool saving, IPersistBase persistence)
    {
      SerializeCore(saving, persistence);

      if (saving)
        return;

      // Raised around the restore so that layout and resizes count as ignored until the stored
      // sizes are in place.
      ++m_ignoreLayout;

      if ((persistence.Flags & PersFlags.IgnoreDefaults) != 0)
      {
        // -1 marks "no stored size", so an auto-sized bar loaded compactly keeps its computed
        // size.
        if (m_width >= 0)
          SetControlSize(m_width - GetTotalMargins().Width, true);

        if (m_height >= 0)
          SetControlSize(m_height - GetTotalMargins().Height, false);
      }

      --m_ignoreLayout;
    }


    /// <summary>
    /// The caller owns the returned wrapper and must dispose it, as DeflateTitles does with its
    /// temporary one.
    /// </summary>
    protected IGraphicsEx CreateGraphics()
    {
      return new GraphicsEx(m_ctrl.CreateGraphics());
    }

    protected internal Control Control
    {
      get { return m_ctrl; }
    }

    protected void Repaint(Rectangle r)
    {
      m_ctrl.Invalidate(r);
    }

    protected void ResetMouseEventArgs()
    {
      m_ctrl.ResetMouse();
    }

    /// <summary>
    /// nSize is a size without margins; the outer size (nSize plus total margins) goes into both
    /// m_rCtrl and the stored width or height. Turning AutoSize off first clears RepaintPending, so
    /// the next layout keeps this size instead of querying a best size.
    /// </summary>
    private void SetControlSize(int nSize, bool bWidth)
    {
      AutoSize = false;
      Size size = GetTotalMargins();
      if (bWidth)
      {
        m_rCtrl.Width = nSize + size.Width;
        m_width = m_rCtrl.Width;
      }
      else
      {
        m_rCtrl.Height = nSize + size.Height;
        m_height = m_rCtrl.Height;
      }
    }


    /// <summary>
    /// Only a state bit that subclasses can use; setting it does not capture the mouse on the
    /// control.
    /// </summary>
    protected bool Capture
    {
      get { return (m_state & BarState.CaptureActive) != 0; }
      set
      {
        if (value)
          m_state |= BarState.CaptureActive;
        else
          m_state &= ~BarState.CaptureActive;
      }
    }


    private PaintInfo CreatePaintInfo(IGraphicsEx graphics)
    {
      PaintInfo paint = new PaintInfo();
      paint.gx = graphics;
      // All three rectangles start as the control's client area; callers narrow r as needed.
      paint.r = paint.rAll = paint.rClient = m_ctrl.ClientRectangle;

      if (m_frame != null)
        paint.adornment = m_frame.GetAdornmentInfo(ref paint.adornmentInfo);

      // The external color follows the back color that the frame's adornment info supplied, or the
      // default when no frame is attached.
      paint.adornmentInfo.clrExternal = paint.adornmentInfo.clrBack;
      paint.adornmentInfo.ptOffset = m_ptLastOffset;
      paint.adornmentInfo.dockBorder = m_border;

      return paint;
    }

    internal void PaintBackground(IGraphicsEx graphics, Rectangle r)
    {
      PaintInfo paint = CreatePaintInfo(graphics);
      // Only the requested rectangle is filled; the rest of the PaintInfo comes from the control's
      // client area.
      paint.r = r;

      // paint our back first so that we can have our back visible
      // through (even) the adornment
      if (m_border != DockBorder.Flat)
        paint.adornmentInfo.host.PaintBackground(ref paint, ref paint.r, m_border);
      else
        PersistenceHelper.Fill(ref paint, ref paint.r, paint.adornmentBack, this.BackColor);
    }

    internal void PaintWithInfo(IGraphicsEx graphics, PaintBar paintBar)
    {
      PaintInfo paint = CreatePaintInfo(graphics);
      Paint(paintBar, ref paint);
    }

    internal Rectangle DisplayRectangle
    { get { return m_ctrl.DisplayRectangle; } }

    internal Rectangle DisplayRectangleWithBorders
    {
      get { return m_rCtrl; }
      set { m_rCtrl = value; }
    }

    /// <summary>
    /// Returns false only when the counter is zero, a best-size recalculation is pending, a frame
    /// is attached and the frame's own counter is zero; that is, a resize is acted on only while
    /// auto sizing is outstanding.
    /// </summary>
    internal bool IgnoreResize
    {
      get
      {
        if (m_ignoreLayout != 0)
          return true;

        if ((m_state & BarState.RepaintPending) == 0)
          return true;

        if (m_frame == null)
          return true;

        return m_frame.IgnoreLayout != 0;
      }
    }

    protected string GetId()
    {
      return null;
    }


    /// <summary>
    /// RecalcSelfLayout updates e and the fields first. When it reports an auto-sized result, the
    /// counter is raised across SetBounds so the resulting resize counts as ignored. A NoVisible
    /// pass only computes and leaves the control where it is.
    /// </summary>
    void IDockableBar.RecalcLayout(BarLayoutEventArgs e)
    {
      bool r = RecalcSelfLayout(e, m_rCtrl.Size);
      if ((e.m_flags & LayoutFlag.NoVisible) == 0)
      {
        if (r)
          ++m_ignoreLayout;
        m_ctrl.SetBounds
          (
          e.m_rectLastBarClient.X, e.m_rectLastBarClient.Y,
          e.m_rectLastBarClient.Width, e.m_rectLastBarClient.Height
          );
        if (r)
          --m_ignoreLayout;

        Repaint();
      }
    }


    bool IDockableBar.Paint(PaintBar paintBar, ref PaintInfo paintInfo)
    {
      return Paint(paintBar, ref paintInfo);
    }

    bool IDockableBar.PaintTest(PaintBar paint_bar)
    {
      // Bars flagged InteractiveOnly are left out of passes that ignore visibility or zoom.
      if ((paint_bar & (PaintBar.IgnoreVisibility | PaintBar.IgnoreZoom)) != 0
        && (m_flags & BarFlags.InteractiveOnly) != 0)
        return false;

      return true;
    }

    /// <summary>
    /// Repaint, parent visibility and double buffering are handled here; other events go to the
    /// subclass, and its return value is passed back to the frame.
    /// </summary>
    int IDockableBar.BarEvent(BarEvent evt, object param)
    {
      switch (evt)
      {
        case BarEvent.Repaint:
          Repaint();
          return 0;

        case BarEvent.ParentVisible:
          {
            // Hover is enabled only while the parent is visible.
            bool parVisible = (bool)param;
            if (!parVisible)
              m_state &= ~(BarState.HoverActive);
            else
              m_state |= BarState.HoverActive;
          }
          return 0;

        case BarEvent.SetDoubleBuffer:
          m_ctrl.SetDoubleBuffered((bool)param);
          return 0;

        case BarEvent.ShowContextMenu:
          return OnBarEvent(evt, param);

        default:
          return OnBarEvent(evt, param);
      }
    }

    /// <summary>
    /// Uses the inner rectangle from the last Paint, so a bar that hasn't been painted yet contains
    /// no point.
    /// </summary>
    internal bool ContainsPoint(int x, int y)
    {
      return m_rPaint.Contains(x, y);
    }

    object IDockableBar.Control
    {
      get { return this.m_ctrl; }
    }

    IHitTestElement IHitTest.HitTest(int x, int y)
    {
      return null;
    }

    bool IInteractiveToolBar.HasToolTips()
    {
      return false;
    }

    string IInteractiveToolBar.HitTestText(System.Drawing.Point p)
    {
      return null;
    }

    [EldevexDescription("DockableBar.Visible")]
    [NotifyParentProperty(true)]
    public virtual bool Visible
    {
      get { return m_visible; }
      // The event is raised even when the value doesn't change; SetAmbient relies on this setter
      // to push the stored value into the control.
      set
      {
        m_visible = value;
        m_ctrl.Visible = m_visible;

        OnVisibleChanged(EventArgs.Empty);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool AutoSize
    {
      get { return m_bAutoSize; }
      // Turning it on marks borders and best size for recalculation and asks for a relayout;
      // turning it off only drops a pending best-size query, so the current size is kept.
      set
      {
        m_bAutoSize = value;
        if (value)
          RecalcFrameLayout(true);
        else
          m_state &= ~(BarState.RepaintPending);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int Width
    {
      get { return m_ctrl.Width; }
      // The setter takes a size without margins and turns AutoSize off; the getter reads the
      // control's actual width, which for a flat border excludes the border margins.
      set
      {
        SetControlSize(value, true);
        RecalcFrameLayout(false);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int Height
    {
      get { return m_ctrl.Height; }
      set
      {
        SetControlSize(value, false);
        RecalcFrameLayout(false);
      }
    }

    [NotifyParentProperty(true)]
    [EldevexDescription("DockableBar.DockArea")]
    public DockArea Dock
    {
      get { return m_dock; }
      // Marking dock, title and border work pending makes the next layout send ChangeDock to the
      // subclass and remeasure margins for the new edge.
      set 
      { 
        m_dock = value;
        m_state |= BarState.DockPending | BarState.BorderPending | BarState.LayoutPending;
        RecalcFrameLayout(true);
      }
    }

    protected internal void Repaint()
    {
      m_ctrl.Invalidate();
    }

    void IDisposable.Dispose()
    {
      this.Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      // Titles exist only once created, through loading or the Titles property.
      if (m_titles != null)
        (m_titles as IDisposable).Dispose();

      m_ctrl.Dispose();
    }

    /// <summary>
    /// A new bar starts hidden, docked at the top, with a dock change and border layout pending.
    /// The back color is wrapped so it can come from the ambient.
    /// </summary>
    private void Init(ElementColor backColor)
    {
      m_visible = false;
      m_flags = BarFlags.New;
      m_dock = DockArea.Top;
      m_state = BarState.DockPending | BarState.LayoutPending;
      m_rCtrl = new Rectangle();

      m_ambientBackColor = new AmbientColor(backColor);
    }

    private void SerializeCore(bool saving, IPersistBase persistence)
    {
      m_flags &= ~BarFlags.SupportTitles;

      persistence.Serialize("Visible", ref m_visible, DefaultVisible);
      persistence.Serialize("ZOrder", ref m_zOrder, m_zOrder);
      m_ambientBackColor.Serialize("BackColor", persistence);
      // Dock and DockBorder go through the object overload and are cast back to their enums.
      m_dock = (DockArea)persistence.Serialize("Dock", m_dock, DefaultDock);
      m_border = (DockBorder)persistence.Serialize("DockBorder", m_border, DefaultDockBorder);

      if ((m_flags & BarFlags.SupportTitles) != 0)
      {
        m_titles = (TitleCollection)persistence.Serialize
          (
          "Titles", m_titles, "TitleCollection", ObjFlags.Static
          );
      }

      // AutoSize defaults to true in persisted data.
      persistence.Serialize("AutoSize", ref m_bAutoSize, true);

      // In compact mode an auto-sized bar stores no size. On load the sizes become -1 so Serialize
      // restores nothing; on save the method returns before the size fields, and so skips the flag
      // and ambient setup below.
      bool compactSize = ((persistence.Flags & PersFlags.IgnoreDefaults) != 0);
      if (compactSize && !saving && m_bAutoSize)
        m_width = m_height = -1;

      if (compactSize && saving && m_bAutoSize)
        // no need to serialize the size of the bar when AutoSize is on
        return;

      persistence.Serialize("Width", ref m_width, -1);
      persistence.Serialize("Height", ref m_height, -1);

      // A fixed-size bar keeps its loaded size instead of querying a best size on the next layout.
      if (!m_bAutoSize)
        m_state &= ~(BarState.RepaintPending);

      SetMiscFlags();
      AmbientUtils.SetFrameAmbient(m_titles, this);
    }

    /// <summary>
    /// Draws one adornment item into rect. With bBack the bar's back color is the background;
    /// otherwise the background is transparent and marked as absent. The dock area travels to the
    /// adornment in nParam.
    /// </summary>
    private void DrawText(PaintBar paint_bar, AdornmentItem item, ref Rectangle rect,
      ref PaintInfo paint, bool bBack)
    {
      IAdornment adornment = paint.adornment;
      IAdornment adornmentBack = paint.adornmentInfo.adornmentBack;

      if (bBack)
        paint.adornmentInfo.clrBack = this.BackColor;
      else
      {
        paint.adornmentInfo.clrBack = Color.Transparent;
        paint.adornmentInfo.bNoBack = true;
      }

      paint.adornmentInfo.bNoAdornment = ((paint_bar & PaintBar.PaintAdornment) == 0);
      paint.adornmentInfo.dockBorder = m_border;

      // Only print-mode passes that skip the client use the last layout offset; every other pass
      // draws at the origin.
      if ((paint.paintBar & PaintBar.PaintClient) == 0 && (paint.paintBar & PaintBar.PrintMode) != 0)
        paint.adornmentInfo.ptOffset = m_ptLastOffset;
      else
        paint.adornmentInfo.ptOffset = new Point(0, 0);

      paint.adornmentInfo.nParam = (int)m_dock;

      if (adornment != null)
        adornment.Draw(item, paint.gx, ref rect, ref paint.adornmentInfo, ref paint);

      // adornmentBack is put back after Draw so the caller's PaintInfo keeps its value.
      paint.adornmentInfo.adornmentBack = adornmentBack;
    }

    /// <summary>
    /// Per-axis sum of border and title margins; for example, borders of 2+2 and titles of 0+5 give
    /// a width of 9.
    /// </summary>
    private Size GetTotalMargins()
    {
      return new Size
        (
          m_margins.left + m_margins.right + m_marginAll.left + m_marginAll.right,
          m_margins.top + m_margins.bottom + m_marginAll.top + m_marginAll.bottom
        );
    }

    /// <summary>
    /// Clears BorderPending, measures the titles and stores the four fields of the returned
    /// rectangle as left, top, right and bottom title margins (Width as right, Height as bottom). A
    /// temporary graphics is created and disposed when none is supplied.
    /// </summary>
    private void DeflateTitles(IGraphicsEx graphics)
    {
      m_state &= ~(BarState.BorderPending);

      if (m_titles != null)
      {
        Rectangle rc = new Rectangle(0, 0, 0, 0);
        bool dispose = false;
        if (graphics == null)
        {
          graphics = CreateGraphics();
          dispose = true;
        }
        m_verticalTextSize = m_titles.CalcItemHeights(graphics,
                                                      (RepaintFlags.All & ~RepaintFlags.Paint),
                                                      ref rc);
        if (dispose)
          ((IDisposable)(graphics)).Dispose();
        m_marginAll.left = rc.X;
        m_marginAll.top = rc.Y;
        m_marginAll.right = rc.Width;
        m_marginAll.bottom = rc.Height;
      }
      else
        m_marginAll = new RECT(0, 0, 0, 0);
    }

    /// <summary>
    /// Clears LayoutPending and lets the adornment lay out from an empty rectangle, then reads the
    /// margins back from where that rectangle ended up. Deflating it by 3 horizontally and 2
    /// vertically yields (3,2,-6,-4), giving left 3, top 2, right 6-3=3 and bottom 4-2=2. With
    /// DockBorder.None the rectangle stays empty, so the margins are zero, but InternalLine still
    /// follows the adornment.
    /// </summary>
    private void DeflateBorders(IAdornment adornment)
    {
      m_state &= ~(BarState.LayoutPending);

      if (adornment != null)
      {
        Rectangle r = new Rectangle(0, 0, 0, 0), b = r;

        if (m_border != DockBorder.None)
        {
          AdornmentItem item;
          // Compact painting asks for the client item instead of the full border.
          if ((m_flags & BarFlags.CompactPaint) != 0)
            item = AdornmentItem.Client;
          else
            item = AdornmentItem.Border;
          adornment.RecalcLayout(item, ref r, ref b, (int)m_dock);
        }

        if ((adornment.Flags & AdornmentFlags.InternalLine) != 0)
          m_flags |= BarFlags.InternalLine;
        else
          m_flags &= ~(BarFlags.InternalLine);

        m_margins.left = r.X;
        m_margins.top = r.Y;
        m_margins.right = -r.Width - r.X;
        m_margins.bottom = -r.Height - r.Y;

        if (IsHorizontal)
          m_borderGap = -b.Height;
        else if (IsVertical)
          m_borderGap = -b.Width;
      }
      else
      {
        m_margins = new RECT(0, 0, 0, 0);
        m_flags &= ~(BarFlags.InternalLine);
      }
    }

    /// <summary>
    /// Border margins are removed only on request; title margins are removed every time.
    /// </summary>
    internal void DeflateClientArea(ref Rectangle r, bool bIncludeBorders)
    {
      if (bIncludeBorders)
        m_margins.DeflateRectangle(ref r);
      m_marginAll.DeflateRectangle(ref r);
    }

    private void SetMiscFlags()
    {
      // CompactPaint depends on three settings, so every setter that changes one of them calls
      // this method.
      if (m_border != DockBorder.Flat
        && (m_flags & (BarFlags.Compact | BarFlags.PlotAreaOnly)) != 0)
        m_flags |= BarFlags.CompactPaint;
      else
        m_flags &= ~BarFlags.CompactPaint;

      // needs recalc
      m_state |= BarState.LayoutPending;

      // Only auto-sized bars need a new best size after a flag change.
      if (m_bAutoSize)
        m_state |= BarState.RepaintPending;
    }

    internal Rectangle ClientRectangle
    { get { return m_rClient; } }

    /// <summary>
    /// Takes the bar's strip from e.m_rect along its docked edge, shrinks e.m_rect (and, when
    /// drawing, e.m_rectBack) to what remains for later bars, and records the outer and client
    /// rectangles. Returns true when the thickness came from auto sizing.
    /// </summary>
    private bool RecalcSelfLayout(BarLayoutEventArgs e, Size size)
    {
      int nRet = 0;
      bool changed = false;
      bool horizontal = IsHorizontal;
      bool vertical = IsVertical;
      bool autoSize = m_bAutoSize;

      // On a dock change the subclass may return a new thickness (nonzero). Otherwise a fixed-size
      // bar uses its stored thickness, or auto sizes for this pass when the stored value is 0.
      if ((m_state & BarState.DockPending) != 0)
      {
        m_state &= ~(BarState.DockPending);
        nRet = OnBarEvent(DravoTec.WinForms.Internal.BarEvent.ChangeDock, null);

        if (!m_bAutoSize && nRet == 0)
        {
          if (horizontal)
          {
            if (m_height != 0)
              size.Height = m_height;
            else
              autoSize = true;
          }
          else if (vertical)
          {
            if (m_width != 0)
              size.Width = m_width;
            else
              autoSize = true;
          }
        }
      }

      if (e.m_bCalcDraw && m_border != DockBorder.Flat)
        e.ApplyLayout();

      Size sizeEx = GetTotalMargins();
      // The length along the edge always spans the remaining rectangle. Only the thickness is
      // negotiated, and a fixed thickness is first converted from outer to inner size.
      if (horizontal)
      {
        size.Width = e.m_rect.Width;
        if (nRet != 0)
          size.Height = nRet;
        else if (!autoSize)
          size.Height -= sizeEx.Height;
      }
      else if (vertical)
      {
        size.Height = e.m_rect.Height;
        if (nRet != 0)
          size.Width = nRet;
        else if (!autoSize)
          size.Width -= sizeEx.Width;
      }

      IAdornment adornment = e.m_adornment;

      // A full layout forces the border margins to be read again.
      if ((e.m_flags & LayoutFlag.FullLayout) != 0)
        m_state |= BarState.LayoutPending;

      if (autoSize)
        m_state |= BarState.RepaintPending;

      // Borders come before titles, and the total margins are summed again afterwards because both
      // steps can change them.
      if ((m_state & BarState.LayoutPending) != 0)
        DeflateBorders(adornment);

      if ((m_state & BarState.BorderPending) != 0)
        DeflateTitles(e.m_gx);

      sizeEx = GetTotalMargins();

      // Best-size query. The available length is reduced by the ambient's plot-area margins
      // (PlotAreaOnly only) and by the bar's own margins, and then the subclass answers through
      // BestSize. A best height of 20 with 6 pixels of margins and a gap of 2 gives an outer
      // height of 28.
      if ((m_state & BarState.RepaintPending) != 0)
      {
        m_state &= ~(BarState.RepaintPending);

        BarBestSize bestSize = new BarBestSize();
        bestSize.rTotal = e.m_rect;

        Size outer = new Size(0, 0), outerBorders = new Size(0, 0);
        if ((m_flags & BarFlags.PlotAreaOnly) != 0 && m_ambientFrame != null)
          m_ambientFrame.GetMargins(ref outer, ref outerBorders);

        bestSize.nDockPos = bestSize.nCurrDockPos = m_dock;

        if (horizontal)
          bestSize.size = new Size(size.Width - outer.Width - outerBorders.Width, size.Height);
        else if (vertical)
          bestSize.size = new Size(size.Width, size.Height - outer.Height - outerBorders.Height);

        bestSize.size.Width -= sizeEx.Width;
        bestSize.size.Height -= sizeEx.Height;
        bestSize.sizeAvail = bestSize.size;
        bestSize.gx = e.m_gx;
        bestSize.printing = (e.m_flags & LayoutFlag.Print) != 0;

        OnBarEvent
          (
          DravoTec.WinForms.Internal.BarEvent.BestSize,
          bestSize
          );

        bestSize.size.Width = Math.Max(bestSize.size.Width, m_verticalTextSize);

        int externalGap = ((IAmbientDisplay)m_ambientFrame).LogicalToPhysical(m_externalGap);

        if (horizontal)
          size.Height = bestSize.size.Height + sizeEx.Height + externalGap;
        else if (vertical)
          size.Width = bestSize.size.Width + sizeEx.Width + externalGap;

        changed = true;
      }
      else if (autoSize)
        changed = true;
      else if (horizontal)
        size.Height += sizeEx.Height;
      else if (vertical)
        size.Width += sizeEx.Width;

      // The bar never exceeds the space left by earlier bars.
      size.Width = System.Math.Min(size.Width, e.m_rect.Width);
      size.Height = System.Math.Min(size.Height, e.m_rect.Height);

      e.m_rectLastBarClient.Size = size;

      int x = e.m_rect.X, y = e.m_rect.Y;

      // A top bar takes the first rows and moves the remaining rectangle down; a bottom bar takes
      // the last rows. With a remaining Y of 0, a height of 300 and an extent of 30, a top bar
      // leaves Y=30, H=270, and a bottom bar sits at y=270 and leaves H=270.
      if (horizontal)
      {
        int extent = size.Height;
        int back;
        if (m_dock == DockArea.Bottom)
        {
          y = e.m_rect.Bottom - extent;
          back = e.m_rect.Y - e.m_rectBack.Y;
        }
        else
        {
          back = e.m_rectBack.Bottom;
          e.m_rect.Y += extent;
          if (e.m_bCalcDraw)
          {
            if ((m_flags & BarFlags.InternalLine) != 0)
              e.m_rectBack.Y = e.m_rect.Y;
            else
              e.m_rectBack.Y += extent - m_borderGap;
          }
        }

        e.m_rect.Height -= extent;

        // Without an internal line the back rectangle shrinks by extent minus m_borderGap,
        // overlapping the bar by the border's thickness; with one it is cut to meet the remaining
        // rectangle exactly.
        if (e.m_bCalcDraw)
        {
          if ((m_flags & BarFlags.InternalLine) == 0)
            e.m_rectBack.Height -= extent - m_borderGap;
          else if (m_dock == DockArea.Top)
            e.m_rectBack.Height = back - e.m_rectBack.Y;
          else
            e.m_rectBack.Height = e.m_rect.Height + back;
        }
      }
      else if (vertical)
      {
        // Same steps as the horizontal case, with the roles of X and Width for left and right
        // docking.
        int extent = size.Width;
        int back;
        if (m_dock == DockArea.Right)
        {
          x = e.m_rect.Right - extent;
          back = e.m_rect.X - e.m_rectBack.X;
        }
        else
        {
          back = e.m_rectBack.Right;
          e.m_rect.X += extent;
          if (e.m_bCalcDraw)
          {
            if ((m_flags & BarFlags.InternalLine) != 0)
              e.m_rectBack.X = e.m_rect.X;
            else
              e.m_rectBack.X += extent - m_borderGap;
          }
        }

        e.m_rect.Width -= extent;

        if (e.m_bCalcDraw)
        {
          if ((m_flags & BarFlags.InternalLine) == 0)
            e.m_rectBack.Width -= extent - m_borderGap;
          else if (m_dock == DockArea.Left)
            e.m_rectBack.Width = back - e.m_rectBack.X;
          else
            e.m_rectBack.Width = e.m_rect.Width + back;
        }
      }

      int clientX = x, clientY = y;
      // With a flat border the control covers only the client part and the border margins are
      // painted around it; otherwise the control spans the whole strip.
      if (m_border == DockBorder.Flat)
      {
        e.m_rectLastBarClient.Height -= m_margins.top + m_margins.bottom;
        e.m_rectLastBarClient.Width -= m_margins.left + m_margins.right;
        clientY += m_margins.top;
        clientX += m_margins.left;
      }

      e.m_rectLastBar.Location = new Point(x, y);
      e.m_rectLastBar.Size = size;
      e.m_rectLastBarClient.Location = new Point(clientX, clientY);

      // Stored for Paint, DisplayRectangleWithBorders and the adornment offset of later print
      // passes.
      m_rCtrl.Location = e.m_rectLastBar.Location;
      m_rCtrl.Size = size;
      m_rClient = e.m_rectLastBarClient;
      m_ptLastOffset = e.m_rectLastBarClient.Location;
      return changed;
    }

    /// <summary>
    /// With AutoSize on, a request that needs auto sizing marks borders and best size for
    /// recalculation. The ambient is asked to relayout only when one is attached and the counter is
    /// zero.
    /// </summary>
    protected internal void RecalcFrameLayout(bool bNeedAutoSize)
    {
      if (bNeedAutoSize && m_bAutoSize)
        m_state |= BarState.LayoutPending | BarState.RepaintPending;

      if (m_ambientFrame != null)
        if (m_ignoreLayout == 0)
          ((IAmbientDisplay)m_ambientFrame).RecalcLayout();
    }

    protected internal BarFlags Flags
    {
      get { return m_flags; }
      set { m_flags = value; }
    }

    internal BarState State
    {
      get { return m_state; }
      set { m_state = value; }
    }

    protected int ExternalGap
    {
      // Reports zero unless CompactPaint is set, while layout and Paint apply the stored field
      // directly.
      get { return (m_flags & BarFlags.CompactPaint) == 0 ? 0 : m_externalGap; }
      set { m_externalGap = value; }
    }

    protected Size InternalGap
    {
      get { return m_internalGap; }
      set { m_internalGap = value; }
    }

    /// <summary>
    /// Changing it repaints without asking the frame for a relayout, unlike PlotAreaOnly.
    /// </summary>
    protected bool Compact
    {
      get { return (m_flags & BarFlags.Compact) != 0; }
      set
      {
        if (value)
          m_flags |= BarFlags.Compact;
        else
          m_flags &= ~(BarFlags.Compact);
        SetMiscFlags();
        Repaint();
      }
    }

    /// <summary>
    /// Created on first access with this bar as its ambient.
    /// </summary>
    protected TitleCollection Titles
    {
      get
      {
        if (m_titles == null)
        {
          m_titles = new TitleCollection();
          AmbientUtils.SetFrameAmbient(m_titles, this);
        }
        return (m_titles);
      }
    }

    protected internal IAmbientDisplay Ambient
    { get { return this.m_ambientFrame; } }

    protected bool PlotAreaOnly
    {
      get { return ((m_flags & BarFlags.PlotAreaOnly) != 0); }
      set
      {
        if (value)
          m_flags |= BarFlags.PlotAreaOnly;
        else
          m_flags &= ~BarFlags.PlotAreaOnly;
        SetMiscFlags();
        RecalcFrameLayout(true);
      }
    }

    /// <summary>
    /// Paints the bar into paintInfo. The passes selected by paintBar are the flat-border
    /// adornment, the host background, the border, titles, and the client through PaintClient.
    /// Afterwards paintInfo.r is shrunk by the bar's thickness so the caller can pass the rest on.
    /// Returns false while the ambient is serializing.
    /// </summary>
    protected bool Paint(PaintBar paintBar, ref PaintInfo paintInfo)
    {
      if (m_ambientFrame.IsSerializing)
        return false;
      Rectangle rSave = paintInfo.r;
      Region clip = null, clipSave = null;

      // Outer passes draw into the bar's frame rectangle and put the caller's rectangle back at
      // the end.
      bool paintOuter = (paintBar & PaintBar.PaintOuter) != 0;
      if (paintOuter)
        paintInfo.r = m_rCtrl;

      // The client is painted except in print mode without PaintClient. A pass without PaintClient
      // ends after the flat-border adornment.
      bool paintClient = (paintBar & PaintBar.PrintMode) == 0
        || (paintBar & PaintBar.PaintClient) != 0;
      bool paintBorder = (paintBar & PaintBar.PaintBorder) != 0;
      bool drawBorder = m_border == DockBorder.Dock;
      bool paintHostBack = paintBorder
        && (paintBar & PaintBar.PaintClient) == 0
        && (m_border != DockBorder.Flat || this.BackColor.A != 255);

      if (paintClient)
      {
        if (m_border == DockBorder.Flat && (paintBar & PaintBar.PaintAdornment) != 0)
        {
          Rectangle rAll = paintInfo.r;
          DrawText(paintBar, AdornmentItem.Border, ref rAll, ref paintInfo, paintBorder);
        }

        if ((paintBar & PaintBar.PaintClient) == 0)
          return true;
      }
      else if (paintHostBack)
        paintInfo.adornmentInfo.host.PaintBackground(ref paintInfo, ref paintInfo.r, m_border);

      // The fill below gets no adornment background; a non-dock border is filled with the plain
      // back color.
      paintInfo.adornmentBack = null;
      if (paintBorder && !drawBorder)
        PersistenceHelper.Fill(ref paintInfo, ref paintInfo.r, paintInfo.adornmentBack, this.BackColor);

      bool horizontal = IsHorizontal;
      bool vertical = IsVertical;
      IAdornment adornment = paintInfo.adornment;

      // The same pending steps as in layout, so painting is correct even if no layout has handled
      // them yet.
      if ((m_state & BarState.LayoutPending) != 0)
        DeflateBorders(adornment);

      if ((m_state & BarState.BorderPending) != 0)
        DeflateTitles(paintInfo.gx);

      Size size = new Size(0, 0), size2 = new Size(0, 0);
      Rectangle r = paintInfo.r;

      if ((paintBar & PaintBar.PaintClient) != 0 && m_border == DockBorder.Flat)
        m_margins.DeflateRectangle(ref r);

      // PlotAreaOnly narrows the content along the edge by the ambient's margins, so it lines up
      // with the plot area.
      if ((m_flags & BarFlags.PlotAreaOnly) != 0 && m_ambientFrame != null)
      {
        m_ambientFrame.GetMargins(ref size, ref size2);
        if (horizontal)
        {
          r.X += size.Width;
          r.Width -= size.Width + size2.Width;
        }
        else if (vertical)
        {
          r.Y += size.Height;
          r.Height -= size.Height + size2.Height;
        }
      }

      // The content is inset along the edge only: by the title margins, plus the border margins
      // when the border is drawn as a dock border.
      size.Width = m_marginAll.left;
      size.Height = m_marginAll.top;
      size2.Width = m_marginAll.right;
      size2.Height = m_marginAll.bottom;

      if (drawBorder)
      {
        size.Width += m_margins.left;
        size.Height += m_margins.top;
        size2.Width += m_margins.right;
        size2.Height += m_margins.bottom;
      }

      if (horizontal)
      {
        r.X += size.Width;
        r.Width -= size.Width + size2.Width;
      }
      else if (vertical)
      {
        r.Y += size.Height;
        r.Height -= size.Height + size2.Height;
      }

      // Compact bars shrink across the edge to what the subclass needs.
      if ((m_flags & BarFlags.Compact) != 0)
        PrepareClient(paintInfo.gx, m_dock, ref r);

      // The gap is taken from the thickness. With a dock border it all lies on one side; otherwise
      // it is split, so a gap of 6 gives 3 above and 3 below.
      if (m_externalGap != 0)
      {
        int gap = ((IAmbientDisplay)m_ambientFrame).LogicalToPhysical(m_externalGap);
        int offset = drawBorder ? gap : gap / 2;

        if (horizontal)
        {
          r.Height -= gap;
          if (!drawBorder || m_dock == DockArea.Top)
            r.Y += offset;
        }
        else if (vertical)
        {
          r.Width -= gap;
          if (!drawBorder || m_dock == DockArea.Left)
            r.X += offset;
        }
      }

      // inside rectangle needed for the focus rect and hit testing
      m_rPaint = r;

      if (horizontal)
      {
        r.X -= size.Width;
        r.Width += size.Width + size2.Width;
      }
      else if (vertical)
      {
        r.Y -= size.Height;
        r.Height += size.Height + size2.Height;
      }

      if (drawBorder)
        DrawText(paintBar, AdornmentItem.Client, ref r, ref paintInfo, paintBorder);

      OnBarEvent(DravoTec.WinForms.Internal.BarEvent.PrepareGraphics, paintInfo.gx);

      // The client pass is clipped to the bar's rectangle; the previous clip is restored
      // afterwards and both regions are disposed.
      if ((paintBar & PaintBar.PaintClient) != 0 && paintInfo.gx.Graphics != null)
      {
        clipSave = paintInfo.gx.Clip;
        clip = new Region(paintInfo.r);
        paintInfo.gx.Clip = clip;
      }

      // Titles are painted around the content, and the client gets the rectangle inside the title
      // margins.
      if (this.m_titles != null)
      {
        Rectangle rTitles = r;
        this.m_marginAll.DeflateRectangle(ref rTitles);

        Rectangle[] titleRects = PersistenceHelper.GetTitleRectangles(ref r, ref rTitles, 0);
        m_titles.Paint(new MarkerPainter(paintInfo.gx), titleRects);
        r = rTitles;
      }

      // paint drawing surface
      paintInfo.rClient = r;
      bool ret = PaintClient(paintBar, ref paintInfo);

      if (clip != null)
      {
        paintInfo.gx.Clip = clipSave;
        if (clipSave != null)
          clipSave.Dispose();
        clip.Dispose();
      }

      if (paintOuter)
        paintInfo.r = rSave;

      // Moves paintInfo.r past this bar; a top bar 30 high turns Y=0, H=300 into Y=30, H=270.
      if (IsHorizontal)
      {
        int height = m_rCtrl.Height;
        if (m_dock == DockArea.Top)
          paintInfo.r.Y += height;
        paintInfo.r.Height -= height;
      }
      else if (IsVertical)
      {
        int width = m_rCtrl.Width;
        if (m_dock == DockArea.Left)
          paintInfo.r.X += width;
        paintInfo.r.Width -= width;
      }

      return ret;
    }

    /// <summary>
    /// Shrinks r across the docked edge to the extent the subclass reports and aligns it near,
    /// centered or far. r is left unchanged when that extent doesn't fit.
    /// </summary>
    private void PrepareClient(IGraphicsEx graphics, DockArea dock, ref Rectangle r)
    {
      // when compact, the client only takes the size it needs
      ContentLayout layout;
      Size sizeSelf = GetCompactDisplaySizeAndLayout(graphics, r, out layout);

      bool vertical = PersistenceHelper.IsVertical(dock);
      int ext, far;
      if (vertical)
      {
        ext = Math.Max(sizeSelf.Width, m_verticalTextSize);
        if (ext > r.Width)
          return;
        far = r.Right;
        r.Width = ext;
      }
      else
      {
        ext = sizeSelf.Height;
        if (ext > r.Height)
          return;
        far = r.Bottom;
        r.Height = ext;
      }

      switch (layout)
      {
        // Centering rounds up. With r.Y=10, a bottom of 50 and an extent of 20, (50-10-20+1)/2 =
        // 10 gives Y=20.
        case ContentLayout.Center:
          if (vertical)
            r.X += (far - r.X - ext + 1) / 2;
          else
            r.Y += (far - r.Y - ext + 1) / 2;
          break;
        case ContentLayout.Far:
          if (vertical)
            r.X = far - ext;
          else
            r.Y = far - ext;
          break;
      }
    }

    protected int IgnoreLayout
    {
      get { return m_ignoreLayout; }
      set { m_ignoreLayout = value; }
    }

    protected Rectangle PaintRectangle
    {
      get { return m_rPaint; }
    }

    /// <summary>
    /// The Init event is sent with the counter raised, so anything the subclass changes there does
    /// not trigger a frame relayout.
    /// </summary>
    void IDockableBar.AddToFrame(IFrame frame)
    {
      ++m_ignoreLayout;
      m_frame = frame;
      OnBarEvent(DravoTec.WinForms.Internal.BarEvent.Init, null);
      --m_ignoreLayout;
    }

    int IDockableBar.ExternalGap
    {
      get { return ExternalGap; }
    }

    IFrame IDockableBar.Frame
    { get { return m_frame; } }

    internal bool IsVertical
    { get { return m_dock == DockArea.Left || m_dock == DockArea.Right; } }

    internal bool IsHorizontal
    { get { return m_dock == DockArea.Top || m_dock == DockArea.Bottom; } }

    /// <summary>
    /// Setting Visible again pushes the stored value into the control and raises VisibleChanged now
    /// that an ambient exists; then the ambient goes to the control.
    /// </summary>
    void IRequiresFrameAmbient.SetAmbient(IFrameAmbient ambient)
    {
      m_ambientFrame = ambient;
      this.Visible = m_visible;
      InitAmbient();
    }

    System.Drawing.Font IAmbientDisplay.AmbientFont
    {
      get { return m_ambientFrame == null ? null : m_ambientFrame.AmbientFont; }
    }

    void IAmbientDisplay.Repaint()
    {
      this.Repaint();
    }

    Color IAmbientDisplay.GetElementColor(ElementColor element)
    {
      return m_ambientFrame.GetElementColor(element);
    }

    int IAmbientDisplay.LogicalToPhysical(int l)
    {
      return m_ambientFrame.LogicalToPhysical(l);
    }

    void IAmbientDisplay.ShowContextMenu(System.Drawing.Point pt, IUIObject element, bool bElement)
    {
    }

    /// <summary>
    /// A margin change marks the titles for remeasuring (and the best size, when auto sizing), asks
    /// for a relayout and tells the subclass through ChangeClient. Every call repaints.
    /// </summary>
    void IFrameAmbient.UpdateMargin(RepaintFlags flags)
    {
      if ((flags & RepaintFlags.Margin) != 0)
      {
        m_state |= BarState.BorderPending;
        if (m_bAutoSize)
          m_state |= BarState.RepaintPending;
        RecalcFrameLayout(true);
        OnBarEvent(DravoTec.WinForms.Internal.BarEvent.ChangeClient, true);
      }
      Repaint();
    }

    /// <summary>
    /// The bar reports no outer margins to the elements that use it as their ambient.
    /// </summary>
    void IFrameAmbient.GetMargins(ref Size outer, ref Size outerBorders)
    {
      outer.Width = 0;
      outer.Height = 0;

      outerBorders.Width = 0;
      outerBorders.Height = 0;
    }

    bool IFrameAmbient.IsSerializing
    {
      get { return this.m_ambientFrame.IsSerializing; }
    }

    void IAmbientDisplay.RecalcLayout()
    {
      if (m_ambientFrame != null)
        m_ambientFrame.RecalcLayout();
    }


    #region Overridables

    /// <summary>
    /// By default this asks for no space at the near side, so PrepareClient gives a horizontal
    /// compact bar a zero-height client.
    /// </summary>
    protected virtual Size GetCompactDisplaySizeAndLayout(IGraphicsEx gx,
      Rectangle r, out ContentLayout layout)
    {
      layout = ContentLayout.Near;
      return Size.Empty;
    }

    protected abstract bool PaintClient(PaintBar paint, ref PaintInfo paintInfo);
    protected abstract int OnBarEvent(DravoTec.WinForms.Internal.BarEvent barEvent,object param);
    protected virtual bool DefaultVisible
    {
      get { return false; }
    }
    protected abstract DockBorder DefaultDockBorder
    {
      get;
    }
    protected abstract DockArea DefaultDock
    {
      get;
    }
    #endregion

    #region Persistance
    [NotifyParentProperty(true)]
    [EldevexDescription("DockableBar.BackColor")]
    public Color BackColor
    {
      // Resolved through the ambient each time, so a color that isn't set explicitly follows the
      // frame.
      get { return this.m_ambientBackColor.Get(this.m_ambientFrame); }
      set 
      { 
        this.m_ambientBackColor.Set(value);
        this.Repaint();
      }
    }

    [EldevexDescription("DockableBar.Border")]
    [NotifyParentProperty(true)]
    public DockBorder Border
    {
      get { return m_border; }
      set 
      { 
        // The border affects CompactPaint and the margins, so flags and layout are recalculated.
        m_border = value; 
        SetMiscFlags();
        RecalcFrameLayout(true);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int ZOrder
    {
      get { return m_zOrder; }
      set
      {
        m_zOrder = value;
        RecalcFrameLayout(true);
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShouldSerializeBackColor()
    {
      // Only a color set on the bar itself is persisted.
      return !this.m_ambientBackColor.IsFromAmbient;
    }

    public void ResetBackColor()
    {
      this.BackColor = Color.Empty;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShouldSerializeVisible()
    {
      return !(m_visible == DefaultVisible);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShouldSerializeBorder()
    {
      return !(Border == DefaultDockBorder);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShouldSerializeDock()
    {
      return !(Dock == DefaultDock);
    }
    #endregion

    #region Events

    [Browsable(false)]
    public event EventHandler VisibleChanged
    {
      // Synchronized accessors lock on this instance while the handler list is updated.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_visibleChanged += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_visibleChanged -= value; }
    }

    /// <summary>
    /// Called from the Visible setter for every assignment.
    /// </summary>
    protected virtual void OnVisibleChanged(EventArgs e)
    {
      if (m_visibleChanged != null)
        m_visibleChanged(this, e);
    }

    #endregion
  }
}
