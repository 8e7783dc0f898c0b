/*
 * Adapts a DravoTec image border to the wrapper's border-adornment base, building the DravoTec
 * border from a type, a type and color, or a file name, or wrapping one that exists. Only the
 * border type is exposed, converted between the wrapper and DravoTec ImageBorderType enumerations
 * on each read and write.
 */
using System;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;
using FXI = DravoTec.WinForms.Internal;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper.Borders
{
	public class ImageBorder:BaseBorderAdornment<FX.Adornments.ImageBorder>
	{
		public ImageBorder(FX.Adornments.ImageBorder border):base(border)
		{
		}
		
		/// <summary>
		/// These constructors call the base directly, so each builds its own DravoTec border.
		/// </summary>
		public ImageBorder():base(new FX.Adornments.ImageBorder())
		{}
		
		public ImageBorder(ImageBorderType type):base(new FX.Adornments.ImageBorder(
			EnumConverter<ImageBorderType, FX.Adornments.ImageBorderType>.ConvertFromWrapper(type)))
		{}
		
		public ImageBorder(ImageBorderType type, System.Drawing.Color color):base(new FX.Adornments.ImageBorder(
			EnumConverter<ImageBorderType, FX.Adornments.ImageBorderType>.ConvertFromWrapper(type), color))
		{}
		
		public ImageBorder(string fileName):base(new FX.Adornments.ImageBorder(fileName))
		{}

		#region PropertyImplementation
		public ImageBorderType Type
		{
			get
			{
				return EnumConverter<ImageBorderType,FX.Adornments.ImageBorderType>.ConvertToWrapper(this.m_object.Type);
			}
			set
			{
				// Writes straight into the wrapped border, so every wrapper sharing it sees the
				// new type.
				this.m_object.Type = EnumConverter<ImageBorderType,FX.Adornments.ImageBorderType>.ConvertFromWrapper(value);
			}
		}
		#endregion
	}
}
