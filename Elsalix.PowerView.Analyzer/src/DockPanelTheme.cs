/*
 * Draws DockPanelSuite's tabs, captions, auto-hide strips and drag feedback with system colours.
 * The constructor points every extender slot at a Factory, and each factory method returns one of
 * the nested controls here or a plain library base class. The tab strip, caption and auto-hide
 * strip share TextHeight. They compute their tab rectangles again on every hit test, bounds query
 * and paint, from the current tab texts, font and size, so nothing cached can go stale. Drag
 * feedback is a translucent outline form plus small highlight-coloured indicator boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The docking theme of the main window and of each document: plain system-coloured tabs,
    /// captions and auto-hide strips. DockPanelSuite needs a theme set before a panel shows
    /// content, and its own default has no painting.
    /// </summary>
    public class DockPanelTheme : ThemeBase
    {
        public DockPanelTheme()
        {
            // The skin is a default DockPanelSkin; the colours actually drawn come from
            // SystemColors in the nested controls.
            Skin = new DockPanelSkin();
            // Each slot gets its own Factory. Factory holds no state, so one shared instance would
            // behave the same.
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.DockIndicatorFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
        }

        /// <summary>
        /// The message box font's height plus 8 pixels of padding, shared by the tab strip, caption
        /// and auto-hide strip; a 15-pixel font gives 23. It is read on each call, so a changed
        /// system font takes effect at the next measure.
        /// </summary>
        private static int TextHeight => SystemFonts.MessageBoxFont.Height + 8;

        /// <summary>
        /// One class serves every factory interface. The two CreateSplitterControl overloads are
        /// told apart by their parameter, ISplitterHost or DockPane. The theme passed to the
        /// indicator factories is not used.
        /// </summary>
        private class Factory : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockWindowFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IDockOutlineFactory,
            DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new PaneStrip(pane);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new PaneCaption(pane);
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new DockPanel.AutoHideWindowControl(panel);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new SplitterBase();
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public DockOutlineBase CreateDockOutline() => new Outline();
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new PaneIndicator();
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new PanelIndicator(style);
        }

        /// <summary>
        /// Keeps DockWindow's behaviour and only passes the panel and dock state through.
        /// </summary>
        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>
        /// Tabs laid out left to right, each as wide as its text, shrunk evenly when they do not fit.
        /// </summary>
        private class PaneStrip : DockPaneStripBase
        {
            public PaneStrip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => TextHeight;

            /// <summary>
            /// There is nothing to scroll. Layout shrinks tabs until their total fits, and the
            /// truncated widths never add up to more than Width, so every tab is always within the
            /// strip.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }

            protected override void OnRefreshChanges() { Invalidate(); }

            /// <summary>
            /// Each tab is its text width plus 16 pixels. When the total exceeds Width, every tab
            /// is scaled by Width / total: tabs of 100, 150 and 250 in a 400-pixel strip give scale
            /// 0.8, so widths 80, 120 and 200 at x 0, 80 and 200. Truncation can leave a few unused
            /// pixels at the right. With no tabs the list is empty.
            /// </summary>
            private List<Rectangle> Layout()
            {
                var widths = new List<int>();
                int total = 0;
                foreach (Tab tab in Tabs)
                {
                    int w = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Font).Width + 16;
                    widths.Add(w);
                    total += w;
                }
                double scale = total > Width && total > 0 ? (double)Width / total : 1;
                var rects = new List<Rectangle>();
                int x = 0;
                foreach (int w in widths)
                {
                    int sw = (int)(w * scale);
                    rects.Add(new Rectangle(x, 0, sw, Height));
                    x += sw;
                }
                return rects;
            }

            /// <summary>
            /// Returns the index into Tabs, which matches the Layout order, or -1 for a point past
            /// the last tab.
            /// </summary>
            protected override int HitTest(Point point)
            {
                var rects = Layout();
                for (int i = 0; i < rects.Count; i++)
                    if (rects[i].Contains(point)) return i;
                return -1;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int index = Tabs.IndexOf(tab);
                var rects = Layout();
                return index >= 0 && index < rects.Count ? rects[index] : Rectangle.Empty;
            }

            /// <summary>
            /// Returns a new path in screen coordinates: the tab's rectangle plus the pane area
            /// below the strip, so the drag outline shows a tab with its page. An index outside the
            /// tabs uses the whole strip instead.
            /// </summary>
            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                var rects = Layout();
                var tab = index >= 0 && index < rects.Count ? RectangleToScreen(rects[index]) : RectangleToScreen(ClientRectangle);
                var pane = DockPane.RectangleToScreen(DockPane.ClientRectangle);
                path.AddRectangle(tab);
                path.AddRectangle(Rectangle.FromLTRB(pane.Left, tab.Bottom, pane.Right, pane.Bottom));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                var rects = Layout();
                for (int i = 0; i < rects.Count; i++)
                {
                    var content = Tabs[i].Content;
                    bool active = content == DockPane.ActiveContent;
                    using (var back = new SolidBrush(active ? SystemColors.Window : SystemColors.ControlLight))
                        e.Graphics.FillRectangle(back, rects[i]);
                    // Width and height are reduced by one because DrawRectangle draws its right
                    // and bottom edges one pixel beyond the given size, which would fall into the
                    // next tab.
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rects[i].X, rects[i].Y, rects[i].Width - 1, rects[i].Height - 1);
                    // Shrunk tabs cut their text with an ellipsis rather than letting it overflow.
                    TextRenderer.DrawText(e.Graphics, content.DockHandler.TabText, Font, rects[i], SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                // A middle click closes the tab under the mouse.
                int index = HitTest(e.Location);
                // Only contents whose CloseButton is true can be closed this way. HitTest's -1 is
                // filtered out before Tabs is indexed.
                if (e.Button == MouseButtons.Middle && index >= 0 && Tabs[index].Content.DockHandler.CloseButton)
                    Tabs[index].Content.DockHandler.Close();
            }
        }

        /// <summary>
        /// The caption of a tool window: its text, and a close button at the right.
        /// </summary>
        private class PaneCaption : DockPaneCaptionBase
        {
            public PaneCaption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => TextHeight;

            /// <summary>
            /// A square as tall as the caption at its right edge. The caption text starts 4 pixels
            /// from the left and stops 4 pixels short of this square.
            /// </summary>
            private Rectangle CloseBounds => new Rectangle(Width - Height, 0, Height, Height);

            protected override void OnPaint(PaintEventArgs e)
            {
                using (var back = new SolidBrush(DockPane.IsActivated ? SystemColors.ActiveCaption : SystemColors.InactiveCaption))
                    e.Graphics.FillRectangle(back, ClientRectangle);
                var text = DockPane.CaptionText;
                TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(4, 0, Width - Height - 4, Height),
                    DockPane.IsActivated ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(e.Graphics, "×", Font, CloseBounds, SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                // Closing happens when the left button is released inside the square, and does
                // nothing when the pane has no active content.
                if (e.Button == MouseButtons.Left && CloseBounds.Contains(e.Location) && DockPane.ActiveContent != null)
                    DockPane.CloseActiveContent();
            }
        }

        /// <summary>
        /// The strips along the panel's edges that hold auto-hidden windows, one tab per window.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => TextHeight;

            /// <summary>
            /// Lazily yields every auto-hide tab with its rectangle, side by side, in the order
            /// left, right, top, bottom. The offset restarts for each side and runs across all
            /// panes on it. Left and right strips stack tabs downwards, each spanning the strip's
            /// width: two tabs of 60 and 90 pixels on a left strip at y 0 cover y 0 to 60 and 60 to
            /// 150. Each caller enumerates it afresh.
            /// </summary>
            private IEnumerable<KeyValuePair<Tab, Rectangle>> Layout()
            {
                foreach (DockState state in new[] { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide })
                {
                    Rectangle strip = GetTabStripRectangle(state);
                    bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                    int offset = 0;
                    foreach (Pane pane in GetPanes(state))
                    {
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int length = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Font).Width + 16;
                            var rect = vertical
                                ? new Rectangle(strip.X, strip.Y + offset, strip.Width, length)
                                : new Rectangle(strip.X + offset, strip.Y, length, strip.Height);
                            offset += length;
                            yield return new KeyValuePair<Tab, Rectangle>(tab, rect);
                        }
                    }
                }
            }

            protected override void OnRefreshChanges()
            {
                SendToBack();
                Invalidate();
            }

            /// <summary>
            /// Returns the content of the tab under the point, or null when the point lies on no
            /// tab.
            /// </summary>
            protected override IDockContent HitTest(Point point)
            {
                foreach (var pair in Layout())
                    if (pair.Value.Contains(point)) return pair.Key.Content;
                return null;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (var pair in Layout())
                    if (pair.Key == tab) return pair.Value;
                return Rectangle.Empty;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (var pair in Layout())
                {
                    var r = pair.Value;
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    // The orientation is taken from the rectangle's shape, not from the dock
                    // state: a rectangle taller than it is wide gets vertical text.
                    bool vertical = r.Height > r.Width;
                    using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        // Graphics.DrawString is used here because StringFormat carries the
                        // vertical direction flag.
                        if (vertical) format.FormatFlags = StringFormatFlags.DirectionVertical;
                        e.Graphics.DrawString(pair.Key.Content.DockHandler.TabText, Font, SystemBrushes.ControlText, r, format);
                    }
                }
            }
        }

        /// <summary>
        /// The outline shown while a window is dragged: a translucent form over the target area.
        /// </summary>
        private class Outline : DockOutlineBase
        {
            /// <summary>
            /// One form per outline, created with it and reused: OnShow moves and shows it, and
            /// OnClose only hides it.
            /// </summary>
            private readonly Form _form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                BackColor = SystemColors.Highlight,
                Opacity = 0.4
            };

            /// <summary>
            /// A pane target shows the pane's displaying area, a panel target its document window
            /// bounds, and anything else the floating window bounds. Later calls while the form is
            /// visible only move it.
            /// </summary>
            protected override void OnShow()
            {
                Rectangle rect = FloatWindowBounds;
                if (DockTo is DockPane pane)
                    rect = pane.RectangleToScreen(pane.DisplayingRectangle);
                else if (DockTo is DockPanel panel)
                    rect = panel.RectangleToScreen(panel.DocumentWindowBounds);
                _form.Bounds = rect;
                if (!_form.Visible) _form.Show();
            }

            protected override void OnClose()
            {
                _form.Hide();
            }
        }

        /// <summary>
        /// The drop target shown over a pane while dragging: docking into the pane as a tab.
        /// </summary>
        private class PaneIndicator : PictureBox, DockPanel.IPaneIndicator
        {
            public PaneIndicator()
            {
                Size = new Size(32, 32);
                BackColor = SystemColors.Highlight;
            }

            /// <summary>
            /// Status is only stored; nothing here reads it.
            /// </summary>
            public DockStyle Status { get; set; }

            /// <summary>
            /// The point is in screen coordinates. Anywhere inside the box means docking as a tab
            /// (Fill), and outside means None.
            /// </summary>
            public DockStyle HitTest(Point pt) => ClientRectangle.Contains(PointToClient(pt)) ? DockStyle.Fill : DockStyle.None;

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    // Each read returns a new path covering the whole box.
                    var path = new GraphicsPath();
                    path.AddRectangle(new Rectangle(Point.Empty, Size));
                    return path;
                }
            }
        }

        /// <summary>
        /// The drop target shown at one edge of the panel while dragging.
        /// </summary>
        private class PanelIndicator : PictureBox, DockPanel.IPanelIndicator
        {
            private readonly DockStyle _style;

            public PanelIndicator(DockStyle style)
            {
                _style = style;
                Size = new Size(24, 24);
                BackColor = SystemColors.Highlight;
            }

            public DockStyle Status { get; set; }

            public DockStyle DockStyle => _style;

            /// <summary>
            /// A hidden indicator never matches. A visible one returns the edge it was created for
            /// when the screen point lies inside it.
            /// </summary>
            public DockStyle HitTest(Point pt) => Visible && ClientRectangle.Contains(PointToClient(pt)) ? _style : DockStyle.None;
        }
    }
}
