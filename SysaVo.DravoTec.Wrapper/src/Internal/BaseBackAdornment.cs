/*
 * Narrows BaseAdornment to background adornments by adding the IBackgroundAdornment constraint,
 * and exposes the same inner object typed as a background.
 */
using System;
using DravoTec.WinForms.Adornments;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    public abstract class BaseBackAdornment<TItem>
        : BaseAdornment<TItem>, SysaVo.DravoTec.Wrapper.Base.IBackAdornment
        where TItem : global::DravoTec.WinForms.Adornments.IBackgroundAdornment, IDisposable, global::DravoTec.WinForms.Internal.IAdornment
    {
        protected BaseBackAdornment(TItem adornment) : base(adornment)
        {
        }

        /// <summary>
        /// Returns m_object, the same instance that DravoTec7Adornment returns.
        /// </summary>
        public IBackgroundAdornment DravoTec7Background
        {
            get
            {
                return m_object;
            }
        }
    }
}
