/*
 * String axis that turns each point into its decimal text and then appends one localized label. It
 * therefore always has one more entry than the points given.
 */
using System.Collections;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer {
internal class HarmonicThdAxis : IDataToDisplay {
	private readonly string[] _axis;

	public HarmonicThdAxis(int numberOfPoints)
		: this(new IntRange(0, numberOfPoints - 1)) {
	}

	public HarmonicThdAxis(IEnumerable<int> points) {
		var list = new List<string>();
		foreach(var p in points) {
			list.Add(p.ToString());
		}
		// The localized THD label always comes last, after every numbered point.
		list.Add(Presentation.Localization.GetString("QCategoryTHD"));

		_axis = list.ToArray();
	}

	public IList DataToDisplay => _axis;
}
}
