/*
 * Provides tool tips and splitter dragging for docked bars. BarToolTipManager polls with a timer:
 * on each tick it asks the bar for the text under the cursor, shows or hides the tip and sets the
 * next delay. ToolTipTimer adapts a WinForms Timer to ITimerControl. BarSplitterDrag stands in as
 * the bar's mouse handler during a resize. It draws an XOR feedback strip in screen coordinates
 * and applies the size change on mouse up.
 */
using DravoTec.WinForms.Internal;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DravoTec.WinForms
{
	sealed class ToolTipTimer : System.Windows.Forms.Timer, ITimerControl
	{
		#region ITimerControl Members

		public ToolTipTimer(EventHandler eventHandler, int interval)
		{
			this.Interval = interval;
			this.Tick += eventHandler;
		}

		/// <summary>
		/// Every call stops the timer; -1 keeps the current interval and destroy disposes the
		/// timer. Because the tick handler calls this, each tick leaves the timer stopped until
		/// ClearAll starts it again.
		/// </summary>
		void ITimerControl.Configure(int interval, bool destroy)
		{
			Stop();
			if(interval != -1)
				Interval = interval;
			if(destroy)
				base.Dispose();
		}
		void ITimerControl.Start()
		{
			Start();
		}
		int ITimerControl.Interval
		{
			get { return base.Interval; }
			set { base.Interval = value; }
		}
		#endregion
	}
	
	sealed class BarToolTipManager : IDisposable
	{
		System.Windows.Forms.ToolTip tip;
		ITimerControl mouseTimer;
		string text;
		bool hasText;
		Control control;
		IInteractiveToolBar bar;

		#region Object
		/// <summary>
		/// A non-positive popDelay keeps the ToolTip's AutoPopDelay, and a negative initialDelay
		/// takes its InitialDelay as the timer's first interval.
		/// </summary>
		public  BarToolTipManager(Control control, IInteractiveToolBar bar, int initialDelay, int popDelay)
		{
			this.control = control;
			this.bar = bar;
			this.tip = new System.Windows.Forms.ToolTip();
			this.tip.Active = true;
			this.tip.ShowAlways = true;
			if(popDelay > 0)
				this.tip.AutoPopDelay = popDelay;
			if(initialDelay < 0)
				initialDelay = tip.InitialDelay;
			this.mouseTimer = new ToolTipTimer(new EventHandler(this.mouseTimer_Tick), initialDelay);
		}
		#endregion
		
		#region IDisposable Members

		public void Dispose()
		{
			tip.Dispose();
			if(mouseTimer != null)
			{
				mouseTimer.Dispose();
				mouseTimer = null;
			}
		}
		#endregion

		
		public void SetStaticText(string s)
		{
			hasText = true;
			text = s;
			tip.SetToolTip(control,s);
		}



		#region Hidden
		public void ShowText(string text)
		{
			this.hasText = true;
			this.text = text;
			Point pos = control.PointToClient(Control.MousePosition);
			// Placed 1 pixel right of and 21 pixels below the cursor, in control coordinates.
			pos.Offset(1,21);
			this.tip.Show(text,control,pos);
		}
		public void HideTip()
		{
			this.text = null;
			try
			{
				this.tip.Hide(control);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Finds the text under the cursor. With none, it hides the tip and sets InitialDelay as
		/// the next interval. With text, it sets that text only when it differs from the current
		/// one and uses ReshowDelay.
		/// </summary>
		void mouseTimer_Tick(object sender, System.EventArgs e)
		{
			Point pos = control.PointToClient(Control.MousePosition);
			string text = this.bar.HitTestText(pos);
			int delay;
			if(String.IsNullOrEmpty(text))
			{
				this.HideTip();
				delay = this.tip.InitialDelay;
			}
			else
			{
				if(this.text != text)
					this.SetStaticText(text);
				delay = this.tip.ReshowDelay;
			}
			if(this.mouseTimer != null)
				this.mouseTimer.Configure(delay, false);
		}

		/// <summary>
		/// Stops and disposes the timer, then nulls it so later ticks, ClearAll and Dispose skip
		/// it.
		/// </summary>
		public void StopTimer()
		{
			if(this.mouseTimer != null)
			{
				this.mouseTimer.Configure(-1, true);
				this.mouseTimer = null;
			}
		}
		#endregion

		/// <summary>
		/// The first call after text was set only clears hasText and returns true. Later calls
		/// start the polling timer when the bar has tool tips, or remove all tips when it has none.
		/// </summary>
		public bool ClearAll()
		{
			if(this.hasText)
			{
				hasText = false;
				return true;
			}
			if(this.bar.HasToolTips())
			{
				if(this.mouseTimer != null)
					this.mouseTimer.Start();
			}
			else
			{
				this.tip.RemoveAll();
			}
			return false;
		}
		public void Rebind(Control parent, object bar)
		{
			this.control = parent;
			this.bar = bar as IInteractiveToolBar;
		}
		/// <summary>
		/// Stops the timer and resets its interval to InitialDelay before hiding, so polling
		/// resumes only after the next ClearAll.
		/// </summary>
		public void RestartDelay()
		{
			if(this.mouseTimer != null)
			{
				this.mouseTimer.Configure(this.tip.InitialDelay, false);
			}
			HideTip();
		}				
	}

	sealed class BarSplitterDrag : Internal.IDockableBarMouse
	{
		const int MIN_SIZE = 10;
		DockableBar bar;
		Rectangle rect;
		/// <summary>
		/// Last position on the drag axis, used to move the feedback strip step by step.
		/// </summary>
		int mouse;
		/// <summary>
		/// Press position on the drag axis, kept for the total size change at release.
		/// </summary>
		int buddy;

		public BarSplitterDrag(DockableBar bar, int x, int y)
		{
			this.bar = bar;

			// The feedback is a 4-pixel strip on the bar's inner edge: for a left dock with screen
			// X 100 and width 120 it moves to X 216, while right and bottom docks keep the near
			// edge.
			this.rect = bar.Control.RectangleToScreen(bar.Control.ClientRectangle);
			if(bar.IsVertical)
			{
				if(bar.Dock == DockArea.Left)
					rect.X = rect.Right - 4;
				rect.Width = 4;
				this.mouse = x;
			}
			else
			{
				if(bar.Dock == DockArea.Top)
					rect.Y = rect.Bottom - 4;
				rect.Height = 4;
				this.mouse = y;
			}
			this.buddy = this.mouse;

			System.Windows.Forms.ControlPaint.FillReversibleRectangle(rect, Color.Gray);
			// Focus lets Escape reach the control's OnKeyDown, which cancels the drag.
			try{bar.Control.Focus();}catch(System.Security.SecurityException){}
        }

		bool Internal.IDockableBarMouse.OnMouseDown(MouseEventArgs e)
		{
			return false;
		}

		bool Internal.IDockableBarMouse.OnMouseMove(MouseEventArgs e)
		{
			Point move = new Point(0,0);
			int x = e.X;
			int y = e.Y;
			if(this.bar.IsVertical)
			{
				move.X = x - mouse;
				this.mouse = x;
				bar.Control.Cursor = Cursors.VSplit;
			}
			else
			{
				move.Y = y - mouse;
				this.mouse = y;
				bar.Control.Cursor = Cursors.HSplit;
			}
			// No movement along the drag axis needs no redraw.
			if(move.IsEmpty)
				return false;
			//the rectangle is an XOR mask done two times positions are identical.
			System.Windows.Forms.ControlPaint.FillReversibleRectangle(rect, Color.Gray);
			rect.Offset(move);
			System.Windows.Forms.ControlPaint.FillReversibleRectangle(rect, Color.Gray);
			return false;
		}

		bool Internal.IDockableBarMouse.OnMouseUp(MouseEventArgs e)
		{
			// The strip is erased first, so it is gone whether or not the size changes.
			System.Windows.Forms.ControlPaint.FillReversibleRectangle(rect, Color.Gray);
			int x = e.X;
			int y = e.Y;
			Rectangle client = bar.DisplayRectangleWithBorders;

			if (bar.IsVertical)
			{
				if (x == buddy)
					return false;
				int width = x - buddy;
				// A right dock grows leftward, so the delta is negated: buddy 2 and a release at
				// -30 give -32, turned into 32, which widens a 120-pixel bar to 152. MIN_SIZE
				// keeps the result at least 10.
				if (bar.Dock == DockArea.Right)
					width = -width;

				client.Width = Math.Max(width + client.Width, MIN_SIZE);
			}
			else
			{
				if (y == buddy)
					return false;
				int height = y - buddy;
				if (bar.Dock == DockArea.Bottom)
					height = -height;

				client.Height = Math.Max(height + client.Height, MIN_SIZE);
			}


			bar.DisplayRectangleWithBorders = client;
			bar.AutoSize = false;
			bar.RecalcFrameLayout(false);
			return false;
		}

		void Internal.IDockableBarMouse.OnMouseLeave()
		{
		}
		void Internal.IDockableBarMouse.OnMouseHover()
		{
		}

		void Internal.IDockableBarMouse.OnMouseEnter()
		{
		}

		void Internal.IDockableBarMouse.OnCancel()
		{
			// Drawing the strip once more erases it from its last position.
			System.Windows.Forms.ControlPaint.FillReversibleRectangle(rect, Color.Gray);
		}
	}
}
