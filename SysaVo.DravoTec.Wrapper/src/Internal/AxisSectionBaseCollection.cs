namespace SysaVo.DravoTec.Wrapper.Internal
{
	public abstract class AxisSectionBaseCollection<TWrappedItem> : CachedBaseDisplayCollection<TWrappedItem> where TWrappedItem : IWrapperObject<global::DravoTec.WinForms.AxisSection>
	{
		/// <summary>
		/// Takes every cached section off the axis that holds it, then clears the cached wrappers.
		/// </summary>
		public override void Clear()
		{
			foreach (TWrappedItem item in m_collection)
				RemoveFromAxis(item.DravoTec7Object);
			m_collection.Clear();
		}

		protected abstract void RemoveFromAxis(global::DravoTec.WinForms.AxisSection section);

		/// <summary>
		/// Does nothing: neither the cache nor the axis sections change.
		/// </summary>
		public override void RemoveAt(int index)
		{
		}
	}
}
