/*
 * Wraps a DravoTec Pie gallery and exposes its settings, mostly by forwarding each property
 * straight to the wrapped object. Three numeric settings are narrowed to short on read and
 * ExplodingMode is translated through EnumConverter. MinPercentage lives only in this wrapper, so
 * a new wrapper built over the same pie starts again at 0.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	public sealed class Pie:BaseGallery<FX.Pie>
	{
		#region Variables

		/// <summary>
		/// Held only in this wrapper; it is never passed to the DravoTec pie.
		/// </summary>
		private int m_minimumPercentage;
		#endregion
		
		public Pie(FX.Pie pie):base(pie)
		{}
		
		public Pie():this(new FX.Pie())
		{}
		
		#region Property Implementation
		/// <summary>
		/// The getter casts the DravoTec value to short, so a value above 32767 would wrap.
		/// </summary>
		public short DoughnutThickness
		{
			get
			{
				return (short)this.m_object.DoughnutThickness;
			}
			set
			{
				// Assigned without a cast, so the DravoTec property accepts a short implicitly.
				this.m_object.DoughnutThickness = value;
			}
		}
		
		public ExplodingMode ExplodingMode
		{
			get
			{
				// The DravoTec exploding mode is converted on every read, so callers only see the
				// wrapper ExplodingMode enumeration.
				return EnumConverter<ExplodingMode,FX.ExplodingMode>.ConvertToWrapper(this.m_object.ExplodingMode);
			}
			set
			{
				this.m_object.ExplodingMode = EnumConverter<ExplodingMode,FX.ExplodingMode>.ConvertFromWrapper(value);
			}	
		}
		
		public bool LabelsInside
		{
			get
			{
				return this.m_object.LabelsInside;
			}
			set
			{
				this.m_object.LabelsInside = value;
			}
		}
		
		public short LineBreak
		{
			get
			{
				// Reads the DravoTec LabelLineBreak, a different name, and narrows it to short
				// like the other numeric getters.
				return (short)this.m_object.LabelLineBreak;
			}
			set
			{
				this.m_object.LabelLineBreak = value;
			}
		}
		
		public int MinPercentage
		{
			get
			{
				// Holds 0, the int default, until set.
				return this.m_minimumPercentage;
			}
			set
			{
				this.m_minimumPercentage = value;
			}
		}
		
		public bool Shadows
		{
			get
			{
				return  this.m_object.Shadows;
			}
			set
			{
				this.m_object.Shadows = value;
			}
		}
		
		public bool ShowLines
		{
			get
			{
				return this.m_object.ShowLines;
			}
			set
			{
				this.m_object.ShowLines = value;
			}
		}
	
		/// <summary>
		/// The getter casts the DravoTec value to short.
		/// </summary>
		public short SliceSeparation
		{
			get
			{
				return (short)this.m_object.SliceSeparation;
			}
			set
			{
				this.m_object.SliceSeparation = value;
			}
		}
		
		public bool Square
		{
			get
			{
				return this.m_object.Square;
			}
			set
			{
				this.m_object.Square = value;
			}
		}
		
		public bool Stacked
		{
			get
			{
				return this.m_object.Stacked;
			}
			set
			{
				this.m_object.Stacked = value;
			}
		}
		#endregion
	}
}
