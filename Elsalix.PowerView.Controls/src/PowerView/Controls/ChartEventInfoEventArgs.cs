/*
 * Carries the event a chart reports as hovered; DetailEventChart also raises it with null when the
 * pointer leaves all events.
 */
using System;
using System.Diagnostics;

namespace Elsalix.PowerView.Controls
{
	public class ChartEventInfoEventArgs : EventArgs
	{
		private readonly IEventInfo _eventInfo;

		[DebuggerStepThrough]
		public ChartEventInfoEventArgs(IEventInfo eventInfo)
		{
			_eventInfo = eventInfo;
		}

		[System.ComponentModel.Description("Indicates the event.")]
		public IEventInfo EventInfo
		{
			[DebuggerStepThrough]
			get
			{
				return _eventInfo;
			}
		}
	}
}
