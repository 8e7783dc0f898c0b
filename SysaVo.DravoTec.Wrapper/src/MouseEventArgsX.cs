/*
 * Presents the chart library's hit-test event arguments as WinForms MouseEventArgs. Mouse handlers
 * get button, clicks, position and wheel delta from the base class, and hit details from the
 * wrapped args.
 */
using System;
using System.Windows.Forms;
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    public class MouseEventArgsX : MouseEventArgs, IWrapperObject<HitTestEventArgs>
    {
        private HitTestEventArgs m_args;

        /// <summary>
        /// The base values are taken from args once, at construction, so args must not be null.
        /// </summary>
        public MouseEventArgsX(HitTestEventArgs args)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
            m_args = args;
        }

        #region IWrapperObject<HitTestEventArgs> Members

        public HitTestEventArgs DravoTec7Object
        {
            get { return m_args; }
        }

        #endregion

        /// <summary>
        /// Writes go to the wrapped args, so the library sees Handled.
        /// </summary>
        public bool Handled
        {
            get { return m_args.Handled; }
            set { m_args.Handled = value; }
        }

        public HitType HitType
        {
            // Converted on each read, and EnumConverter throws InvalidEnumArgumentException if the
            // library value is not valid.
            get { return EnumConverter<HitType, global::DravoTec.WinForms.HitType>.ConvertToWrapper(m_args.HitType); }
        }

        public Object Object
        {
            get { return m_args.Object; }
        }

        public int Point
        {
            get { return m_args.Point; }
        }

        public int Series
        {
            get { return m_args.Series; }
        }

        public double Value
        {
            get { return m_args.Value; }
        }
    }
}
