/*
 * Integer axis whose values are copied into an array once at construction, either from a given
 * sequence or from an IntRange built from 0 and numberOfPoints - 1.
 */
using System.Collections;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer {
internal class HarmonicAxis : IDataToDisplay {
	private readonly int[] _axis;

	public HarmonicAxis(int numberOfPoints)
		: this(new IntRange(0, numberOfPoints - 1)) {
	}

	public HarmonicAxis(IEnumerable<int> points) {
		_axis = new List<int>(points).ToArray();
	}

	public IList DataToDisplay => _axis;
}
}
