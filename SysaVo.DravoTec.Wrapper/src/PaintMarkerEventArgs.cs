/*
 * Wraps the library's paint-marker event args, reading Graphics, Point, Position and Series
 * straight from them and exposing the original through DravoTec7Object.
 */
using System;

namespace SysaVo.DravoTec.Wrapper
{
    public class PaintMarkerEventArgs : EventArgs, Internal.IWrapperObject<global::DravoTec.WinForms.PaintMarkerEventArgs>
    {
        /// <summary>
        /// Stored from the constructor without a null check, and every member reads through it.
        /// </summary>
        global::DravoTec.WinForms.PaintMarkerEventArgs m_args;

        public PaintMarkerEventArgs(global::DravoTec.WinForms.PaintMarkerEventArgs args)
        {
            m_args = args;
        }

        #region IWrapperObject<PaintMarkerEventArgs7>
        public global::DravoTec.WinForms.PaintMarkerEventArgs DravoTec7Object
        {
            get { return m_args; }
        }
        #endregion

        public System.Drawing.Graphics Graphics
        {
            get { return m_args.Graphics; }
        }

        /// <summary>
        /// Setting Handled writes to the wrapped args, so the library side sees the change.
        /// </summary>
        public bool Handled
        {
            get { return m_args.Handled; }
            set { m_args.Handled = value; }
        }

        public int Point
        {
            get { return m_args.Point; }
        }

        public System.Drawing.Point Position
        {
            get { return m_args.Position; }
        }

        public int Series
        {
            get { return m_args.Series; }
        }
    }
}
