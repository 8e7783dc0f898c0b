/*
 * Hosts a dockable bar on screen: it paints the bar and turns mouse and keyboard input into calls
 * on the bar. Each mouse event is hit-tested against the bar and passed first to the ambient
 * IChartComponent handler. If that handler does not mark it handled, the event goes to the current
 * mouse handler in obMain. A press that neither handler takes can start a splitter drag on a
 * resizable bar. A drag swaps obMain for a BarSplitterDrag and sets CaptureActive, and ResetBar
 * reverses both after mouse up or Escape. Tool tips run through float_: they are cleared on move,
 * restarted on leave and their timer is stopped when the handle is destroyed.
 */
using DravoTec.WinForms.Internal;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTec.WinForms
{
	internal sealed class DockBarControl : Control
	{
		DockableBar bar;
		/// <summary>
		/// Current mouse handler: normally the bar itself, replaced by a BarSplitterDrag while a
		/// splitter drag is active and restored by ResetBar.
		/// </summary>
		Internal.IDockableBarMouse obMain;
		IChartComponent ambient;
		/// <summary>
		/// Element hit under the last press; it is reused as the target for the up, click and
		/// double-click hit tests and cleared after mouse up.
		/// </summary>
		Internal.IHitTestElement interactCapture;
		BarToolTipManager float_;

		public DockBarControl(DockableBar bar)
		{
			// Passing -1 for both delays keeps the ToolTip's default initial and pop delays.
			this.float_ = new BarToolTipManager(this, bar, -1, -1);
			this.SetStyle(ControlStyles.ResizeRedraw|ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.UserPaint,true);
			this.SetStyle(ControlStyles.Selectable,false);
			this.Visible = false;
			this.bar = bar;
			this.obMain = bar as Internal.IDockableBarMouse;
			this.SetInteractionHandler(bar.Ambient as IChartComponent);
		}
		
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				this.float_.Dispose();
			}
			base.Dispose(disposing);
		}
		internal DockableBar GetBar()
		{
			return this.bar;
		}

		internal void ResetMouse()
		{
			this.ResetMouseEventArgs();
		}
		
		internal void SetDoubleBuffered(bool value)
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, value);
		}

		internal void SetInteractionHandler(IChartComponent ambient)
		{
			this.ambient = ambient;
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Escape only matters during a drag: the handler erases its feedback through OnCancel,
			// then ResetBar hands input back to the bar.
			if((this.bar.State & Internal.BarState.CaptureActive) != 0)
			{
				if(e.KeyCode ==  Keys.Escape)
				{
					this.obMain.OnCancel();
					this.ResetBar();
				}
			}
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			HitTestEventArgs args = this.HitTest(e);
			interactCapture = args.Object as Internal.IHitTestElement;
			// The ambient handler sees the press first; if it marks the args handled, neither the
			// bar nor resizing gets the press.
			if(this.ambient != null)
			{
				this.ambient.CaptionDown(args);
				if(args.Handled)
				{
					return;
				}
			}
			if(this.obMain != null)
			{
				if(this.obMain.OnMouseDown(e))
				{
					return;
				}
			}
			// A press the bar does not consume can start a resize only on resizable bars, and
			// StartResize further requires the sizing spot.
			if((this.bar.Flags & Internal.BarFlags.Resizeable) == 0)
			{
				return;
			}
			this.StartResize(e);
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			HitTestEventArgs args = this.HitTest(e,null);
			if(this.ambient != null)
			{
				this.ambient.CaptionMove(args);
				if(args.Handled)
				{
					return;
				}
			}
			this.float_.ClearAll();
			// Hovering the sizing edge with no drag in progress only switches the cursor, and the
			// move is not passed on. During a drag CaptureActive skips this test, so moves reach
			// BarSplitterDrag.
			if((this.bar.Flags & Internal.BarFlags.Resizeable) != 0
				&& (this.bar.State & Internal.BarState.CaptureActive) == 0
				&& this.IsSizingSpot(e))
			{
				return;
			}
			if(this.obMain != null)
			{
				this.obMain.OnMouseMove(e);
			}
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool resizing = false;
			base.OnMouseUp(e);
			HitTestEventArgs args = this.HitTest(e,interactCapture);
			if(this.ambient != null)
			{
				this.ambient.CaptionUp(args);
				if(args.Handled)
				{
					return;
				}
			}
			if(this.obMain != null)
			{
				// ResetBar runs after every release so that a finished drag restores the bar as
				// handler. The context menu appears on a right release unless the handler reports
				// true.
				resizing = obMain.OnMouseUp(e);
				ResetBar();
			}
			if(!resizing && e.Button == MouseButtons.Right)
			{
				Point mouse = new Point(e.X,e.Y);
				mouse = PointToScreen(mouse);
				this.bar.Ambient.ShowContextMenu(mouse, args.Object as Internal.IUIObject,true);
			}
			interactCapture = null;
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if(this.ambient != null)
				this.ambient.CaptionClick(this.HitTest(e,interactCapture));
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if(this.ambient != null)
				this.ambient.CaptionDoubleClick(this.HitTest(e,interactCapture));
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			if(this.obMain != null)
			{
				this.obMain.OnMouseEnter();
			}
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			float_.RestartDelay();
			if(this.obMain != null)
			{
				this.obMain.OnMouseLeave();
			}
		}
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			if(this.obMain != null)
			{
				this.obMain.OnMouseHover();
			}
		}
		
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			this.bar.RecalcFrameLayout(true);
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			((Internal.IDockableBar)this.bar).BarEvent(Internal.BarEvent.ChangeClient,!this.bar.IgnoreResize);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			    Internal.IGraphicsEx graphicsEx = new Internal.GraphicsEx(e.Graphics);
			this.bar.PaintWithInfo(graphicsEx, Internal.PaintBar.BackgroundText);
		}

		/// <summary>
		/// Left empty because OnPaint has the bar paint its background together with its text.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		private void ResetBar()
		{
			if((this.bar.State & Internal.BarState.CaptureActive) != 0)
			{
				obMain = bar as Internal.IDockableBarMouse;
				bar.State &= ~Internal.BarState.CaptureActive;
			}
		}

		/// <summary>
		/// A zero-size client area is returned unchanged instead of being deflated by the bar's
		/// borders.
		/// </summary>
		private Rectangle Display()
		{
			Rectangle rect = this.ClientRectangle;
			if((rect.Width == 0) || (rect.Height == 0))
				return rect;
			this.bar.DeflateClientArea(ref rect,false);
			return rect;
		}

		/// <summary>
		/// The edge lies at the bar's client width for a left-docked vertical bar, at its client
		/// height for a top-docked one, and at 0 otherwise; a point within 4 pixels on the matching
		/// axis counts. Example: left dock, width 120, x 118 gives |118-120| = 2, so true.
		/// </summary>
		private bool IsSizingSpot(int x, int y)
		{
			int distance = 0;
			bool vert = this.bar.IsVertical;
			if(vert)
			{
				if(this.bar.Dock == DockArea.Left)
					distance = this.bar.ClientRectangle.Width;
			}
			else if(this.bar.Dock == DockArea.Top)
				distance = this.bar.ClientRectangle.Height;
			
			return Math.Abs((vert ? x : y) - distance) < 4;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if(bar != null)
				bar.RecalcFrameLayout(true);
		}

		/// <summary>
		/// The bar is told about the visibility change before the base class applies it.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			if(bar != null)
				((Internal.IDockableBar)bar).BarEvent(Internal.BarEvent.VisibleChanged, value);
			base.SetVisibleCore (value);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			float_.StopTimer();
		}

		public override Rectangle DisplayRectangle
		{
			get { return Display(); }
		}


		/// <summary>
		/// Only a press on the sizing edge swaps obMain for a drag handler and sets CaptureActive,
		/// which the key, move and up handlers then check.
		/// </summary>
		private void StartResize(MouseEventArgs e)
		{
			if(IsSizingSpot(e.X, e.Y))
			{
				obMain = new BarSplitterDrag(bar, e.X, e.Y);
				bar.State |= Internal.BarState.CaptureActive;
			}
		}
		
		private bool IsSizingSpot(MouseEventArgs e)
		{
			if(IsSizingSpot(e.X, e.Y))
			{
				Cursor = bar.IsVertical ? Cursors.VSplit : Cursors.HSplit;
				return true;
			}
			Cursor = Cursors.Arrow;
			return false;
		}

		private HitTestEventArgs HitTest(MouseEventArgs e)
		{
			Internal.IHitTestElement test = null;
			// The bar's own hit test is queried only for points inside the bar; otherwise the args
			// carry no element.
			if(this.bar.ContainsPoint(e.X,e.Y))
				test = ((Internal.IHitTest)this.bar).HitTest(e.X,e.Y);
			return this.HitTest(e, test);
		}
		private HitTestEventArgs HitTest(MouseEventArgs e, Internal.IHitTestElement test)
		{
			return new HitTestEventArgs(e,this,test);
		}
	}
}
