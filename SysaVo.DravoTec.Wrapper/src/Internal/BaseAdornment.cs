/*
 * Shared base for wrapped adornments: it requires the inner item to be both disposable and a
 * library adornment, forwards Color, exposes the inner item and disposes it when the wrapper is
 * disposed.
 */
using System;
using DravoTec.WinForms.Adornments;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    public abstract class BaseAdornment<TItem> : WrapperObject<TItem>, SysaVo.DravoTec.Wrapper.Base.IAdornment, IDisposable
        where TItem : IDisposable, global::DravoTec.WinForms.Internal.IAdornment
    {
        protected BaseAdornment(TItem adornment)
            : base(adornment)
        {
        }
        
        public Color Color
        {
            get
            {
                return m_object.Color;
            }
            set
            {
                m_object.Color = value;
            }
        }

        public global::DravoTec.WinForms.Internal.IAdornment DravoTec7Adornment
        {
            get
            {
                return m_object;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the inner adornment held in m_object; the wrapper releases nothing else.
        /// </summary>
        public void Dispose()
        {
            m_object.Dispose();
        }

        #endregion
    }
}
