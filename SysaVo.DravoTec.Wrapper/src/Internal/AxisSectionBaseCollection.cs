namespace SysaVo.DravoTec.Wrapper.Internal
{
	public abstract class AxisSectionBaseCollection<TWrappedItem> : CachedBaseDisplayCollection<TWrappedItem> where TWrappedItem : IWrapperObject<global::DravoTec.WinForms.AxisSection>
	{
		/// <summary>
		/// Clears only the cached wrappers; the axis keeps its sections.
		/// </summary>
		public override void Clear()
		{
			m_collection.Clear();
		}

		/// <summary>
		/// Does nothing: neither the cache nor the axis sections change.
		/// </summary>
		public override void RemoveAt(int index)
		{
		}
	}
}
