/*
 * Wraps the chart's legend box so callers use wrapper types instead of the control's own. Most
 * properties pass straight through to the control. Enum properties are converted both ways by
 * EnumConverter between a wrapper enum and the control's enum. The constructor takes the legend
 * box from the given chart and keeps the chart and context. Visible uses them to read or write the
 * legend item attributes keyed by the chart's series collection or its X axis.
 */
using System;
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Base;

namespace SysaVo.DravoTec.Wrapper
{
    /// <summary>
    /// Base for legend wrappers; the context chooses which legend items Visible controls.
    /// </summary>
    public abstract class LegendBoxBase : WrapperObject<global::DravoTec.WinForms.LegendBox>, IBarClient
    {
        /// <summary>
        /// Set once in the constructor; in Visible it picks the Series key, the AxisX key, or
        /// neither.
        /// </summary>
        private LegendBoxContext m_context;
        /// <summary>
        /// Kept only as the source of the Series and AxisX keys for item attribute lookups; the
        /// wrapped object itself is chart.LegendBox.
        /// </summary>
        private global::DravoTec.WinForms.Chart m_chart;

        /// <summary>
        /// The chart must not be null, because chart.LegendBox is read in the base call before
        /// either field is assigned.
        /// </summary>
        public LegendBoxBase(LegendBoxContext context, global::DravoTec.WinForms.Chart chart)
            : base(chart.LegendBox)
        {
            m_context = context;
            m_chart = chart;
        }

        public ToolAlignment Alignment
        {
            get 
            {
                // Alignment, Docked, Flags and ToolBorder all throw InvalidEnumArgumentException
                // for values invalid in their source enum.
                return EnumConverter<ToolAlignment, global::DravoTec.WinForms.ContentLayout>.ConvertToWrapper(m_object.ContentLayout);
            }
            set 
            {
                m_object.ContentLayout = EnumConverter<ToolAlignment, global::DravoTec.WinForms.ContentLayout>.ConvertFromWrapper(value);
            }
        }

        public bool AutoSize
        {
            get { return m_object.AutoSize; }
            set { m_object.AutoSize = value; }
        }

        public System.Drawing.Color BackColor
        {
            get { return m_object.BackColor; }
            set { m_object.BackColor = value; }
        }

        public Docked Docked
        {
            // Docked maps to the control's Dock property through DockArea, so both sides must stay
            // aligned as the Alignment pair does.
            get { return EnumConverter<Docked, global::DravoTec.WinForms.DockArea>.ConvertToWrapper(m_object.Dock); }
            set { m_object.Dock = EnumConverter<Docked, global::DravoTec.WinForms.DockArea>.ConvertFromWrapper(value); }
        }

        public bool DrawingArea
        {
            // DrawingArea is this wrapper's name for the control's PlotAreaOnly flag and is copied
            // without conversion.
            get { return m_object.PlotAreaOnly; }
            set { m_object.PlotAreaOnly = value; }
        }

        public LegendBoxFlag Flags
        {
            // Flags maps to the control's Style property through LegendBoxStyles.
            get { return EnumConverter<LegendBoxFlag, LegendBoxStyles>.ConvertToWrapper(m_object.Style); }
            set { m_object.Style = EnumConverter<LegendBoxFlag, LegendBoxStyles>.ConvertFromWrapper(value); }
        }

        public System.Drawing.Font Font
        {
            get { return m_object.Font; }
            set { m_object.Font = value; }
        }

        public int Height
        {
            get { return m_object.Height; }
            set { m_object.Height = value; }
        }

        /// <summary>
        /// Null when the control has no highlight; otherwise a new wrapper on each get.
        /// </summary>
        public HighlightToolSettings Highlight
        {
            get
            {
                // The control's Highlight is tested before wrapping, so a missing highlight gives
                // null rather than a wrapper around null.
                if (m_object.Highlight != null)
                    return new HighlightToolSettings(m_object.Highlight);
                return null;
            }
        }

        public System.Drawing.Color TextColor
        {
            get { return m_object.TextColor; }
            set { m_object.TextColor = value; }
        }

        public TitleCollection Titles
        {
            get { 	throw new NotImplementedException(); }
        }

        public ToolBorder ToolBorder
        {
            get 
            {
                return EnumConverter<ToolBorder, DockBorder>.ConvertToWrapper(m_object.Border);
            }
            set 
            {
                m_object.Border = EnumConverter<ToolBorder, DockBorder>.ConvertFromWrapper(value);
            }
        }

        public bool Visible
        {
            // The series and axis legend contexts are checked; other contexts always read true.
            get 
            {
                // Starts true, so only an attributes object that exists and reports Visible false
                // can turn the result false.
                bool isAllItemsVisible = true;
                switch (m_context)
                {
                    case (LegendBoxContext.SeriesLegend):
                        // Lookup is keyed by the series collection; a null result leaves the
                        // default true.
                        LegendItemAttributes itemAttributesSeries = m_object.ItemAttributes[m_chart.Series];
                        if (itemAttributesSeries != null)
                            if (!itemAttributesSeries.Visible)
                                isAllItemsVisible = false;
                        break;
                    case (LegendBoxContext.Legend):
                        // Same test as the series case, keyed by the X axis instead.
                        LegendItemAttributes itemAttributesAxis = m_object.ItemAttributes[m_chart.AxisX];
                        if (itemAttributesAxis != null)
                            if (!itemAttributesAxis.Visible)
                                isAllItemsVisible = false;
                        break;
                }
                // For example, in the Legend context, AxisX attributes with Visible false give
                // false; missing attributes give true.
                return isAllItemsVisible;
            }
            // Item visibility is per context, while the legend box itself is always made visible,
            // even when hiding.
            set
            {
                switch (m_context)
                {
                    case (LegendBoxContext.SeriesLegend):
                        // Writes to the same Series-keyed attributes the getter reads, so a later
                        // get in this context returns the value set here.
                        m_object.ItemAttributes[m_chart.Series].Visible = value;
                        break;
                    case (LegendBoxContext.Legend):
                        // Mirrors the getter's AxisX key, keeping get and set symmetric for the
                        // Legend context.
                        m_object.ItemAttributes[m_chart.AxisX].Visible = value;
                        break;
                }
                this.m_object.Visible = true;
            }
        }

        public int Width
        {
            get { return m_object.Width; }
            set { m_object.Width = value; }
        }

        public void Invalidate()
        {
            throw new NotImplementedException("Method Invalidate in LegendBox not implemented");
        }

        public virtual void SizeToFit()
        {
            // Virtual so a derived legend can change sizing; the base version only forwards to the
            // control's SizeToFit.
            this.m_object.SizeToFit();
        }
    }
}
