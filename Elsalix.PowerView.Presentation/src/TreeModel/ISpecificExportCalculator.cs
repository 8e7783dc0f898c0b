/*
 * Internal contract returning a list of ValueMeasurement; the type is written namespace-qualified
 * because its namespace has the same name.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	internal interface ISpecificExportCalculator
	{
		List<ValueMeasurement.ValueMeasurement> CalculateSpecificData();
	}
}
