/*
 * Exposes the time at which an inrush was triggered, read-only.
 */
using System;

namespace Elsalix.PowerView.PQ // PQ.QUANTITIES.INTERVALS
{
	public interface IPQInrushInfo
	{
		DateTime InrushTriggerTime { get; }
	}
}
