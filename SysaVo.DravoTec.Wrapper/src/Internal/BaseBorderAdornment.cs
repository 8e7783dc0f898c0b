/*
 * Abstract base for adornment wrappers whose library item is a border adornment. It adds
 * DravoTec7Border, which returns the wrapped item typed as the library's IBorderAdornment, as the
 * wrapper IBorderAdornment interface requires. The type constraint ensures the item is also an
 * IAdornment and IDisposable.
 */
using System;
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	/// <summary></summary>
	public abstract class BaseBorderAdornment<TItem> : BaseAdornment<TItem>, IBorderAdornment where TItem : global::DravoTec.WinForms.Adornments.IBorderAdornment, global::DravoTec.WinForms.Internal.IAdornment, IDisposable
	{
		#region Ctor
		/// <summary></summary>
		protected BaseBorderAdornment(TItem adornment) : base(adornment)	{}
		#endregion
		/// <summary></summary>
		public global::DravoTec.WinForms.Adornments.IBorderAdornment DravoTec7Border
		{
			// m_object is a TItem, which the constraint makes convertible to the library interface
			// without a cast.
			get { return m_object; }
		}
	}
}
