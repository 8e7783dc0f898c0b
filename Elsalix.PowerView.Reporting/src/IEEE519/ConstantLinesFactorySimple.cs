/*
 * Turns a single value into one constant chart line, drawn in the base class's inner-limit color.
 */
using Elsalix.PowerView.Reporting.Common.Chart;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	class ConstantLinesFactorySimple : ConstantLinesFactoryBase 
	{
		public IEnumerable<IConstantLine> FromSingleValue(double value)
		{
			yield return new ValueLine(value, Colors[Limit.Inner]);
		}
	}
}
