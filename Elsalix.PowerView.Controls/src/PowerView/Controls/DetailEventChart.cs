/*
 * A WinForms control that shows a detailed view of events over the current selection window.
 * SetEvents stores a start-sorted copy of the events and reapplies the current selection. ScrollTo
 * passes that selection to an AxisRenderer laid out per phase and signal level, with padding.
 * OnPaint reserves a top strip and a label area, then hands the remaining rectangle to the
 * renderer. Mouse moves hit-test the renderer, and when the hovered event changes, EventHovered is
 * raised and the event is highlighted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.LorneDex.Controls;

namespace Elsalix.PowerView.Controls
{
	public class DetailEventChart : Control, IEventChart
	{
		private int _numberOfPhases;
		private readonly AxisRenderer _detailChart;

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

		public DetailEventChart()
		{
			SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer,
				true);

			_detailChart = new AxisRenderer(this, _localization, Font, new SimpleEventRenderer(), AxisRenderer.RenderOptions.RenderByPhaseNoAndEventType | AxisRenderer.RenderOptions.AddPadding);
		}

		private int CompareByStartTime(IEventInfo first, IEventInfo second)
		{
			return _dateTimeComparer.Compare(first.Start, second.Start);
		}

		// Drawing and Layout ////////////////////////////////////////////////////
		protected override void OnPaint(PaintEventArgs e)
		{
			// The layout is derived from the client area on every paint, so resizing needs no
			// extra state.
			Rectangle bounds = GetControlBounds(ClientRectangle);
			DrawChartBackground(e.Graphics, bounds);
			Rectangle scrollbarBounds = GetScrollbarBounds(bounds);
			Rectangle axesBounds = GetAxesBounds(bounds, scrollbarBounds);
			// Painting stops when margins and labels leave no room for the axes.
			if (axesBounds.Width <= 0 || axesBounds.Height <= 0)
			{
				return;
			}
			_detailChart.Draw(e.Graphics, axesBounds, _eventInfoList);
		}

		/// <summary>
		/// _detailChart.Bounds and GetEventAt reflect the last paint. The event is raised only on
		/// change, including the change to null when the pointer leaves every event.
		/// </summary>
		private void RaiseHoverEvent(Point cursor)
		{
			IEventInfo eventInfo = null;
			if (_detailChart.Bounds.Contains(cursor))
			{
				eventInfo = _detailChart.GetEventAt(cursor);
			}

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
			RaiseHoverEvent(e.Location);
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Invalidate makes the next paint switch the renderer to its highlight mode.
		/// </summary>
		public void HighlightEvent(IEventInfo e)
		{
			_detailChart.Highlight(e);
			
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
				return 40;
			}
		}

		private static Rectangle GetControlBounds(Rectangle rectangle)
		{
			rectangle.Inflate(-1, -1);
			return rectangle;
		}

		/// <summary>
		/// A 16-pixel strip 5 pixels below the top, inset 40 pixels on each side.
		/// </summary>
		private static Rectangle GetScrollbarBounds(Rectangle controlBounds)
		{
			controlBounds.Inflate(-LeftRightMargins, 0);
			controlBounds.Height = 16;
			controlBounds.Y += 5;
			return controlBounds;
		}

		/// <summary>
		/// Moves the top below the strip while keeping the bottom edge, then takes the label height
		/// off the bottom.
		/// </summary>
		private Rectangle GetAxesBounds(Rectangle controlBounds, Rectangle scrollbarBounds)
		{
			int labelsY = scrollbarBounds.Bottom;
			controlBounds.Inflate(-LeftRightMargins, 0);
			controlBounds.Height -= labelsY;
			controlBounds.Y = labelsY;
			controlBounds.Height -= GetLabelsHeight(_detailChart.ShowDate);
			return controlBounds;
		}

		/// <summary>
		/// Example: font size 9 gives 15, doubled to 30 when a date line is shown, plus 12 gives
		/// 42.
		/// </summary>
		private int GetLabelsHeight(bool showDate)
		{
			int returnValue = 14;
			if (Font.Size + 6 > returnValue)
				returnValue = (int)(Font.Size + 6);
			if (showDate)
				returnValue *= 2;
			return returnValue + 12;
		}

		public void SetEvents(IEnumerable<IEventInfo> eventInfoList, DateTime start, DateTime stop, PhaseType phaseType, int numberOfPhases)
		{
			lock (_listLock)
			{
				_eventInfoList.Clear();
				_eventInfoList.AddRange(eventInfoList);
				// Sorting by start is needed by the renderer's gap and group scans.
				_eventInfoList.Sort(CompareByStartTime);
				_numberOfPhases = numberOfPhases;
				_phaseType = phaseType;
				// The renderer's window is the current selection, so ScrollTo is reapplied with
				// the new phase settings.
				ScrollTo(SelectionStart, SelectionEnd);
			}
			Invalidate();
		}

		private PhaseType _phaseType;

		public void ScrollTo(DateTime from, DateTime to)
		{
			SelectionStart = from;
			SelectionEnd = to;
			_detailChart.SetEvents(from, to, _phaseType, _numberOfPhases);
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

		public void HighlightEvent(DateTime kStartTime, DateTime kEndTime)
		{
			// First throws InvalidOperationException when no stored event has exactly these times.
			IEventInfo hovered = _eventInfoList.First(x => x.Start == kStartTime && x.Stop == kEndTime);
			OnEventHovered(hovered);
			HighlightEvent(hovered);
		}

		/// <summary>
		/// Always returns the localized caption, whatever Text was set to.
		/// </summary>
		public override string Text
		{
			get
			{
				return Elsalix.PowerView.Presentation.Localization.GetString("PropertyCategoryEventDetails");
			}
		}
	}
}
