/*
 * Event data for a data change notification that carries no values.
 */
using System;

namespace DravoTec.WinForms.Internal
{
	public class DataChangedEventArgs : EventArgs
	{
		public DataChangedEventArgs()
		{}
	}
}
