/*
 * Returns the first and last valid indices in a list of DateTime values.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Trimming
{
	public interface IValidIndexProvider
	{
		int GetFirstValidIndex(IList<DateTime> rec);
		int GetLastValidIndex(IList<DateTime> rec);

	}
}
