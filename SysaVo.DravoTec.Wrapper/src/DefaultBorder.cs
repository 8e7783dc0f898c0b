using System;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Adornments;
using System.Windows.Forms;
using System.Drawing;
using SysaVo.DravoTec.Wrapper.Base;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Wraps a DravoTec SimpleBorder; every constructor routes through the one that takes an
	/// existing border, so m_object is always set by the base class.
	/// </summary>
	public class DefaultBorder : BaseBorderAdornment<FX.SimpleBorder>
	{
		public DefaultBorder(FX.SimpleBorder border):base(border)
		{
		}

		public DefaultBorder():this(new FX.SimpleBorder())
		{
		}
		
		public DefaultBorder(System.Drawing.Color color):
			this(new FX.SimpleBorder(FX.SimpleBorderType.Color, color))
		{
		}

		/// <summary>
		/// The wrapper BorderType is translated through EnumConverter before the DravoTec border is
		/// built.
		/// </summary>
		public DefaultBorder(BorderType type):
			this(new FX.SimpleBorder(EnumConverter<BorderType, FX.SimpleBorderType>.ConvertFromWrapper(type)))
		{
		}

		public DefaultBorder(BorderType type, System.Drawing.Color clr):
			this(new FX.SimpleBorder(EnumConverter<BorderType, FX.SimpleBorderType>.ConvertFromWrapper(type), clr))
		{
		}

		#region PropertyImplementation

		public bool InternalOpposite
		{
			get
			{
				return this.m_object.InternalOpposite;
			}
			set
			{
				this.m_object.InternalOpposite = value;
			}
		}

		/// <summary>
		/// Reads and writes go through EnumConverter in both directions, so a value set here reads
		/// back in wrapper terms.
		/// </summary>
		public BorderType Type
		{
			get
			{
				return EnumConverter<BorderType,FX.SimpleBorderType>.ConvertToWrapper(this.m_object.Type);
			}
			set
			{
				this.m_object.Type = EnumConverter<BorderType,FX.SimpleBorderType>.ConvertFromWrapper(value);
			}
		}
		#endregion
	}
}
