/*
 * Wraps axis event data together with the chart, which the Axis property needs, because each read
 * builds a new Axis wrapper and that constructor rejects a null chart.
 */
using System;

namespace SysaVo.DravoTec.Wrapper
{
	public sealed class AxisEventArgs : System.EventArgs, Internal.IWrapperObject<global::DravoTec.WinForms.AxisEventArgs>
	{
		public AxisEventArgs(global::DravoTec.WinForms.AxisEventArgs args,
			global::DravoTec.WinForms.Chart chart)
		{
			m_args = args;
			m_chart = chart;
		}

		public global::DravoTec.WinForms.AxisEventArgs DravoTec7Object
		{
			get { return m_args; }
		}

		public Axis Axis
		{
			get { return new Axis(m_args.Axis, m_chart); }
		}

		private global::DravoTec.WinForms.AxisEventArgs m_args;
		private global::DravoTec.WinForms.Chart m_chart;
	}
}
