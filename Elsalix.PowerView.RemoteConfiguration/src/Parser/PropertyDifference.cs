/*
 * Records one field that differs between two inputs: the mapped property name (empty for spare
 * fields) and the raw previous and new substrings, not converted values.
 */
using System.Diagnostics;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	public class PropertyDifference
	{
		readonly string _propertyName;
		readonly string _previousString;
		readonly string _newString;
		public string PropertyName { [DebuggerStepThrough] get { return _propertyName; } }
		public string PreviousString { [DebuggerStepThrough] get { return _previousString; } }
		public string NewString { [DebuggerStepThrough] get { return _newString; } }

		public PropertyDifference(string propertyName, string prevString, string newString)
		{
			_propertyName = propertyName;
			_previousString = prevString;
			_newString = newString;
		}
	}
}
