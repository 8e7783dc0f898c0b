/*
 * Draws an overview of all events on one row across the full time range, with the current
 * selection shaded. SetEvents stores a start-sorted copy of the events, gives the renderer the
 * whole start–stop window as a single phase, and reapplies the selection. ScrollTo only records
 * the selection and repaints; the renderer reads it through IEventChart and draws it as an
 * overlay. Nothing is painted until SetEvents has given the renderer a span.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.LorneDex.Controls;

namespace Elsalix.PowerView.Controls
{
	public class MasterEventChart : Control, IEventChart
	{
		private readonly AxisRenderer _masterChart;

		private IEventInfo _previousHoveredEvent;

		[DebuggerStepThrough]
		protected virtual void OnEventHovered(IEventInfo e)
		{
			EventHovered?.Invoke(this, new ChartEventInfoEventArgs(e));
		}

		[System.ComponentModel.Description("Raised when mouse has moved over an event in this chart.")]
		public event EventHandler<ChartEventInfoEventArgs> EventHovered;

		public DateTime SelectionStart { get; private set; }
		public DateTime SelectionEnd { get; private set; }

		private readonly object _listLock = new object();
		private readonly List<IEventInfo> _eventInfoList = new List<IEventInfo>();
		private readonly Comparer<DateTime> _dateTimeComparer = Comparer<DateTime>.Default;
		private readonly IGraphLocalization _localization = new DummyLocalization();

		public MasterEventChart()
		{
			SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer,
				true);

			_masterChart = new AxisRenderer(this, _localization, Font, new SimpleEventRenderer(), AxisRenderer.RenderOptions.RenderAllPhasesAsOne);
		}

		private int CompareByStartTime(IEventInfo first, IEventInfo second)
		{
			return _dateTimeComparer.Compare(first.Start, second.Start);
		}

		// Drawing and Layout ////////////////////////////////////////////////////
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle bounds = GetControlBounds(ClientRectangle);
			DrawChartBackground(e.Graphics, bounds);
			// Span stays TimeSpan.MinValue until SetEvents reaches the renderer.
			if (_masterChart.Span == TimeSpan.MinValue)
			{
				// nothing to draw
				return;
			}
			Rectangle scrollbarBounds = GetScrollbarBounds(bounds);
			Rectangle axesBounds = GetAxesBounds(bounds, scrollbarBounds);
			if (axesBounds.Width <= 0 || axesBounds.Height <= 0)
			{
				return;
			}
			// The renderer paints into the 16-pixel strip; axesBounds only decides whether the
			// control is large enough to paint.
			_masterChart.Draw(e.Graphics, scrollbarBounds, _eventInfoList);
		}

		private void RaiseHoverEvent()
		{
			IEventInfo eventInfo = null;
			
			if (eventInfo != _previousHoveredEvent)
			{
				OnEventHovered(eventInfo);
				HighlightEvent(eventInfo);
				_previousHoveredEvent = eventInfo;
			}
		}

		// Interaction ///////////////////////////////////////////////////////////
		protected override void OnMouseMove(MouseEventArgs e)
		{
			RaiseHoverEvent();
			base.OnMouseMove(e);
		}

		public void HighlightEvent(IEventInfo e)
		{
			Invalidate();
		}

		// Layout ////////////////////////////////////////////////////////////////
		private static void DrawChartBackground(Graphics g, Rectangle bounds)
		{
			g.FillRectangle(SystemBrushes.Control, bounds);
			g.DrawRectangle(SystemPens.ControlDark, bounds);
		}

		private static int LeftRightMargins
		{
			get
			{
				return 30;
			}
		}

		private static Rectangle GetControlBounds(Rectangle rectangle)
		{
			rectangle.Inflate(-1, -1);
			return rectangle;
		}

		private static Rectangle GetScrollbarBounds(Rectangle controlBounds)
		{
			controlBounds.Inflate(-LeftRightMargins, 0);
			controlBounds.Height = 16;
			controlBounds.Y += 5;
			return controlBounds;
		}

		private Rectangle GetAxesBounds(Rectangle controlBounds, Rectangle scrollbarBounds)
		{
			// Places the area below the strip plus the label height.
			int labelsY = scrollbarBounds.Bottom + GetLabelsHeight(_masterChart.ShowDate);
			controlBounds.Inflate(-LeftRightMargins, 0);
			controlBounds.Y = labelsY;
			return controlBounds;
		}

		/// <summary>
		/// Example: font size 9 gives 15, or 23 when a date line is shown.
		/// </summary>
		private int GetLabelsHeight(bool showDate)
		{
			var returnValue = 6;
			if (Font.Size + 6 > returnValue)
				returnValue = (int)(Font.Size + 6);
			if (showDate)
				returnValue += 8;
			return returnValue;
		}

		public void SetEvents(IEnumerable<IEventInfo> eventInfoList, DateTime start, DateTime stop, PhaseType phaseType, int numberOfPhases)
		{
			lock (_listLock)
			{
				_eventInfoList.Clear();
				_eventInfoList.AddRange(eventInfoList);
				_eventInfoList.Sort(CompareByStartTime);
				// One phase and no padding, so the bar spans exactly the given range.
				_masterChart.SetEvents(start, stop, phaseType, 1);
				ScrollTo(SelectionStart, SelectionEnd);
			}
			Invalidate();
		}

		/// <summary>
		/// The renderer's Draw reads SelectionStart and SelectionEnd to draw the shaded selection,
		/// so repainting is all that is needed.
		/// </summary>
		public void ScrollTo(DateTime from, DateTime to)
		{
			SelectionStart = from;
			SelectionEnd = to;
			Invalidate();
		}

		public void ZoomIn(DateTime time)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ZoomOut(DateTime time)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
