/*
 * Looks up a DataNode record from a start DateTime.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface IDependentRecordProvider
	{
		DataNode GetRecord(DateTime start);
	}
}
