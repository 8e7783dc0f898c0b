// The scale of an axis as its painter and the data compaction ask for it: range, steps, ticks and labels.
using System;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Computes an axis' range, steps and tick positions and writes its labels; AxisScaler does it
	/// for numeric (and logarithmic) axes, DateTimeScale for date axes.
	/// </summary>
	internal interface AxisScaleCalculator
	{
		bool UseDataRange();
		void Adjust(ref double min, ref double max);
		void RoundStep(double range, ref double step, ref double minorStep);
		double GetStep(double value, double offset, double step, ref bool changed);
		double AdjustStep(double value, double offset, double step, ref bool changed);
		double GetNextStep(double value, double limit, out bool fromData, out bool showLabel, ref double position);
		string FormatLabel(double value, ValueFormat format);
	}
}
