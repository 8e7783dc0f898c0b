/*
 * Paints a time-axis event chart into a given rectangle, placing each event as a bar by time on x
 * and by phase, and optionally signal level, on y. SetEvents must run first: it fixes the visible
 * time window, phase count and phase numbering. Draw then recomputes pixel metrics from the bounds
 * and paints, in order, the background, group shading, grid with time labels, gap fillers and
 * events, and rebuilds the EventMap. GetEventAt hit-tests against the map and metrics left by the
 * last Draw. Highlight only stores an event that changes how the next Draw renders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.LorneDex.Controls;

namespace Elsalix.PowerView.Controls
{
	internal class AxisRenderer
	{
		/// <summary>
		/// Flags fixed at construction: the first three choose the vertical layout (one stripe per
		/// phase with signal levels, per phase only, or one shared row), and AddPadding widens the
		/// window in SetEvents.
		/// </summary>
		[Flags]
		public enum RenderOptions
		{
			None = 0x0,
			RenderByPhaseNoAndEventType = 0x1,
			RenderByPhaseNoOnly = 0x2,
			RenderAllPhasesAsOne = 0x4,
			AddPadding = 0x100
		}

		/// <summary>
		/// Maps a zero-based stripe index and a signal level to the top y pixel of an event bar;
		/// the constructor binds one of three methods.
		/// </summary>
		private delegate int EventOffsetCalculator(int phaseNo, int signalLevel);

		private readonly IEventChart _parent;
		private readonly IGraphLocalization _localization;
		private readonly Font _font;
		private readonly ISingleEventRenderer _eventRenderer;
		private readonly ISingleEventRenderer _highlightRenderer;
		private readonly RenderOptions _renderOptions;

		/// <summary>
		/// Pixel metrics rebuilt on every Draw and read by TimeToPixel, the offset methods and
		/// GetEventAt.
		/// </summary>
		private readonly Precalculated _precalc = new Precalculated();

		private int _numberOfPhases;
		/// <summary>
		/// Subtracted from an event's PhaseNo to get its zero-based stripe; SetEvents sets it to 0
		/// for two phases and 1 otherwise.
		/// </summary>
		private int _phaseIdxOffset;
		private readonly EventOffsetCalculator _getEventOffset;
		/// <summary>
		/// MinValue stays until SetEvents runs; MasterEventChart tests Span against
		/// TimeSpan.MinValue to skip painting.
		/// </summary>
		private DateTime _startTime = DateTime.MinValue;
		private DateTime _stopTime = DateTime.MinValue;
		private TimeSpan _span = TimeSpan.MinValue;
		private EventMap _eventMap;
		private PhaseType _phaseType;

		public EventMap EventMap
		{
			get
			{
				return _eventMap;
			}
		}

		public TimeSpan Span
		{
			get
			{
				return _span;
			}
		}

		/// <summary>
		/// True when the window crosses midnight; grid labels then get a date line and the hosts
		/// reserve more label height.
		/// </summary>
		public bool ShowDate
		{
			get
			{
				return _startTime.Date != _stopTime.Date;
			}
		}

		public bool ShowMillisec
		{
			get
			{
				return _span.TotalSeconds < 60;
			}
		}

		public Rectangle Bounds
		{
			get
			{
				return _precalc.AxesBounds;
			}
		}

		/// <summary>
		/// Example: bounds 600x200 with top 0, 3 phases, a 60 s span: Height 190, StripeHeight
		/// 63.33, EventHeight 63/5 = 12 by integer division, FirstPhaseOffset 30, SecondsPerPixel
		/// 0.1.
		/// </summary>
		private void PrecalculateValues(Rectangle bounds)
		{
			_precalc.AxesBounds = bounds;

			// Five levels per stripe give room for stacked signal levels; the single-row mode
			// below uses one.
			_precalc.NumberOfEventLevels = 4 + 1;
			// Overrides the phase count from SetEvents, so every phase shares one stripe.
			if ((_renderOptions & RenderOptions.RenderAllPhasesAsOne) > 0)
			{
				_numberOfPhases = 1;
				_precalc.NumberOfEventLevels = 1;
			}
			_precalc.TotalSpanSeconds = _span.TotalSeconds;
			// With a zero span these divisions give infinity and zero; Draw returns after the axes
			// in that case, before any conversion uses them.
			_precalc.ScaleFactor = bounds.Width / _precalc.TotalSpanSeconds;
			_precalc.Height = bounds.Height * 0.95;
			_precalc.Width = bounds.Width;

			if (_precalc.NumberOfEventLevels > 1)
			{
				_precalc.StripeHeight = _precalc.Height / _numberOfPhases;
				_precalc.EventHeight = (int)_precalc.StripeHeight / _precalc.NumberOfEventLevels;
				_precalc.FirstPhaseOffset = (int)(bounds.Top + (_precalc.EventHeight * 2.5));
			}
			else
			{
				// A single level lets the bar fill nearly the whole height, inset by a few pixels.
				_precalc.StripeHeight = _precalc.Height - 2;
				_precalc.EventHeight = (int)_precalc.StripeHeight - 4;
				_precalc.FirstPhaseOffset = bounds.Top + 4;
			}

			_precalc.SecondsPerPixel = _precalc.TotalSpanSeconds / _precalc.Width;
		}

		/// <summary>
		/// RenderByPhaseNoOnly is checked first, so it wins if combined with RenderAllPhasesAsOne;
		/// with neither flag set, offsets include the signal level.
		/// </summary>
		public AxisRenderer(IEventChart parent, IGraphLocalization localization, Font font, ISingleEventRenderer eventRenderer, RenderOptions renderOptions)
		{
			_parent = parent;
			_localization = localization;
			_font = font;
			_eventRenderer = eventRenderer;
			// Used for every event while one is highlighted, so the highlighted one stands out
			// when it is redrawn with the normal renderer.
			_highlightRenderer = new SimpleEventRenderer(true);
			_renderOptions = renderOptions;

			_getEventOffset = GetEventOffsetWithSignalLevel;
			if ((renderOptions & RenderOptions.RenderByPhaseNoOnly) == RenderOptions.RenderByPhaseNoOnly)
			{
				_getEventOffset = GetEventOffset;
			}
			else if ((renderOptions & RenderOptions.RenderAllPhasesAsOne) == RenderOptions.RenderAllPhasesAsOne)
			{
				_getEventOffset = GetEventOffsetDummy;
			}
		}

		// Drawing ///////////////////////////////////////////////////////////////
		public void Draw(Graphics g, Rectangle bounds, List<IEventInfo> eventInfoList)
		{
			bool renderAllPhasesAsOne = (_renderOptions & RenderOptions.RenderAllPhasesAsOne) == RenderOptions.RenderAllPhasesAsOne;

			// Must precede every drawing call, since TimeToPixel and the offsets read the metrics
			// it sets.
			PrecalculateValues(bounds);

			DrawChartAxes(g);

			// when span is zero do not render events - no events exist
			if (_span.TotalSeconds == 0)
			{
				return;
			}

			List<IEventInfo> visibleEvents = eventInfoList;
			// In single-row mode the full list is kept; DrawEvents still clips each bar to the
			// window.
			if (!renderAllPhasesAsOne)
			{
				visibleEvents = eventInfoList
					.Where(info => info.Stop >= _startTime && info.Start <= _stopTime)
					.ToList();
			}

			// Returning here leaves _eventMap from the previous paint in place for GetEventAt.
			if (visibleEvents.Count == 0)
			{
				return;
			}

			ISingleEventRenderer renderer = _eventRenderer;
			if (_highlightedEvent != null)
			{
				renderer = _highlightRenderer;
			}

			if (!renderAllPhasesAsOne)
			{
				DrawEventGroups(g, visibleEvents);
			}
			// Grid is drawn over the group shading, then gap fillers and events go on top.
			DrawGrid(g);
			DrawNominalValues(g, visibleEvents, renderer);
			// Events are drawn from the map's chart form; GetEventAt maps a hit back to the input
			// event with MapToActual.
			_eventMap = EventMap.CreateFrom(visibleEvents);
			DrawEvents(g, _eventMap.GetChartEvents(), renderer);

			if (_highlightedEvent != null)
			{
				DrawEvents(g, _eventMap.MapToChart(_highlightedEvent), _eventRenderer);
			}

			if (renderAllPhasesAsOne)
			{
				// Drawn last so the selection overlay covers the events.
				DrawSelection(g, _parent.SelectionStart, _parent.SelectionEnd);
			}
		}

		private void DrawSelection(Graphics g, DateTime from, DateTime to)
		{
			var fromX = TimeToPixel(from);
			var toX = TimeToPixel(to);
			// A selection narrower than 2 pixels is widened to 2 so it stays visible.
			if (toX - fromX < 2)
			{
				toX = fromX + 2;
			}
			var bounds = new Rectangle(fromX, _precalc.AxesBounds.Top - 2, toX - fromX, _precalc.AxesBounds.Height + 4);

			using (Brush b = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight)))
			{
				g.FillRectangle(b, bounds);
			}
			g.DrawRectangle(SystemPens.Highlight, bounds);
		}

		private void DrawChartAxes(Graphics g)
		{
			g.FillRectangle(Brushes.White, _precalc.AxesBounds);
			g.DrawRectangle(SystemPens.ControlDark, _precalc.AxesBounds);
		}

		private void DrawEventGroups(Graphics g, List<IEventInfo> eventInfoList)
		{
			using (Brush b = new SolidBrush(Color.FromArgb(32, Color.Red)))
			{
				// Each range is filled from one pixel below the top border down the full axes
				// height.
				foreach (IntRange firstIntersectedEvents in GetEventGroups(_eventGroupStartTime, _eventGroupStopTime, eventInfoList))
				{
					g.FillRectangle(b, firstIntersectedEvents.From, _precalc.AxesBounds.Top + 1, firstIntersectedEvents.Length, _precalc.AxesBounds.Height - 1);
				}
			}
		}

		private DateTime _eventGroupStartTime = DateTime.MinValue;
		private DateTime _eventGroupStopTime = DateTime.MinValue;

		/// <summary>
		/// Needs the list sorted by start, as both hosts sort it. Merges overlapping events from
		/// the first one touching the window, clamped to the window, and stops at the first gap, so
		/// at most one range is yielded. Example: window 10–20 s, events 8–12, 11–15, 17–19 give
		/// 10–15; 17 starts after 15, so iteration ends.
		/// </summary>
		private IEnumerable<IntRange> GetEventGroups(DateTime startTime, DateTime stopTime, List<IEventInfo> eventInfoList)
		{
			List<IEventInfo> intersectedEvents = eventInfoList
				.Where(info => info.Stop >= startTime && info.Start <= stopTime)
				.ToList();

			if (intersectedEvents.Count == 0)
			{
				yield break;
			}

			DateTime groupFrom = intersectedEvents[0].Start;
			if (groupFrom < startTime)
			{
				groupFrom = startTime;
			}
			DateTime groupTo = intersectedEvents[0].Stop;
			if (groupTo > stopTime)
			{
				groupTo = stopTime;
			}
			for (int index = 1; index < intersectedEvents.Count; index++)
			{
				IEventInfo eventInfo = intersectedEvents[index];
				if (eventInfo.Start > groupTo)
				{
					yield return new IntRange(TimeToPixel(groupFrom), TimeToPixel(groupTo));
					yield break;
				}
				else if (eventInfo.Stop > groupTo)
				{
					groupTo = eventInfo.Stop;
				}
				if (groupFrom < startTime)
				{
					groupFrom = startTime;
				}
				if (groupTo > stopTime)
				{
					groupTo = stopTime;
				}
			}
			yield return new IntRange(TimeToPixel(groupFrom), TimeToPixel(groupTo));
		}

		/// <summary>
		/// Fills the gaps between events of each phase with EventInfo.Empty bars at signal level 0;
		/// adding _phaseIdxOffset turns the stripe index back into a PhaseNo.
		/// </summary>
		private void DrawNominalValues(Graphics g, IEnumerable<IEventInfo> eventInfoList, ISingleEventRenderer renderer)
		{
			for (int phase = 0; phase < _numberOfPhases; ++phase)
			{
				var y = _getEventOffset(phase, 0);
				foreach (IntRange emptyRange in GetEmptyRangesByPhase(phase + _phaseIdxOffset, eventInfoList))
				{
					renderer.Render(g, _precalc.AxesBounds, EventInfo.Empty, emptyRange.From, y, emptyRange.Length, _precalc.EventHeight);
				}
			}
		}

		/// <summary>
		/// Events whose Stop is DateTime.MinValue or the Unix minimum are taken as still open: they
		/// are kept even though they seem to end before the window and, like MaxValue, are drawn to
		/// the window's end.
		/// </summary>
		private void DrawEvents(Graphics g, IEnumerable<IEventInfo> eventInfoList, ISingleEventRenderer eventRenderer)
		{
			foreach (IEventInfo info in eventInfoList)
			{
				DateTime startX = info.Start;
				DateTime endX = info.Stop;

				if (startX > _stopTime || (endX < _startTime && endX != DateTime.MinValue && endX != UnixTime.MinUnixDateTime))
					continue;

				if (endX > _stopTime || endX == DateTime.MinValue || endX == DateTime.MaxValue || endX == UnixTime.MinUnixDateTime)
					endX = _stopTime;

				// Clamping the start keeps bars from reaching left of the axes.
				if (startX < _startTime)
					startX = _startTime;

                int total_start_x = TimeToPixel(startX);
				// A start pixel of exactly 0 is moved to 1.
				if (total_start_x == 0)
					total_start_x = 1;

				var totalEndX = TimeToPixel(endX);
				// Every drawn bar is at least one pixel wide.
				if (totalEndX - total_start_x < 1)
				{
					totalEndX = total_start_x + 1;
				}

				var y = _getEventOffset(info.PhaseNo - _phaseIdxOffset, info.SignalLevel);

				eventRenderer.Render(g, _precalc.AxesBounds, info, total_start_x, y, totalEndX - total_start_x, _precalc.EventHeight);
			}
		}

		/// <summary>
		/// Example: Left 40, SecondsPerPixel 0.1, a time 3 s after the window start gives 40 + 30 =
		/// 70; times before the start land left of the bounds, and the cast truncates toward zero.
		/// </summary>
		private int TimeToPixel(DateTime dateTime)
		{
			return _precalc.AxesBounds.Left + (int)((dateTime - _startTime).TotalSeconds / _precalc.SecondsPerPixel);
		}

		// INTERACTION ///////////////////////////////////////////////////////////
		public IEventInfo GetEventAt(Point point)
		{
			if (EventMap == null)
			{
				return null;
			}

			foreach (IEventInfo eventInfo in EventMap.GetChartEvents())
			{
				int phaseOffset = GetEventOffset(eventInfo.PhaseNo - _phaseIdxOffset, eventInfo.SignalLevel) - _precalc.EventHeight;

				if (phaseOffset < point.Y && point.Y < phaseOffset + _precalc.StripeHeight &&
					TimeToPixel(eventInfo.Start) <= point.X && TimeToPixel(eventInfo.Stop) >= point.X)
				{
					return EventMap.MapToActual(eventInfo);
				}
			}

			return null;
		}

		/// <summary>
		/// Walks the phase's events in start order with a cursor starting at the window start. Each
		/// event starting after the cursor yields the gap up to its start, clamped to the window
		/// stop; the cursor then moves to that event's Stop. A tail gap runs to the window stop.
		/// Example: window 0–10 s, events 2–4 and 6–12 give 0–2 and 4–6, and no tail because the
		/// cursor ends at 12.
		/// </summary>
		private IEnumerable<IntRange> GetEmptyRangesByPhase(int phaseNo, IEnumerable<IEventInfo> eventInfoList)
		{
			DateTime startTime = _startTime;

			foreach (IEventInfo info in eventInfoList)
			{
				// Events that end before the cursor are skipped, so the cursor never moves
				// backwards.
				if (info.PhaseNo == phaseNo && info.Stop >= startTime)
				{
					if (info.Start > startTime)
					{
						DateTime groupEndTime = info.Start;
						if (groupEndTime > _stopTime)
						{
							groupEndTime = _stopTime;
						}
						int from = TimeToPixel(startTime);
						// Ends one pixel early to leave a pixel before the next event; each range
						// is at least one pixel wide.
						int to = TimeToPixel(groupEndTime) - 1;
						if (to - from < 1)
						{
							to = from + 1;
						}
						yield return new IntRange(from, to);
					}
					startTime = info.Stop;
				}
			}
			if (startTime < _stopTime)
			{
				int from = TimeToPixel(startTime);
				int to = TimeToPixel(_stopTime) - 1;
				if (to - from < 1)
				{
					to = from + 1;
				}
				yield return new IntRange(from, to);
			}
		}

		/// <summary>
		/// y of a phase's grid line: its stripe top plus half an event height.
		/// </summary>
		private int GetPhaseOffset(int phaseNo)
		{
			return _precalc.FirstPhaseOffset + (int)(_precalc.StripeHeight * phaseNo) + (_precalc.EventHeight / 2);
		}

		/// <summary>
		/// Each signal level raises the bar by one EventHeight. Example: FirstPhaseOffset 30,
		/// stripe 63.33, EventHeight 12, stripe 1, level 2: 30 + (int)(63.33 − 24) = 69.
		/// </summary>
		private int GetEventOffsetWithSignalLevel(int phaseNo, int signalLevel)
		{
			return _precalc.FirstPhaseOffset + (int)(_precalc.StripeHeight * phaseNo - signalLevel * _precalc.EventHeight);
		}

		private int GetEventOffset(int phaseNo, int signalLevel)
		{
			return _precalc.FirstPhaseOffset + (int)(_precalc.StripeHeight * phaseNo);
		}

		/// <summary>
		/// Puts every event on the single shared row.
		/// </summary>
		private int GetEventOffsetDummy(int phaseNo, int signalLevel)
		{
			return _precalc.FirstPhaseOffset;
		}

		// Grid Drawing
		private void DrawGrid(Graphics g)
		{
			// Phase lines and right-aligned labels, placed 50 pixels left of the axes, are drawn
			// only in per-phase modes.
			if ((_renderOptions & RenderOptions.RenderAllPhasesAsOne) == 0)
			{
				for (var phase = 0; phase < _numberOfPhases; ++phase)
				{
					var phaseOffset = GetPhaseOffset(phase);
					g.DrawLine(SystemPens.ControlDark, _precalc.AxesBounds.Left - 4, phaseOffset, _precalc.AxesBounds.Right - 1, phaseOffset);

					Rectangle phaseLabelLocation = new Rectangle(_precalc.AxesBounds.Left - 50, phaseOffset - 15, 42, 30);
					TextRenderer.DrawText(g, _localization.GetPhase(_phaseType, phase + _phaseIdxOffset), _font, phaseLabelLocation, SystemColors.ControlText, TextFormatFlags.NoPrefix | TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
				}
			}

			// Pomoćne promenljive
			string timeFormat = ShowMillisec ? _localization.GetTimeMsFormat() : _localization.GetTimeFormat();
			if (ShowDate)
			{
				timeFormat = _localization.GetDateFormat() + Environment.NewLine + timeFormat;
			}

			// Minimum column spacing: the width of a sample label in the chosen format plus a
			// 6-pixel gap.
			double perPixel = (TextRenderer.MeasureText(System.DateTime.Now.ToString(timeFormat), _font).Width + 6);

			// rounding down on the nearest 5
			int gridCount = (int)(_precalc.Width / perPixel);

			// Example: width 600 and spacing 46 give 13 columns, cut to 10, so spacing becomes 60.
			// With zero columns the spacing stays the label width and perSecond stays 0, giving
			// one line at the left edge labelled with the start time.
			if (gridCount > 5)
			{
				gridCount = (gridCount / 5) * 5;
				perPixel = _precalc.Width / gridCount;
			}
			else if (gridCount <= 5 && gridCount > 0)
			{
				perPixel = _precalc.Width / gridCount;
			}

			var perSecond = 0.0;

			if (gridCount > 0)
			{
				perSecond = _span.TotalSeconds / gridCount;
			}

			var offsetSpan = (int)perPixel;

			// The bound is inclusive, so gridCount + 1 lines are drawn, covering both edges.
			for (int index = 0; index <= gridCount; index++)
			{
				var realOffsets = ((int)(index * perPixel));
				int x = _precalc.AxesBounds.Left + realOffsets;

				// Snaps a line that truncation leaves one pixel off the right border onto it.
				if ((x - _precalc.AxesBounds.Right == 1) || (x - _precalc.AxesBounds.Right == -1))
				{
					x = _precalc.AxesBounds.Right;
				}

				g.DrawLine(SystemPens.ControlDark, x, _precalc.AxesBounds.Top, x, _precalc.AxesBounds.Bottom + 4);

				var text = _startTime.AddSeconds(index * perSecond);

				// Label box centred on its line and twice the spacing wide.
				Rectangle bounds = new Rectangle(x - offsetSpan, _precalc.AxesBounds.Bottom + 6, (2 * offsetSpan), _precalc.AxesBounds.Bottom + 48);
				TextRenderer.DrawText(g, text.ToString(timeFormat), _font, bounds, 
					SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
			}
		}

		/// <summary>
		/// Must precede Draw. With AddPadding, a 100 s window gains 4 s on each side, giving 108 s;
		/// the 1 ms minimum margin gives a zero-length window 2 ms of span, so Draw still paints
		/// events. The bound checks keep the padded times inside the DateTime range.
		/// </summary>
		public void SetEvents(DateTime start, DateTime stop, PhaseType phaseType, int numberOfPhases)
		{
			_startTime = start;
			_stopTime = stop;
			_span = _stopTime - _startTime;
			_phaseType = phaseType;
			_eventGroupStartTime = start;
			_eventGroupStopTime = stop;

			if ((int)(_renderOptions & AxisRenderer.RenderOptions.AddPadding) > 0)
			{
				double margin = _span.TotalSeconds / 25.0;
				if (margin < 0.001)
				{
					margin = 0.001;
				}
				if (_startTime > DateTime.MinValue.AddSeconds(margin))
				{
					_startTime = _startTime.AddSeconds(-margin);
				}
				if (_stopTime < DateTime.MaxValue.AddSeconds(-margin))
				{
					_stopTime = _stopTime.AddSeconds(margin);
				}
				_span = _stopTime - _startTime;
			}

			_numberOfPhases = numberOfPhases;
			// Event PhaseNo values are taken as starting at 0 for two phases and at 1 otherwise.
			_phaseIdxOffset = _numberOfPhases == 2 ? 0 : 1;
		}

		private IEventInfo _highlightedEvent;

		/// <summary>
		/// Only stores the event, with null clearing it; it takes effect on the next Draw, so
		/// callers repaint.
		/// </summary>
		public void Highlight(IEventInfo e)
		{
			_highlightedEvent = e;
		}
	}
}
