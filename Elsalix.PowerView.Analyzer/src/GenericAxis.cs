/*
 * Axis that copies the given list into an array at construction, so later changes to the list do
 * not reach DataToDisplay.
 */
using System.Collections;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer {
public class GenericAxis<T> : IDataToDisplay {
	private readonly T[] _data;

	public GenericAxis(List<T> list) {
		_data = list.ToArray();
	}

	public IList DataToDisplay => _data;
}
}
