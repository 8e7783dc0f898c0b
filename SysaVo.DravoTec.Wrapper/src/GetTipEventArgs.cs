using System;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Wraps the DravoTec tooltip arguments; Text is the only writable member and writes through to
	/// them.
	/// </summary>
	public class GetTipEventArgs: System.EventArgs, IWrapperObject<FX.GetTipEventArgs>
	{
		private FX.GetTipEventArgs m_args;

		public GetTipEventArgs(FX.GetTipEventArgs args)
		{
			m_args =args;
		}

		#region IWrapperObject
		public FX.GetTipEventArgs DravoTec7Object
		{
			get
			{
				return m_args;
			}
		}
		#endregion

		#region PropertyImplementation
		/// <summary>
		/// The hit type is translated from the DravoTec enumeration to the wrapper one.
		/// </summary>
		public HitType HitType
		{
			get
			{
				return EnumConverter<HitType,FX.HitType>.ConvertToWrapper(m_args.HitType);
			}
		}
		
		public object Object
		{
			get
			{
				return m_args.Object;
			}
		}
		
		public int Point
		{
			get
			{
				return m_args.Point;
			}
		}
		
		public int Series
		{
			get
			{
				return m_args.Series;
			}
		}
		
		public string Text
		{
			get
			{
				return m_args.Text;
			}
			set
			{
				m_args.Text = value;
			}
		}
		#endregion
	}
}
