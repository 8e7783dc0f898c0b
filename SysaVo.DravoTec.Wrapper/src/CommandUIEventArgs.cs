/*
 * Wraps library command UI event args for wrapper subscribers: reads go to the wrapped args, the
 * hit type and command ID are converted, and Handled is written back to the wrapped args.
 */
using System;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    public sealed class CommandUIEventArgs : EventArgs, IWrapperObject<global::DravoTec.WinForms.CommandUIEventArgs>
    {
        private global::DravoTec.WinForms.CommandUIEventArgs m_args;
        public CommandUIEventArgs(global::DravoTec.WinForms.CommandUIEventArgs args)
        {
            m_args = args;
        }

        /// <summary>
        /// Returns the library args this wrapper was built from.
        /// </summary>
        public global::DravoTec.WinForms.CommandUIEventArgs DravoTec7Object
        {
            get
            {
                return m_args;
            }
        }

        public bool Handled
        {
            get
            {
                return m_args.Handled;
            }
            // Writes straight to the library args, so the Handled flag a handler sets lands on
            // that same args object.
            set
            {
                m_args.Handled = value ;
            }
        }

        public HitType HitType
        {
            get
            {
                return SysaVo.DravoTec.Wrapper.Internal.EnumConverter<HitType, global::DravoTec.WinForms.HitType>.ConvertToWrapper(m_args.HitType);
            }
        }

        public int ID
        {
            get
            {
                return Internal.Utils.ConvertCommandId(m_args.CommandId);
            }
        }

        public Object Object
        {
            get
            {
                return m_args.Object;
            }
        }
    }
}
