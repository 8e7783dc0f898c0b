/*
 * Event arguments that wrap DravoTec highlight arguments, exposing them as DravoTec7Object and
 * translating the highlight mode through EnumConverter in both directions. Attributes lets callers
 * attach any object to the wrapped arguments through a shared static table, so a later wrapper
 * built around the same DravoTec object sees the value stored earlier.
 */
using System;
using SysaVo.DravoTec.Wrapper;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Internal.Highlight;

namespace SysaVo.DravoTec.Wrapper.Base
{
	public class HighlightEventArgs: System.EventArgs, IWrapperObject<FX.HighlightEventArgs>
	{
		#region Variables
		/// <summary>
		/// Static and keyed by the DravoTec arguments object, so Attributes persist across wrappers
		/// of the same arguments and entries are never removed.
		/// </summary>
		private static System.Collections.Generic.Dictionary<FX.HighlightEventArgs, object> m_attributes = new System.Collections.Generic.Dictionary<FX.HighlightEventArgs,object>();
		#endregion

		#region IWrapperObject
		public FX.HighlightEventArgs DravoTec7Object
		{
			get
			{
				return m_args;
			}
		}
		#endregion

		#region Variable Declaration
		private FX.HighlightEventArgs m_args;
		#endregion

		#region Constructor
		public HighlightEventArgs(FX.HighlightEventArgs args)
		{
			// A null args is stored as is; Attributes then throws, because a Dictionary key cannot
			// be null.
			m_args =args;
		}

		/// <summary>
		/// point and series are accepted but not passed on; only the mode reaches the DravoTec
		/// arguments.
		/// </summary>
		public HighlightEventArgs(HighlightModes mode, int point, int series):
			this(new FX.HighlightEventArgs(EnumConverter<HighlightModes, global::DravoTec.WinForms.HighlightModes>.ConvertFromWrapper(mode)))
		{}
		#endregion

		#region Property Implementation
		public object Attributes
		{
			get
			{
				// Arguments never given an Attributes value read back as null rather than throwing
				// KeyNotFoundException.
				if (m_attributes.ContainsKey(m_args))
				{
					return m_attributes[m_args];
				}
				else
					return null;
			}
			set
			{
				// The indexer adds a new entry or replaces the existing one, so setting twice
				// keeps only the last value.
				m_attributes[m_args] = value;
			}
		}
		
		public HighlightModes Mode
		{
			get
			{
				return EnumConverter<HighlightModes, global::DravoTec.WinForms.HighlightModes>.ConvertToWrapper(m_args.Mode);
			}
			set
			{
				// Writes straight through to the wrapped DravoTec arguments after conversion, so
				// every wrapper around them sees the change.
				m_args.Mode = EnumConverter<HighlightModes, global::DravoTec.WinForms.HighlightModes>.ConvertFromWrapper(value);
			}
		}
		
		public int Point
		{
			get
			{
				throw new NotImplementedException("Property Point in HighlightEventArgs not implemented");
			}
			set
			{
				throw new NotImplementedException("Property Point in HighlightEventArgs not implemented");
			}
		}
		
		public int Series
		{
			get
			{
				throw new NotImplementedException("Property Series in HighlightEventArgs not implemented");
			}
			set
			{
				throw new NotImplementedException("Property Series in HighlightEventArgs not implemented");
			}
		}
		#endregion

	}
}
