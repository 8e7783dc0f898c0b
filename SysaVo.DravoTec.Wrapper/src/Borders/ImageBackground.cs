/*
 * Adapts a DravoTec image background to the wrapper's back-adornment base. Every constructor ends
 * in the one taking an existing DravoTec background, and each property reads and writes that
 * object directly, converting only Mode between the two ImageMode enumerations.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;
using FXI = DravoTec.WinForms.Internal;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper.Borders
{
	/// <summary>
	/// Wraps a DravoTec image background; the string constructor passes a file path.
	/// </summary>
	public class ImageBackground:BaseBackAdornment<FX.Adornments.ImageBackground>
	{
		public ImageBackground(FX.Adornments.ImageBackground background):base(background)
		{
		}
		
		public ImageBackground(Image image):this(new FX.Adornments.ImageBackground(image))
		{}

		public ImageBackground(string path):this(new FX.Adornments.ImageBackground(path))
		{}

		/// <summary>
		/// Builds a DravoTec background with its own defaults; no image is set here.
		/// </summary>
		public ImageBackground():this(new FX.Adornments.ImageBackground())
		{}

		#region PropertyImplementation
		public System.Drawing.Color BackColor
		{
			get
			{
				return this.m_object.BackColor;
			}
			set
			{
				this.m_object.BackColor = value;
			}
		}

		public ImageMode Mode
		{
			get
			{
				return EnumConverter<ImageMode, FX.Adornments.ImageMode>.ConvertToWrapper(this.m_object.Mode);
			}
			set
			{
				this.m_object.Mode = EnumConverter<ImageMode, FX.Adornments.ImageMode>.ConvertFromWrapper(value);
			}
		}

		public Image Image
		{
			get
			{
				return this.m_object.Image;
			}
			set
			{
				this.m_object.Image = value;
			}
		}
		#endregion
	}
}
