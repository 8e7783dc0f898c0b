namespace DravoTec.WinForms
{
    using System;
    using System.Drawing;

    using DravoTec.WinForms.Internal;
    using DravoTec.WinForms.Internal.Highlight;

    /// <summary>
    ///   Specifies highlight attributes with context to the
    ///   DataGrid control.
    /// </summary>
    public sealed class HighlightDataGridAttributes : HighlightLegendAttributes, IPersistable
    {
        #region - Flags -

        //
        // Internal flags for class HighlightDataGridAttributes.
        //
        [Flags]
        internal enum HighlightDataGridFlags
        {
            /// <summary>
            ///   Immediate highlighting.
            /// </summary>
            Immediate2 = (0x01),

            /// <summary>
            ///   Dim not highlighted text (true) or not (false).
            /// </summary>
            DimTextFlag = (0x02),
        }

        #endregion - Flags -

        // Construction
        private AmbientColor mBrushColor;
        /// <summary>
        /// Border colour of the highlight frame; serialized under "BorderColor".
        /// </summary>
        private AmbientColor fRangeColor;
        private AmbientColor fTextColor;
        private FontStyle mFontStyle;

        // Settings
        private HighlightDataGridFlags mFlags;
        private DataGridHighlightStyle mDataCells;

        /// <summary>
        ///   Constructs a new <see cref="HighlightDataGridAttributes">HighlightDataGridAttributes</see> object.
        /// </summary>
        public HighlightDataGridAttributes() : base()
        {
            // Immediate and marker style are the defaults; font style stays Regular, which is also
            // its serialization default.
            InitDefaults();
        }

        /// <summary>
        ///   Constructs a new <see cref="HighlightDataGridAttributes">HighlightDataGridAttributes</see> object.
        /// </summary>
        internal HighlightDataGridAttributes(IHighlightTarget target)
            : base(target)
        {
            InitDefaults();
        }

        private void InitDefaults()
        {
            mFlags = HighlightDataGridFlags.Immediate2;
            mDataCells = DataGridHighlightStyle.Marker;
            fTextColor = new AmbientColor(ElementColor.LegendEntryInterlaced);
            mBrushColor = new AmbientColor(ElementColor.Tools3DMarkHighlight);
            fRangeColor = new AmbientColor(ElementColor.Tools3DMark);
        }

        /// <summary>
        /// Base flags are written first, then grid settings; reads must use the same order and keys
        /// to round-trip.
        /// </summary>
        void IPersistable.Serialize(bool writing, IPersistBase source)
        {
            base.SerializeFlags(source);
            // The default value passed here is what the persistence layer compares against, so it
            // must match InitDefaults or defaults get written out.
            mFlags = (HighlightDataGridFlags)source.Serialize("GridFlags", mFlags, HighlightDataGridFlags.Immediate2);
            mDataCells = (DataGridHighlightStyle)source.Serialize("DataCells", mDataCells, DataGridHighlightStyle.Marker);
            mBrushColor.Serialize("Color", source);
            fRangeColor.Serialize("BorderColor", source);
            fTextColor.Serialize("TextColor", source);
            mFontStyle = (FontStyle)source.Serialize("FontStyle", mFontStyle, FontStyle.Regular);
        }

        /// <summary>
        ///   Sets/returns color of the highlighting marker.
        /// </summary>
        public Color Color
        {
            set
            {
                mBrushColor.Set(value);
            }
            get
            {
                // Colours resolve through the ambient, so reading before SetAmbient passes a null
                // ambient to Get.
                return mBrushColor.Get(Ambient);
            }
        }

        /// <summary>
        ///   Sets/returns color of the highlighting frame around the cell.
        /// </summary>
        public Color BorderColor
        {
            set
            {
                fRangeColor.Set(value);
            }
            get
            {
                return fRangeColor.Get(Ambient);
            }
        }

        /// <summary>
        ///   Sets/returns color of the text in highlighting cell.
        /// </summary>
        public Color TextColor
        {
            set
            {
                fTextColor.Set(value);
            }
            get
            {
                return fTextColor.Get(Ambient);
            }
        }

        /// <summary>
        ///   Sets/returns style of the text within highlighted cell.
        /// </summary>
        public FontStyle FontStyle
        {
            set
            {
                mFontStyle = value;
            }
            get
            {
                return mFontStyle;
            }
        }

        /// <summary>
        ///   Sets/returns timing of the highlighting process.
        /// </summary>
        public bool Immediate
        {
            set
            {
                if (value)
                {
                    mFlags |= HighlightDataGridFlags.Immediate2;
                    return;
                }
                mFlags &= ~HighlightDataGridFlags.Immediate2;
            }
            get
            {
                return (mFlags & HighlightDataGridFlags.Immediate2) != 0;
            }
        }

        /// <summary>
        ///   Sets/returns if inactive text should be shown dimmed.
        /// </summary>
        public bool DimText
        {
            set
            {
                if (value)
                {
                    mFlags |= HighlightDataGridFlags.DimTextFlag;
                    return;
                }
                mFlags &= ~HighlightDataGridFlags.DimTextFlag;
            }
            get
            {
                return (mFlags & HighlightDataGridFlags.DimTextFlag) != 0;
            }
        }

        /// <summary>
        ///   Sets highlight style of data cells.
        /// </summary>
        public DataGridHighlightStyle DataCells
        {
            set
            {
                mDataCells = value;
            }
            get
            {
                return mDataCells;
            }
        }

        internal void ApplyPaintStyle(HighlightPaintContext context)
        {
            // Fresh brush and pen each call; the context owns them and releases them in Dispose.
            context.brush = new SolidBrush(Color);
            context.pen = new Pen(BorderColor);
            context.textColor = TextColor;
            // Transparent text is mapped to Empty so painters treat it as no override instead of
            // drawing invisible text.
            if (context.textColor == Color.Transparent)
            {
                context.textColor = Color.Empty;
            }
            // A new font is made only for a non-regular style, and fontChanged marks it as owned
            // so Dispose frees it and never the caller's font.
            if (mFontStyle != FontStyle.Regular)
            {
                // The caller must set context.font before this call, since the new font derives
                // from it.
                context.font = new Font(context.font, mFontStyle);
                context.fontChanged = true;
            }
            context.dimText = DimText;
        }
    }

    /// <summary>
    /// Holds the pens, brushes and font for one highlight paint pass; dispose it once painting
    /// ends.
    /// </summary>
    internal sealed class HighlightPaintContext : IDisposable
    {
        /// <summary>
        ///   Specifies brush (for markers).
        /// </summary>
        public Brush brush;
        /// <summary>
        ///   Specifies frame pen.
        /// </summary>
        public Pen pen;
        /// <summary>
        ///   Specifies highlighting font.
        /// </summary>
        public Font font;
        /// <summary>
        ///   Specifies text color.
        /// </summary>
        public Color textColor;
        /// <summary>
        ///   Specifies whether the font was replaced.
        /// </summary>
        public bool fontChanged;
        /// <summary>
        ///   Specifies highlight manager.
        /// </summary>
        public IHighlightManager highlightManager;
        /// <summary>
        ///   Dim data cells or use shade color.
        /// </summary>
        public bool dimText;

        /// <summary>
        ///   Constructs a new <see cref="HighlightPaintContext">HighlightPaintContext</see> object.
        /// </summary>
        public HighlightPaintContext(IHighlightManager manager)
        {
            highlightManager = manager;
            // Dimming is on until ApplyPaintStyle copies the grid's DimText setting.
            dimText = true;
        }

        /// <summary>
        ///   Clears custom attributes if any.
        /// </summary>
        public void Dispose()
        {
            // Only a font this context created is disposed; the original font belongs to the
            // caller.
            if (fontChanged)
            {
                font.Dispose();
            }
            if (brush != null)
            {
                brush.Dispose();
            }
            if (pen != null)
            {
                pen.Dispose();
            }
        }
    }
}
