/*
 * Wraps axis-label event data with the chart. Axis builds a new Axis wrapper on each read, and
 * Label reads and writes the library args' Text, so a handler that sets Label changes the text
 * held in the library's event args.
 */
using System;

namespace SysaVo.DravoTec.Wrapper
{
	public sealed class AxisLabelEventArgs : System.EventArgs, Internal.IWrapperObject<global::DravoTec.WinForms.AxisLabelEventArgs>
	{
		public AxisLabelEventArgs(global::DravoTec.WinForms.AxisLabelEventArgs args,
			global::DravoTec.WinForms.Chart chart)
		{
			m_args = args;
			m_chart = chart;
		}

		#region IWrapper implementation
		public global::DravoTec.WinForms.AxisLabelEventArgs DravoTec7Object
		{
			get { return m_args; }
		}
		#endregion

		#region AxisLabelEventArgs properties
		public Axis Axis
		{
			get { return new Axis(m_args.Axis, m_chart); }
		}

		public String Label
		{
			get { return m_args.Text; }
			set { m_args.Text = value; }
		}
		#endregion

		#region Private members
		private global::DravoTec.WinForms.AxisLabelEventArgs m_args;
		private global::DravoTec.WinForms.Chart m_chart;
		#endregion
	}
}
