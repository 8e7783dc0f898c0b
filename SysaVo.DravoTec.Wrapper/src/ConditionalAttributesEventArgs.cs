/*
 * Wraps the library's conditional-attributes event arguments as an EventArgs. Each property reads
 * and writes the wrapped arguments directly, so a value set here changes the library's arguments
 * object and not a copy.
 */
using System;
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for ConditionalAttributesEventArgs.
	/// </summary>
	public class ConditionalAttributesEventArgs: EventArgs, IWrapperObject<global::DravoTec.WinForms.ConditionalAttributesEventArgs>
	{
		#region Private members
		private global::DravoTec.WinForms.ConditionalAttributesEventArgs m_args;
		#endregion
		#region Ctor
		/// <summary>
		/// The arguments are stored as given, with no null check.
		/// </summary>
		public ConditionalAttributesEventArgs(global::DravoTec.WinForms.ConditionalAttributesEventArgs args)
		{
			m_args = args;
		}
		#endregion

		/// <summary></summary>
		public global::DravoTec.WinForms.ConditionalAttributesEventArgs DravoTec7Object
		{
			get { return m_args; }
		}
		/// <summary></summary>
		public int Attributes
		{
			// Attributes, Point and Series are integers passed straight through to the library
			// arguments.
			get { return m_args.Attributes; }
			set { m_args.Attributes = value; }
		}
		/// <summary></summary>
		public int Point
		{
			get { return m_args.Point; }
			set { m_args.Point = value; }
		}
		/// <summary></summary>
		public int Series
		{
			get { return m_args.Series; }
			set { m_args.Series = value; }
		}
	}
}
