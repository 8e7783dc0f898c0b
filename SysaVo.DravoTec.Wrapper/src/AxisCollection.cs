/*
 * Builds the cached list of axis wrappers for a chart and keeps the chart's AxesX and AxesY lists
 * in step with it when axes are added, removed or cleared.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public class AxisCollection : Internal.CachedBaseDisplayCollection<Axis>
	{
		public AxisCollection(global::DravoTec.WinForms.Chart chart)
		{
			m_chart = chart;
			m_collection.Add(new Axis(
				m_chart.AxisY, m_chart));
			m_collection.Add(new Axis(
				m_chart.AxisY2, m_chart));
			m_collection.Add(new Axis(
				m_chart.AxisX, m_chart));

			// The order is primary Y, secondary Y and primary X, then AxesY from its third entry
			// and AxesX from its second. Example: four AxesY and two AxesX entries give 3 + 2 + 1
			// = 6 wrappers.
			int counter = 0;
			foreach (global::DravoTec.WinForms.AxisY axis in m_chart.AxesY)
			{
				if (counter >= 2)
				{
					m_collection.Add(new Axis(axis, m_chart));
				}
				++counter;
			}
			counter = 0;
			foreach (global::DravoTec.WinForms.AxisX axis in m_chart.AxesX)
			{
				if (counter >= 1)
				{
					m_collection.Add(new Axis(axis, m_chart));
				}
				++counter;
			}
		}

		#region BaseCollection<Axis> implementation
		protected override Axis AddWrappedItem()
		{
			// Axis(chart) builds a new AxisY, so the new axis lands in AxesY; the paired casts use
			// the wrapper's explicit conversion to reach the library object.
			Axis axis = new Axis(m_chart);

			if (axis.DravoTec7Object is global::DravoTec.WinForms.AxisX)
			{
				m_chart.AxesX.Add((global::DravoTec.WinForms.AxisX) (global::DravoTec.WinForms.AxisSectionBase) axis);
			}
			else
			{
				m_chart.AxesY.Add((global::DravoTec.WinForms.AxisY) (global::DravoTec.WinForms.AxisSectionBase) axis);
			}
			m_collection.Add(axis);
			
			return axis;
		}

		#endregion

		#region CachedBaseDisplayCollection implementation
		public override void Clear()
		{
            m_chart.AxesX.Clear();
            m_chart.AxesY.Clear();
            m_collection.Clear();
		}

        public override void RemoveAt(int index)
        {
            Axis axis = this[index];

            // The library list is chosen by the axis's runtime type before the wrapper leaves the
            // cache.
            if (axis.DravoTec7Object is global::DravoTec.WinForms.AxisX)
            {
                m_chart.AxesX.Remove((global::DravoTec.WinForms.AxisX) axis.DravoTec7Object);
            }
            else
            {
                m_chart.AxesY.Remove((global::DravoTec.WinForms.AxisY)axis.DravoTec7Object);
            }
            m_collection.RemoveAt(index);
        }
        #endregion

		#region Private members
		private global::DravoTec.WinForms.Chart m_chart;
		#endregion
	}
}
