/*
 * Axis of doubles built from float samples, with each sample passed through the options'
 * GetSafeDisplayValue. Min and Max scan the whole array on every read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer {
internal class FloatAxis : IDataToDisplay {
	private readonly double[] _data;
	public System.Collections.IList DataToDisplay => _data;
	public double Min => _data.Min();
	public double Max => _data.Max();

	public FloatAxis(IList<float> data, Elsalix.PowerView.Presentation.TreeModel.ProcessingOptions options) {
		// A null input leaves _data null, so DataToDisplay returns null and Min or Max throw.
		if(data == null) { return; }
		_data = new double[data.Count];
		for(int i = 0; i < _data.Length; ++i) {
			_data[i] = options.GetSafeDisplayValue(data[i]);
		}
	}
}
}
