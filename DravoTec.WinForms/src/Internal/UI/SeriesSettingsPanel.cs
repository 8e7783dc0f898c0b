/*
 * Edits the appearance of one series or of all series of a chart: gallery, fill scheme and colors,
 * pattern, marker, bar shape and gap, and border or line. Bind picks the target attributes, and
 * the controls are built the first time the page becomes visible. TransferGalleryVars then copies
 * the attributes into the controls and into fields that hold pending gallery, fill and border
 * choices. Event handlers update those fields, show, hide or enable controls from the selected
 * gallery's properties, and repaint the owner-drawn combo previews. Reset writes the controls and
 * pending fields back to the chart and invalidates it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;
namespace DravoTec.WinForms.Internal.UI
{
    internal sealed class SeriesSettingsPanel : ChartTabPage
    {
        private GroupBox groupBorder;
        private GroupBox groupMarker;
        private CheckBox checkPointLabels;
        private Label labelMarkerShape;
        private GroupBox groupFill;
        private Label labelFillColor;
        private CheckBox checkUseBorderForLines;
        private Label labelSeries;
        private ComboBox comboBorderStyle;
        private Label labelBorderWeight;
        private ComboBox comboBorderWeight;
        private Label labelMarkerSize;
        private Label labelBorderStyle;
        private Label labelBorderColor;
        private Label labelGallery;
        private Label labelScheme;
        private Label labelPattern;
        private Label labelAlternateColor;
        private Label labelBorderEffect;
        private ComboBox comboMarkerShape;
        private ComboBox comboPattern;
        private ComboBox comboBorderEffect;
        private NumericUpDown numericMarkerSize;
        private CheckBox checkBorder;
        private RadioButton radioBarShapeNarrow;
        private RadioButton radioBarShapeWide;
        private RadioButton radioBarShapeCone;
        private Label labelGapWidth;
        private NumericUpDown numericGapWidth;
        private GroupBox groupBar;
        private CommandDropDown comboAlternateColor;
        private CommandDropDown comboFillColor;
        private CommandDropDown comboBorderColor;
        private CommandComboBox comboGallery;
        /// <summary>
        /// Command index of the first built-in gallery command; combo items from here through 19
        /// above it stand for galleries 1 to 20.
        /// </summary>
        private int firstGalleryItem;
        private CommandComboBox comboScheme;
        private ResourceSet resourceSet;
        private Chart chart;
        private IAmbient ambient;
        /// <summary>
        /// Source of the initial values; for all series this is the chart's AllSeries object.
        /// </summary>
        private SeriesAttributes series;
        /// <summary>
        /// -1 means all series: fill controls stay disabled, and Reset writes into series directly
        /// and skips per-series colors and inherited-attribute removal.
        /// </summary>
        private int seriesIndex;
        /// <summary>
        /// Translucent highlight for selected owner-drawn items, created in InitializeComponent and
        /// disposed when the handle is destroyed.
        /// </summary>
        private Brush selectionBrush;
        private Gallery gallery;
        /// <summary>
        /// Set from the gallery's OneSeries flag; when true, all fill drop-downs are disabled.
        /// </summary>
        private bool oneSeries;
        private BarShape barShape;
        /// <summary>
        /// Cached flags of the pending gallery; UpdateGalleryProperties must run after gallery
        /// changes before these flags are read.
        /// </summary>
        private GalleryProp galleryProps;
        /// <summary>
        /// Pending fill, color and effect choices are kept here, changed by the handlers, read by
        /// the previews and applied by Reset.
        /// </summary>
        private FillMode fillMode;
        private Color fillColor;
        private Color alternateColor;
        private Color borderColor;
        private BorderEffect borderEffect;

        /// <summary>
        /// The resource set is kept until InitializeComponent builds the controls from it.
        /// </summary>
        public SeriesSettingsPanel(ResourceSet resourceSet)
        {
            this.resourceSet = resourceSet;
        }

        /// <summary>
        /// Chooses the target from the UI object: a point selects its series, a SeriesAttributes
        /// object selects itself, and anything else selects all series with index -1.
        /// </summary>
        public override void Bind(object chartObject, IUIObject uiObject, SettingsDialog dialog)
        {
            this.chart = (Chart)chartObject;
            this.ambient = this.chart;
            this.Text = this.ambient.GetStringFromTable("Series");

            PointInteraction point = uiObject as PointInteraction;
            if (point != null)
            {
                // Without active multi flags, a fresh SeriesAttributes for the index only supplies
                // initial values; Reset still writes to chart.Series at that index.
                this.series = this.chart.HasActiveMultiFlags() ? this.chart.Series[point.GetSeriesIndex()] : new SeriesAttributes(this.ambient, point.GetSeriesIndex());
                this.seriesIndex = point.GetSeriesIndex();
                return;
            }

            SeriesAttributes attributes = uiObject as SeriesAttributes;
            if (attributes != null)
            {
                this.series = attributes;
                this.seriesIndex = attributes.Series;
                return;
            }

            this.series = this.chart.AllSeries;
            this.seriesIndex = -1;
        }

        /// <summary>
        /// The page accepts every input, so it never blocks the dialog.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// An empty Controls collection marks the page as not yet built, so the controls are
        /// created once; Bind must have run first because building reads chart and series.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible && this.Controls.Count == 0)
                InitializeComponent();
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Releases the brush used to highlight selected combo items.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (this.selectionBrush != null)
                this.selectionBrush.Dispose();
        }

        /// <summary>
        /// Builds the controls from resources, with color drop-downs seeded from the series' ARGB
        /// colors and the gallery combo listing 20 commands from firstGalleryItem. The last
        /// DashStyle entry is removed from the style list, and weights are filled from 1 to 5, so a
        /// weight's index plus one equals its width. The use-border-for-lines handler is attached
        /// only after TransferGalleryVars, so loading its initial state does not run
        /// SetComponentAvailability through the event.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            ResourceContext resources = new ResourceContext(this.resourceSet, typeof(SeriesSettingsPanel));
            CommandCollection commands = chart.Commands;

            labelBorderColor = SettingsDialog.CreateLabel(resources, "lbBorderColor");
            checkUseBorderForLines = SettingsDialog.CreateCheckBox(resources, "checkUseBorderForLines");
            labelFillColor = SettingsDialog.CreateLabel(resources, "lbFillColor");
            comboFillColor = SettingsDialog.CreateCommandPanel(resources, "cbFillColor", commands, 19, series.Color.ToArgb());
            checkPointLabels = SettingsDialog.CreateCheckBox(resources, "checkPointLabels");
            numericMarkerSize = SettingsDialog.CreateNumericUpDown(resources, "udMarkerSize");
            labelMarkerSize = SettingsDialog.CreateLabel(resources, "lbMarkerSize");
            comboMarkerShape = SettingsDialog.CreateComboBox(resources, "cbMarkerShape");
            labelMarkerShape = SettingsDialog.CreateLabel(resources, "lbMarkerShape");
            labelGallery = SettingsDialog.CreateLabel(resources, "lbGallery");
            // The built-in galleries' commands follow each other from the first one's index.
            ICommandCollection commandList = commands;
            firstGalleryItem = commandList.GetCommandIndexFromID(BarVisibilityHelper.FirstGalleryCommand);
            comboGallery = SettingsDialog.CreateCommandComboBox(resources, "cbGallery", commands, commandList.GetCommandIndexFromID((int)CommandId.Gallery), firstGalleryItem, 20);
            comboBorderStyle = SettingsDialog.CreateComboBox(resources, "cbBorderStyle");
            comboBorderColor = SettingsDialog.CreateCommandPanel(resources, "cbBorderColor", commands, 19, series.Border.Color.ToArgb());
            labelBorderWeight = SettingsDialog.CreateLabel(resources, "lbBorderWeight");
            labelBorderStyle = SettingsDialog.CreateLabel(resources, "lbBorderStyle");
            comboBorderWeight = SettingsDialog.CreateComboBox(resources, "cbBorderWeight");
            labelSeries = SettingsDialog.CreateLabel(resources, "lbSeries");
            labelBorderEffect = SettingsDialog.CreateLabel(resources, "lbBorderEffect");
            comboBorderEffect = SettingsDialog.CreateComboBox(resources, "cbBorderEffect");
            labelScheme = SettingsDialog.CreateLabel(resources, "lbScheme");
            comboScheme = SettingsDialog.CreateCommandComboBox(resources, "cbScheme", commands, -1, 68, -1);
            labelPattern = SettingsDialog.CreateLabel(resources, "lbPattern");
            comboPattern = SettingsDialog.CreateComboBox(resources, "cbPattern");
            labelAlternateColor = SettingsDialog.CreateLabel(resources, "lbAlternateColor");
            comboAlternateColor = SettingsDialog.CreateCommandPanel(resources, "cbAlternateColor", commands, 19, series.AlternateColor.ToArgb());
            checkBorder = SettingsDialog.CreateCheckBox(resources, "checkBorder");
            labelGapWidth = SettingsDialog.CreateLabel(resources, "lbGapWidth");
            numericGapWidth = SettingsDialog.CreateNumericUpDown(resources, "udGapWidth");
            radioBarShapeNarrow = SettingsDialog.CreateRadioButton(resources, "radioSquare");
            radioBarShapeWide = SettingsDialog.CreateRadioButton(resources, "radioCylinder");
            radioBarShapeCone = SettingsDialog.CreateRadioButton(resources, "radioCone");
            numericMarkerSize.Minimum = 1;
            numericGapWidth.Increment = 10;

            groupFill = SettingsDialog.CreateGroupBox(resources, "groupFill", 
                labelFillColor, 
                comboFillColor, 
                labelScheme, 
                comboScheme, 
                labelPattern,
                comboPattern,
                labelAlternateColor,
                comboAlternateColor);

            groupMarker = SettingsDialog.CreateGroupBox(resources, "groupMarker",
                numericMarkerSize,
                labelMarkerSize,
                comboMarkerShape,
                labelMarkerShape,
                checkUseBorderForLines);

            groupBar = SettingsDialog.CreateGroupBox(resources, "groupBar",
                labelGapWidth,
                numericGapWidth,
                radioBarShapeNarrow,
                radioBarShapeWide,
                radioBarShapeCone);

            groupBorder = SettingsDialog.CreateGroupBox(resources, "groupBorder",
                comboBorderStyle,
                comboBorderColor,
                labelBorderWeight,
                labelBorderStyle,
                labelBorderColor,
                comboBorderWeight,
                labelBorderEffect,
                comboBorderEffect,
                checkBorder);

            // Fill comboboxes
            PersistenceHelper.EnumToCombo(
                this.comboMarkerShape, 
                typeof(MarkerShape));

            PersistenceHelper.EnumToCombo(
                this.comboPattern, 
                typeof(System.Drawing.Drawing2D.HatchStyle));

            PersistenceHelper.EnumToCombo(
                this.comboBorderStyle, 
                typeof(System.Drawing.Drawing2D.DashStyle));
            this.comboBorderStyle.Items.RemoveAt(this.comboBorderStyle.Items.Count - 1);

            ComboBoxFiller.Fill(
                this.comboBorderWeight, 
                1, 5);        

            PersistenceHelper.EnumToCombo(
                this.comboBorderEffect, 
                typeof(BorderEffect));

            // use owner draw on all combo boxes
            this.comboMarkerShape.DrawMode        = DrawMode.OwnerDrawFixed;
            this.comboPattern.DrawMode            = DrawMode.OwnerDrawFixed;
            this.comboBorderStyle.DrawMode        = DrawMode.OwnerDrawFixed;
            this.comboBorderWeight.DrawMode       = DrawMode.OwnerDrawFixed;
            this.comboBorderEffect.DrawMode       = DrawMode.OwnerDrawFixed;
            this.comboMarkerShape.DrawItem       += new DrawItemEventHandler(comboMarkerShape_DrawItem);
            this.comboPattern.DrawItem           += new DrawItemEventHandler(comboPattern_DrawItem);
            this.comboBorderStyle.DrawItem       += new DrawItemEventHandler(comboBorderStyle_DrawItem);
            this.comboBorderWeight.DrawItem      += new DrawItemEventHandler(comboBorderWeight_DrawItem);
            this.comboBorderEffect.DrawItem      += new DrawItemEventHandler(comboBorderEffect_DrawItem);
            this.comboBorderEffect.SelectionChangeCommitted += new EventHandler(btnBorderEffect_clicked);

            this.comboScheme.SelectionChangeCommitted += new EventHandler(comboScheme_SelectionChangeCommitted);
            this.comboGallery.SelectionChangeCommitted  += new EventHandler(comboSelectionCommitted_OnGalleryChanged);

            comboFillColor.AddSelectedChanged(new EventHandler(comboFillColor_MouseMessage));
            comboAlternateColor.AddSelectedChanged(new EventHandler(comboAlternateColor_MouseMessage));
            comboBorderColor.AddSelectedChanged(new EventHandler(comboBorderColor_MouseMessage));
            
            checkBorder.CheckedChanged += new EventHandler(checkBorder_CheckedChanged);

            if (this.selectionBrush == null)
            {
                Color highlight = SystemColors.Highlight;
                this.selectionBrush = new SolidBrush(Color.FromArgb(64, highlight.R, highlight.G, highlight.B));
            }

            this.Controls.AddRange(new Control[] {
            checkPointLabels,
            groupMarker,
            groupBar,
            groupBorder,
            groupFill,
            labelSeries,
            labelGallery,
            comboGallery});

            TransferGalleryVars();
            this.checkUseBorderForLines.CheckedChanged += new EventHandler(checkUseBorderForLines_CheckedChanged);          
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Applies the edits; for a single series the target is re-read from chart.Series, which
        /// may be another object than the one read in Bind.
        /// </summary>
        public override void Reset()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            SeriesAttributes attributes;
            if (this.seriesIndex < 0)
                attributes = this.series;
            else
                attributes = this.chart.Series[this.seriesIndex];

            // ApplyGalleryIndex receives seriesIndex, which is -1 when all series are edited.
            if (attributes.Gallery != this.gallery)
                this.chart.ApplyGalleryIndex(this.seriesIndex, (int)this.gallery);

            // Per-series colors are written only for a single series; for all series their
            // drop-downs are disabled.
            if (this.seriesIndex >= 0)
            {
                if (attributes.Color != this.fillColor)
                    attributes.Color = this.fillColor;
                if (attributes.AlternateColor != this.alternateColor)
                    attributes.AlternateColor = this.alternateColor;
            }

            // An index of -1 means nothing is selected, so the marker shape stays as it was.
            int markerShape = this.comboMarkerShape.SelectedIndex;
            if (markerShape >= 0)
                attributes.MarkerShape = (MarkerShape)markerShape;

            attributes.FillMode = this.fillMode;
            // The combo index is cast straight to HatchStyle, so the list order must follow the
            // enum.
            HatchStyle pattern = (HatchStyle)this.comboPattern.SelectedIndex;
            if (attributes.Pattern != pattern)
                attributes.Pattern = pattern;

            // Refreshed so NeedPen describes the pending gallery rather than the one the series
            // had.
            UpdateGalleryProperties();
            bool needPen = (this.galleryProps & GalleryProp.NeedPen) != 0;
            // For a pen gallery with use-border unchecked, weight and style go only to Line;
            // checked, they go to Line and Border; other galleries set only Border. Weight index 2
            // becomes width 3.
            if (needPen)
            {
                attributes.Line.Width = (short)(this.comboBorderWeight.SelectedIndex + 1);
                attributes.Line.Style = (DashStyle)this.comboBorderStyle.SelectedIndex;
            }

            if (!needPen || this.checkUseBorderForLines.Checked)
            {
                attributes.Border.Width = (short)(this.comboBorderWeight.SelectedIndex + 1);
                attributes.Border.Style = (DashStyle)this.comboBorderStyle.SelectedIndex;
            }

            if (attributes.Border.Color != this.borderColor)
                attributes.Border.Color = this.borderColor;

            attributes.Border.Effect = this.borderEffect;
            attributes.Border.Visible = this.checkBorder.Checked;
            attributes.Border.UseForLines = this.checkUseBorderForLines.Checked;
            attributes.PointLabels.Visible = this.checkPointLabels.Checked;
            attributes.MarkerSize = Convert.ToInt16(this.numericMarkerSize.Value, culture);
            // The gap is stored as its complement: a gap width of 20 gives Volume 80, the inverse
            // of TransferGalleryVars.
            attributes.Volume = (short)(100 - Convert.ToInt16(this.numericGapWidth.Value, culture));

            // Radio order maps to bar shapes 0, 1 and 2; with no radio checked the shape falls to
            // 2.
            int shapeIndex;
            if (this.radioBarShapeNarrow.Checked)
                shapeIndex = 0;
            else if (this.radioBarShapeWide.Checked)
                shapeIndex = 1;
            else
                shapeIndex = 2;
            attributes.BarShape = (BarShape)shapeIndex;

            // A single series drops values equal to the all-series values so it keeps inheriting
            // them.
            if (this.seriesIndex != -1)
                RemoveInheritedAttributes(attributes);

            this.chart.InvalidateComponents((RepaintFlags)2031648);
        }

        /// <summary>
        /// Walks the attribute codes from BarShape up to the code numbered one less than the count
        /// of AttributeCode values, removing each own value that is non-null and equal to the
        /// common value. For example, MarkerSize 4 on both the series and AllSeries is removed from
        /// the series. The chart's DelayedMultiMask attribute is removed afterwards.
        /// </summary>
        private void RemoveInheritedAttributes(SeriesAttributes attributes)
        {
            AttributeCode lastCode = (AttributeCode)(Enum.GetValues(typeof(AttributeCode)).Length - 1);
            SeriesAttributes allSeries = this.chart.AllSeries;
            for (AttributeCode code = AttributeCode.BarShape; code <= lastCode; code++)
            {
                object commonValue = allSeries.GetAttribute(code, false);
                object ownValue = attributes.GetAttribute(code, false);
                if (ownValue != null && commonValue != null && commonValue.Equals(ownValue))
                    attributes.RemoveAttribute(code);
            }

            this.chart.RemoveAttribute(AttributeCode.DelayedMultiMask);
        }

        /// <summary>
        /// Loads the series into the controls and pending fields, then applies availability and
        /// enabled states.
        /// </summary>
        private void TransferGalleryVars()
        {
            if (this.seriesIndex < 0)
                this.labelSeries.Text = this.ambient.GetStringFromTable("AllSeries");
            else
                this.labelSeries.Text = this.series.ToString();

            this.fillMode = this.series.FillMode;
            this.fillColor = this.series.Color;
            // An empty fill color is replaced by the first default series color, so previews and
            // Reset never use an empty fill.
            if (this.fillColor.IsEmpty)
                this.fillColor = this.ambient.GetDefaultSeriesColor(0);

            this.alternateColor = this.series.AlternateColor;
            this.gallery = this.series.Gallery;
            UpdateGalleryProperties();
            bool needPen = (this.galleryProps & GalleryProp.NeedPen) != 0;
            this.checkUseBorderForLines.Checked = this.series.Border.UseForLines;

            // When a pen gallery edits its line separately from its border, the weight and style
            // controls show the line; otherwise they show the border. Width 1 selects index 0.
            if (needPen && !this.series.Border.UseForLines)
            {
                this.comboBorderWeight.SelectedIndex = this.series.Line.Width - 1;
                this.comboBorderStyle.SelectedIndex = (int)this.series.Line.Style;
            }
            else
            {
                this.comboBorderWeight.SelectedIndex = this.series.Border.Width - 1;
                this.comboBorderStyle.SelectedIndex = (int)this.series.Border.Style;
            }

            this.borderEffect = this.series.Border.Effect;
            this.borderColor = this.series.Border.Color;
            this.checkBorder.Checked = this.series.Border.Visible;
            this.comboScheme.SelectedIndex = (int)this.fillMode;
            this.comboPattern.SelectedIndex = (int)this.series.Pattern;
            this.comboBorderEffect.SelectedIndex = (int)this.borderEffect;

            int galleryItem;
            // Built-in galleries map by position: with firstGalleryItem 10, gallery 3 becomes item
            // 12.
            if ((int)this.gallery > 20)
            {
                ICommandCollection commands = this.chart.Commands;
                galleryItem = commands.GetCommandIndexFromID((int)this.gallery);
            }
            else
            {
                // Built-in galleries 1 through 20 map to the 20 combo items from the first
                // gallery's. Higher gallery values come from extensions and are looked up by
                // command ID.
                galleryItem = (int)this.gallery - 1 + firstGalleryItem;
            }

            // Items are command indexes, so IndexOf finds the position; an item not in the list
            // yields -1 and clears the selection.
            this.comboGallery.SelectedIndex = this.comboGallery.Items.IndexOf(galleryItem);
            this.checkPointLabels.Checked = this.series.PointLabels.Visible;
            int markerShape = (int)this.series.MarkerShape;
            if (markerShape >= 0)
                this.comboMarkerShape.SelectedIndex = markerShape;

            // NumericUpDown throws when Value is outside its range, so the range is first widened
            // to hold the stored marker size.
            int markerSize = this.series.MarkerSize;
            if (markerSize < this.numericMarkerSize.Minimum)
                this.numericMarkerSize.Minimum = markerSize;
            else if (markerSize > this.numericMarkerSize.Maximum)
                this.numericMarkerSize.Maximum = markerSize;

            this.numericMarkerSize.Value = markerSize;
            this.numericGapWidth.Value = 100 - this.series.Volume;
            this.barShape = this.series.BarShape;
            // Shape 0 checks the narrow radio, Cone checks the cone radio, and any other value
            // checks the wide radio.
            if ((int)this.barShape == 0)
                this.radioBarShapeNarrow.Checked = true;
            else if (this.barShape != BarShape.Cone)
                this.radioBarShapeWide.Checked = true;
            else
                this.radioBarShapeCone.Checked = true;

            // Changing the gallery needs a different chart permission for all series than for a
            // single series.
            this.comboGallery.Enabled = this.chart.IsChangeAllowed(this.seriesIndex == -1 ? (AllowChanges)4 : (AllowChanges)8);
            SetComponentAvailability();
            UpdateFillControls();
            UpdateBorderControls();
        }

        /// <summary>
        /// The marker group shows for marker galleries and the bar group only for cylinder
        /// galleries without markers. Pen galleries show the use-border check box, disable the
        /// border check box and title the group Line unless use-border is checked.
        /// </summary>
        private void SetComponentAvailability()
        {
            UpdateGalleryProperties();
            this.oneSeries = (this.galleryProps & GalleryProp.OneSeries) != 0;
            bool marker = (this.galleryProps & GalleryProp.Marker) != 0;
            bool cylinder = (this.galleryProps & GalleryProp.Cylinder) != 0;
            bool needPen = (this.galleryProps & GalleryProp.NeedPen) != 0;
            this.groupMarker.Visible = marker;
            this.groupBar.Visible = marker ? false : cylinder;
            this.checkUseBorderForLines.Visible = needPen;
            if (needPen)
            {
                this.checkBorder.Enabled = false;
                this.groupBorder.Text = this.ambient.GetStringFromTable(this.checkUseBorderForLines.Checked ? "Border" : "Line");
            }
            else
            {
                this.checkBorder.Enabled = true;
                this.groupBorder.Text = this.ambient.GetStringFromTable("Border");
            }

            UpdateBorderControls();
        }

        /// <summary>
        /// Built-in galleries up to 20 get their type from AllSeries with the gallery value as
        /// index; higher values come from the extensions, which also return the index passed to
        /// GetProperties.
        /// </summary>
        private void UpdateGalleryProperties()
        {
            IGalleryType galleryType;
            int galleryIndex;
            if ((int)this.gallery <= 20)
            {
                IGalleryTypeEx galleryTypeEx;
                this.chart.AllSeries.CreateGalleryType(this.gallery, out galleryType, out galleryTypeEx);
                galleryIndex = (int)this.gallery;
            }
            else
            {
                galleryType = this.chart.Extensions.GetGalleryType((int)this.gallery, out galleryIndex);
            }

            this.galleryProps = galleryType.GetProperties(galleryIndex);
        }

        /// <summary>
        /// Every fill control needs a single series and a gallery without OneSeries. Pattern needs
        /// Monochrome or Pattern mode, fill color any mode but Monochrome, and alternate color
        /// Pattern or Gradient.
        /// </summary>
        private void UpdateFillControls()
        {
            this.comboPattern.Enabled = this.seriesIndex >= 0 && (this.fillMode == FillMode.Monochrome || this.fillMode == FillMode.Pattern) && !this.oneSeries;
            this.comboFillColor.Enabled = this.seriesIndex >= 0 && this.fillMode != FillMode.Monochrome && !this.oneSeries;
            this.comboAlternateColor.Enabled = this.seriesIndex >= 0 && (this.fillMode == FillMode.Pattern || this.fillMode == FillMode.Gradient) && !this.oneSeries;
        }

        /// <summary>
        /// Effect and color apply only while editing the border, not a separate line; color also
        /// needs effect None, because other effects take their color from the fill color in
        /// CreateBorderPen.
        /// </summary>
        private void UpdateBorderControls()
        {
            bool borderVisible = this.checkBorder.Checked;
            bool usesLine = (this.galleryProps & GalleryProp.NeedPen) != 0 && !this.checkUseBorderForLines.Checked;
            this.comboBorderEffect.Enabled = borderVisible && !usesLine;
            this.comboBorderColor.Enabled = borderVisible && !usesLine && this.borderEffect == BorderEffect.None;
            this.comboBorderWeight.Enabled = borderVisible;
            this.comboBorderStyle.Enabled = borderVisible;
        }

        /// <summary>
        /// Disabled combos draw the control color; selected items get the translucent highlight.
        /// </summary>
        private void DrawItemBackground(object sender, DrawItemEventArgs e)
        {
            Brush background;
            if (((Control)sender).Enabled)
                background = (e.State & DrawItemState.Selected) != 0 ? this.selectionBrush : SystemBrushes.Window;
            else
                background = SystemBrushes.Control;
            e.Graphics.FillRectangle(background, e.Bounds);
        }

        private void comboBorderEffect_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItemBackground(sender, e);
            if (e.Index < 0)
                return;
            // The item text is an enum name, looked up in the string table for display.
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(this.ambient.GetStringFromTable(this.comboBorderEffect.Items[e.Index].ToString()), e.Font, SystemBrushes.WindowText, e.Bounds, format);
        }

        private void comboPattern_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItemBackground(sender, e);
            if (e.Index < 0)
                return;

            // Monochrome previews hatch black on white; other modes use the pending fill and
            // alternate colors.
            HatchStyle style = (HatchStyle)(e.Index % 53);
            Brush brush = new HatchBrush(style,
                this.fillMode == FillMode.Monochrome ? Color.Black : this.fillColor,
                this.fillMode == FillMode.Monochrome ? Color.White : this.alternateColor);
            Rectangle bounds = e.Bounds;
            bounds.Inflate(-3, -3);
            e.Graphics.FillRectangle(brush, bounds);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, bounds);
            brush.Dispose();
        }

        /// <summary>
        /// Effect 0 draws in the pending border color; any other effect derives its color from the
        /// fill color, or from black when the fill is empty.
        /// </summary>
        private Pen CreateBorderPen(int width, DashStyle style)
        {
            Color color = this.fillColor;
            if (color.IsEmpty)
                color = Color.Black;

            if ((int)this.borderEffect == 0)
                color = this.borderColor;
            else
                color = PersistenceHelper.GetEffectColor(this.borderEffect, color);

            Pen pen = new Pen(color, width);
            pen.DashStyle = style;
            return pen;
        }

        private void comboBorderStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItemBackground(sender, e);
            // The item index is used as the dash style, matching the cast Reset applies.
            Pen pen = CreateBorderPen(2, (DashStyle)e.Index);
            int y = (e.Bounds.Y + e.Bounds.Bottom) / 2;
            e.Graphics.DrawLine(pen, e.Bounds.X + 2, y, e.Bounds.Right - 2, y);
            pen.Dispose();
        }

        private void comboBorderWeight_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItemBackground(sender, e);
            // A pen width of index plus one matches the width Reset stores for that index.
            Pen pen = CreateBorderPen(e.Index + 1, DashStyle.Solid);
            int y = (e.Bounds.Y + e.Bounds.Bottom) / 2;
            e.Graphics.DrawLine(pen, e.Bounds.X + 2, y, e.Bounds.Right - 2, y);
            pen.Dispose();
        }

        private void comboMarkerShape_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItemBackground(sender, e);
            if (e.Index < 0)
                return;

            Brush brush = new SolidBrush(this.fillColor);
            Pen pen = CreateBorderPen(1, DashStyle.Solid);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The marker is centered in the item with radius half the height minus 2; a 16-pixel
            // item gives radius 6.
            MarkerPainter.DrawMarkerShape(new GraphicsEx(e.Graphics),
                e.Bounds.X + e.Bounds.Width / 2,
                e.Bounds.Y + e.Bounds.Height / 2,
                e.Bounds.Height / 2 - 2,
                (MarkerShape)e.Index,
                brush, pen, pen, false, null, null, this.fillColor);
            pen.Dispose();
            brush.Dispose();
        }

        private void comboSelectionCommitted_OnGalleryChanged(object sender, EventArgs e)
        {
            // Items outside the built-in block are extension galleries named by command ID; inside
            // it, item 12 with firstGalleryItem 10 gives gallery 3.
            int item = (int)this.comboGallery.SelectedItem;
            // Items outside the built-in galleries' are extension galleries identified through
            // the command collection; items inside invert the mapping in TransferGalleryVars.
            if (item < firstGalleryItem || item > firstGalleryItem + 19)
            {
                ICommandCollection commands = this.chart.Commands;
                this.gallery = (Gallery)commands.GetCommandFromIndex(item).ID;
            }
            else
            {
                this.gallery = (Gallery)(item - firstGalleryItem + 1);
            }

            // Only the panel state changes here; the chart sees the new gallery when Reset runs.
            SetComponentAvailability();
            UpdateFillControls();
        }

        private void comboScheme_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The scheme index is cast to FillMode, the same mapping TransferGalleryVars uses to
            // select it.
            this.fillMode = (FillMode)this.comboScheme.SelectedIndex;
            UpdateFillControls();
        }

        private void btnBorderEffect_clicked(object sender, EventArgs e)
        {
            // Every preview drawn with CreateBorderPen is repainted, since the effect changes its
            // color.
            this.borderEffect = (BorderEffect)this.comboBorderEffect.SelectedIndex;
            this.comboMarkerShape.Invalidate();
            this.comboBorderWeight.Invalidate();
            this.comboBorderStyle.Invalidate();
            UpdateBorderControls();
        }

        private void comboFillColor_MouseMessage(object sender, EventArgs e)
        {
            // A non-negative id is a palette index whose color keeps the current alpha; otherwise
            // GroupIndex is read as a full ARGB value.
            int paletteIndex = this.comboFillColor.SelectedId();
            if (paletteIndex >= 0)
                this.fillColor = Color.FromArgb(this.fillColor.A, this.ambient.GetPaletteColor(paletteIndex));
            else
                this.fillColor = Color.FromArgb(this.comboFillColor.GroupIndex());

            this.comboPattern.Invalidate();
            this.comboMarkerShape.Invalidate();
            this.comboBorderWeight.Invalidate();
            this.comboBorderStyle.Invalidate();
        }

        private void comboAlternateColor_MouseMessage(object sender, EventArgs e)
        {
            int paletteIndex = this.comboAlternateColor.SelectedId();
            // Only the pattern preview uses the alternate color, so it alone is repainted.
            if (paletteIndex >= 0)
                this.alternateColor = Color.FromArgb(this.alternateColor.A, this.ambient.GetPaletteColor(paletteIndex));
            else
                this.alternateColor = Color.FromArgb(this.comboAlternateColor.GroupIndex());

            this.comboPattern.Invalidate();
        }

        private void comboBorderColor_MouseMessage(object sender, EventArgs e)
        {
            // Same palette or ARGB rule as the fill color; the marker, weight and style previews
            // repaint with the new color.
            int paletteIndex = this.comboBorderColor.SelectedId();
            if (paletteIndex >= 0)
                this.borderColor = Color.FromArgb(this.borderColor.A, this.ambient.GetPaletteColor(paletteIndex));
            else
                this.borderColor = Color.FromArgb(this.comboBorderColor.GroupIndex());

            this.comboMarkerShape.Invalidate();
            this.comboBorderWeight.Invalidate();
            this.comboBorderStyle.Invalidate();
        }

        /// <summary>
        /// Turning the border off disables all weight, style, color and effect choices.
        /// </summary>
        private void checkBorder_CheckedChanged(object sender, EventArgs e)
        {
            UpdateBorderControls();
        }

        /// <summary>
        /// Switching between editing line and border retitles the group and changes which border
        /// controls are enabled.
        /// </summary>
        private void checkUseBorderForLines_CheckedChanged(object sender, EventArgs e)
        {
            SetComponentAvailability();
        }
    }
}
