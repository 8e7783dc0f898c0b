/*
 * Exposes the library DataGrid through the wrapper's property set as a bar client. Almost every
 * property reads and writes the grid directly, and enum-typed ones are converted between wrapper
 * and library enums by EnumConverter on each access. Nothing is cached, so each read shows the
 * grid's current state.
 */
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary></summary>
	public sealed class DataEditor: WrapperObject<global::DravoTec.WinForms.DataGrid>, IBarClient
	{
		#region Ctors
		/// <summary></summary>
		public DataEditor(global::DravoTec.WinForms.DataGrid dataGrid): base(dataGrid)
		{}
		#endregion
		#region Properties
		/// <DravoTec7Equivalent>this instead</DravoTec7Equivalent>
		/// <summary></summary>
		public ToolAlignment Alignment
		{
			// ToolAlignment is converted to and from the grid's ContentLayout on every get and
			// set.
			get { return EnumConverter<ToolAlignment, global::DravoTec.WinForms.ContentLayout>.ConvertToWrapper(DravoTec7Object.ContentLayout); }
			set { DravoTec7Object.ContentLayout = EnumConverter<ToolAlignment, global::DravoTec.WinForms.ContentLayout>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public bool AutoSize
		{
			// AutoSize is passed straight through to the grid.
			get { return DravoTec7Object.AutoSize; }
			set { DravoTec7Object.AutoSize = value; }
		}
		/// <DravoTec7Equivalent>this instead</DravoTec7Equivalent>
		/// <summary></summary>
		public System.Drawing.Color BackColor
		{
			// BackColor and BackColorData both map to the grid's single BackColor, so setting
			// BackColor to red also makes BackColorData read red.
			get { return DravoTec7Object.BackColor; }
			set { DravoTec7Object.BackColor = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color BackColorData
		{
			get { return DravoTec7Object.BackColor; }
			set { DravoTec7Object.BackColor = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color BackColorDataAlternate
		{
			// Alternate data rows have their own colour property, separate from BackColor.
			get { return DravoTec7Object.BackColorDataAlternate; }
			set { DravoTec7Object.BackColorDataAlternate = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color BackColorHeader
		{
			// Header background colour is stored separately from the data colours.
			get { return DravoTec7Object.BackColorHeader; }
			set { DravoTec7Object.BackColorHeader = value; }
		}
		/// <summary></summary>
		public Docked Docked
		{
			// Docked is converted to and from the grid's DockArea via its Dock property.
			get { return EnumConverter<Docked, global::DravoTec.WinForms.DockArea>.ConvertToWrapper(DravoTec7Object.Dock); }
			set { DravoTec7Object.Dock = EnumConverter<Docked, global::DravoTec.WinForms.DockArea>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public System.Drawing.Font Font
		{
			// The Font object is passed through as given.
			get { return DravoTec7Object.Font; }
			set { DravoTec7Object.Font = value; }
		}

		/// <DravoTec7Equivalent>this instead</DravoTec7Equivalent>
		/// <summary></summary>
		public int Height
		{
			// Height and Width are raw grid sizes passed through unchanged.
			get { return DravoTec7Object.Height; }
			set { DravoTec7Object.Height = value; }
		}
		/// <summary></summary>
		public bool HideXValues
		{
			// HideXValues is passed straight through to the grid.
			get { return DravoTec7Object.HideXValues; }
			set { DravoTec7Object.HideXValues = value; }
		}
		/// <summary></summary>
		public HighlightGridSettings Highlight
		{
			// Returns null when the grid has no highlight settings; otherwise a new wrapper each
			// read, so edits made through it reach the grid's settings.
			get { return DravoTec7Object.Highlight == null ? null : new HighlightGridSettings(DravoTec7Object.Highlight); }
		}
		/// <summary></summary>
		public System.Drawing.Color HorizontalGridColor
		{
			// Horizontal and vertical grid colours are separate grid properties.
			get { return DravoTec7Object.HorizontalGridColor; }
			set { DravoTec7Object.HorizontalGridColor = value; }
		}
		/// <summary></summary>
		public Interlaced Interlaced
		{
			// Converted between the wrapper and library enums that share the name Interlaced.
			get { return EnumConverter<Interlaced, global::DravoTec.WinForms.Interlaced>.ConvertToWrapper(DravoTec7Object.Interlaced); }
			set { DravoTec7Object.Interlaced = EnumConverter<Interlaced, global::DravoTec.WinForms.Interlaced>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public short MaxSizePercentage
		{
			// MaxSizePercentage is a short passed through unchanged.
			get { return DravoTec7Object.MaxSizePercentage; }
			set { DravoTec7Object.MaxSizePercentage = value; }
		}
		/// <summary></summary>
		public int ScrollPosition
		{
			// ScrollPosition can be set, while ScrollSize below is read-only.
			get { return DravoTec7Object.ScrollPosition; }
			set { DravoTec7Object.ScrollPosition = value; }
		}
		/// <summary></summary>
		public int ScrollSize
		{
			// Reflects the grid's current scroll size at the time of reading.
			get { return DravoTec7Object.ScrollSize; }
		}
		/// <summary></summary>
		public bool ShowHeader
		{
			// ShowHeader is passed straight through to the grid.
			get { return DravoTec7Object.ShowHeader; }
			set { DravoTec7Object.ShowHeader = value; }
		}
		/// <summary></summary>
		public bool ShowHiddenSeries
		{
			// ShowHiddenSeries is passed straight through to the grid.
			get { return DravoTec7Object.ShowHiddenSeries; }
			set { DravoTec7Object.ShowHiddenSeries = value; }
		}
		/// <summary></summary>
		public bool ShowMarkers
		{
			// ShowMarkers is passed straight through to the grid.
			get { return DravoTec7Object.ShowMarkers; }
			set { DravoTec7Object.ShowMarkers = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color TextColorData
		{
			// Data, alternate and header text colours each map to their own grid property.
			get { return DravoTec7Object.TextColorData; }
			set { DravoTec7Object.TextColorData = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color TextColorDataAlternate
		{
			get { return DravoTec7Object.TextColorDataAlternate; }
			set { DravoTec7Object.TextColorDataAlternate = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color TextColorHeader
		{
			get { return DravoTec7Object.TextColorHeader; }
			set { DravoTec7Object.TextColorHeader = value; }
		}
		/// <summary></summary>
		public ToolBorder ToolBorder
		{
			// ToolBorder is converted to and from the grid's DockBorder via its Border property.
			get { return EnumConverter<ToolBorder, global::DravoTec.WinForms.DockBorder>.ConvertToWrapper(DravoTec7Object.Border); }
			set { DravoTec7Object.Border = EnumConverter<ToolBorder, global::DravoTec.WinForms.DockBorder>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public bool UseRawData
		{
			// UseRawData is passed straight through to the grid.
			get { return DravoTec7Object.UseRawData; }
			set { DravoTec7Object.UseRawData = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color VerticalGridColor
		{
			get { return DravoTec7Object.VerticalGridColor; }
			set { DravoTec7Object.VerticalGridColor = value; }
		}
		/// <DravoTec7Equivalent>this instead</DravoTec7Equivalent>
		/// <summary></summary>
		public bool Visible
		{
			// Visible is passed straight through to the grid.
			get { return DravoTec7Object.Visible; }
			set { DravoTec7Object.Visible = value; }
		}
		/// <DravoTec7Equivalent>this instead</DravoTec7Equivalent>
		/// <summary></summary>
		public int Width
		{
			get { return DravoTec7Object.Width; }
			set { DravoTec7Object.Width = value; }
		}
		/// <summary></summary>
		public bool XValuesAsHeaders
		{
			// XValuesAsHeaders is passed straight through to the grid.
			get { return DravoTec7Object.XValuesAsHeaders; }
			set { DravoTec7Object.XValuesAsHeaders = value; }
		}
		#endregion
		#region Methods
		/// <summary></summary>
		public void Invalidate()
		{}
		#endregion
	}
}
