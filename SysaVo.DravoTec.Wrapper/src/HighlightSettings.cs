using System;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Wraps the DravoTec highlight attributes; Dispose is explicit and disposes the wrapped
	/// object.
	/// </summary>
	public sealed class HighlightSettings:WrapperObject<FX.HighlightAttributes>, IDisposable
	{
		public HighlightSettings(FX.HighlightAttributes attributes):base(attributes)
		{}


		#region PropertyImplementation
		public bool Dimmed
		{
			get
			{
				return this.m_object.Dimmed;
			}
			set
			{
				this.m_object.Dimmed = value;
			}
		}
		
		public bool Enabled
		{
			get
			{
				return this.m_object.Enabled;
			}
			set
			{
				this.m_object.Enabled = value;
			}
		}
		
		/// <summary>
		/// Each read creates a new PointAttributes wrapper over the same DravoTec object.
		/// </summary>
		public PointAttributes PointAttributes
		{
			get
			{
				return new PointAttributes(this.m_object.PointAttributes);
			}
		}

		public SysaVo.DravoTec.Wrapper.Base.HighlightSpeed Speed
		{
			get
			{
				return EnumConverter<SysaVo.DravoTec.Wrapper.Base.HighlightSpeed, FX.HighlightSpeed>.ConvertToWrapper(this.m_object.Speed);
			}
			set
			{
				this.m_object.Speed = EnumConverter<SysaVo.DravoTec.Wrapper.Base.HighlightSpeed, FX.HighlightSpeed>.ConvertFromWrapper(value);
			}
		}
		#endregion

		#region MethodImplementation

		public void ClearHighlight(object sender)
		{
			this.m_object.ClearHighlight(sender);
		}
				
		void IDisposable.Dispose()
		{
			((IDisposable)this.m_object).Dispose();
		}

		/// <summary>
		/// Requires the DravoTec highlight attributes to implement IHighlightManager; the cast
		/// throws otherwise.
		/// </summary>
		public void HighlightItem(object sender, SysaVo.DravoTec.Wrapper.Base.HighlightEventArgs args)
		{
			((FX.Internal.Highlight.IHighlightManager)m_object).HighlightItem(sender, args.DravoTec7Object);
		}
		#endregion
	}
}
