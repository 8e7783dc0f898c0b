/*
 * Presents the custom grid lines of all the chart's axes as one cached list of ConstantLine
 * wrappers, built in the constructor in axis order and then in each axis's list order. Add, Clear
 * and RemoveAt change both the axis lists and the cache so they stay in step. Lines added to axes
 * directly after construction do not appear in the cache.
 */
using SysaVo.DravoTec.Wrapper;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for ConstantLineCollection.
	/// </summary>
	public class ConstantLineCollection: CachedBaseDisplayCollection<ConstantLine>
	{
		private global::DravoTec.WinForms.Chart m_chart;
		/// <summary></summary>
		public ConstantLineCollection(global::DravoTec.WinForms.Chart chart)
		{
			m_chart = chart;
			foreach(Axis a in new AxisCollection(m_chart))
			{
				foreach(global::DravoTec.WinForms.CustomGridLine line in a.DravoTec7Object.CustomGridLines)
				{
					m_collection.Add(new ConstantLine(line, m_chart));
				}
			}
		}

		/// <summary>
		/// Returns the first axis whose list holds this exact line, or null.
		/// </summary>
		private Axis RelatedAxis(ConstantLine line)
		{
			foreach(Axis a in new AxisCollection(m_chart))
			{
				foreach(global::DravoTec.WinForms.CustomGridLine aline in a.DravoTec7Object.CustomGridLines)
				{
					if(line.DravoTec7Object == aline)
					{
						return a;
					}
				}
			}
			return null;
		}
		protected override ConstantLine AddWrappedItem()
		{
			ConstantLine line = new ConstantLine(m_chart);
			// A line created just above is in no axis yet, so this lookup finds nothing and the
			// line goes to the chart's Y axis.
			Axis axis = RelatedAxis(line);
			if(axis == null)
			{
                axis = new Axis(m_chart.AxisY, m_chart);
			}
			axis.DravoTec7Object.CustomGridLines.Add(line.DravoTec7Object);
			// Appended at the end of the cache, so after adds the cache order can differ from the
			// axis-by-axis order the constructor builds.
			m_collection.Add(line);
			return line;
		}
		/// <summary></summary>
		public override void Clear()
		{
			// Every axis's list is emptied, including lines that never passed through this
			// collection.
			foreach(Axis a in new AxisCollection(m_chart))
			{
				a.DravoTec7Object.CustomGridLines.Clear();
			}
			m_collection.Clear();
		}
		/// <summary></summary>
		public override void RemoveAt(int index)
		{
			ConstantLine line = this[index];
			// If no axis holds the line, RelatedAxis returns null and this throws
			// NullReferenceException before the cache is changed.
			RelatedAxis(line).DravoTec7Object.CustomGridLines.Remove(line.DravoTec7Object);
			m_collection.RemoveAt(index);
		}
	}
}
