using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	/// <summary>
	/// Summary description for BaseGallery.
	/// </summary>
	[Wrapper("Gallery Wrapper")]
	public abstract class BaseGallery<TItem>:WrapperObject<TItem>, IBlindGalleryAttribute where TItem:new()
	{
		public BaseGallery(TItem galleryObj):base(galleryObj)
		{
		}
		
		#region IGalleryAttribute
		/// <summary>
		/// Exposes the raw DravoTec gallery object, not this wrapper.
		/// </summary>
		public object GalleryAttribute
		{
			get
			{
				return m_object;
			}
		}
		#endregion		
	}
}
