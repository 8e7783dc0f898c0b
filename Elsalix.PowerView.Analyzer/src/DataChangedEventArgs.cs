/*
 * Extends property-change event arguments with a read-only impact value, which is set once in the
 * constructor alongside the changed property name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Elsalix.PowerView.Analyzer
{
	public class DataChangedEventArgs : PropertyChangedEventArgs
	{
		private readonly ChangedDataImpact _impact;

		[DebuggerStepThrough]
		public DataChangedEventArgs(ChangedDataImpact impact, String propertyName)
			: base(propertyName)
		{
			_impact = impact;
		}

		public ChangedDataImpact Impact
		{
			[DebuggerStepThrough]
			get { return _impact; }
		}
	}
}
