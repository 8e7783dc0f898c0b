/*
 * Extends the legend highlight settings with data-grid options. The same DravoTec grid attributes
 * object goes to the base, which serves Enabled, and is also kept here, typed as grid attributes,
 * for the other properties. Every property reads and writes that one object, so changes show
 * through anything else holding it, and DataCells is the only property converted between
 * enumerations.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
	public sealed class HighlightGridSettings: HighlightToolSettings, IWrapperObject<FX.HighlightDataGridAttributes>
	{
		#region Variables
		private FX.HighlightDataGridAttributes m_gridSettings;
		#endregion
		
		public HighlightGridSettings(FX.HighlightDataGridAttributes gridSettings): base(gridSettings)
		{
			// Kept separately because the base stores it under its legend-attributes type, which
			// does not reach the grid members without a cast.
			this.m_gridSettings = gridSettings;
		}

		#region PropertyImplementation
		public System.Drawing.Color BorderColor
		{
			get
			{
				return this.m_gridSettings.BorderColor;
			}
			set
			{
				this.m_gridSettings.BorderColor = value;
			}
		}
		
		public System.Drawing.Color Color
		{
			get
			{
				return this.m_gridSettings.Color;
			}
			set
			{
				this.m_gridSettings.Color = value;
			}
		}

		/// <summary>
		/// Translates between the wrapper HighlightData and the DravoTec DataGridHighlightStyle.
		/// </summary>
		public HighlightData DataCells
		{
			get
			{
				return EnumConverter<HighlightData, FX.DataGridHighlightStyle>.ConvertToWrapper(this.m_gridSettings.DataCells);
			}
			set
			{
				this.m_gridSettings.DataCells = EnumConverter<HighlightData, FX.DataGridHighlightStyle>.ConvertFromWrapper(value);
			}
		}
		
		public System.Drawing.FontStyle FontStyle
		{
			get
			{
				return this.m_gridSettings.FontStyle;
			}
			set
			{
				this.m_gridSettings.FontStyle = value;
			}
		}
		
		public bool Immediate
		{
			get
			{
				return this.m_gridSettings.Immediate;
			}
			set
			{
				this.m_gridSettings.Immediate = value;
			}
		}
		
		public System.Drawing.Color TextColor
		{
			get
			{
				return this.m_gridSettings.TextColor;
			}
			set
			{
				this.m_gridSettings.TextColor = value;
			}
		}
		#endregion

		#region IWrapperObject
		public FX.HighlightDataGridAttributes DravoTec7Object
		{
			get
			{
				// Returns the same object the base class wraps.
				return this.m_gridSettings;
			}
		}
		#endregion
	}
}
