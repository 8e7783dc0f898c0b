/*
 * Caches wrappers for an axis's sections, skipping stripes, and sends additions and removals to
 * the axis's own Sections list.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public class AxisSectionCollection : Internal.AxisSectionBaseCollection<AxisSection>
	{
		public AxisSectionCollection(global::DravoTec.WinForms.AxisSectionCollection collection,
			global::DravoTec.WinForms.Axis axis)
		{
			m_axis = axis;
			foreach(global::DravoTec.WinForms.AxisSection section in collection)
			{
				if (AxisSection.IsSection(section))
				{
					m_collection.Add(new AxisSection(section));
				}
			}
		}

		#region CachedBaseDisplayCollection implementation
		protected override AxisSection AddWrappedItem()
		{
			// The new section goes into the axis's Sections as well as into the cache, so the base
			// class's Clear can later remove it from both.
			AxisSection axis = new AxisSection();
			m_axis.Sections.Add(axis.DravoTec7Object);
			m_collection.Add(axis);
			return axis;
		}

		protected override void RemoveFromAxis(global::DravoTec.WinForms.AxisSection section)
		{
			m_axis.Sections.Remove(section);
		}
		#endregion

		#region Private members
		private global::DravoTec.WinForms.Axis m_axis = null;
		#endregion
		
	}
}
