/*
 * Time axis that shows fractional interval values when the measurement asks for fractions, and
 * otherwise the safe array of its DateTime measurement.
 */
using Elsalix.PowerView.Presentation.TreeModel;
using System;
using System.Collections;

namespace Elsalix.PowerView.Analyzer {
public sealed class TimeAxis : AxisData, IDataToDisplay {
	public TimeMeasurement Time { get; }

	public TimeAxis(TimeMeasurement time) {
		Time = time;
	}

	public IList DataToDisplay {
		get {
			if (Time.ShouldDisplayFractions) {
				return Time.AsIntervalsInFractions;
			}
			return ((Measurement<DateTime>)Time).AsSafeArray;
		}
	}
}
}
