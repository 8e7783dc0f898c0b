using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

#if EMIT_NAMESPACE_WARNING
#pragma warning disable 1591
#endif
namespace DravoTec.WinForms.Internal.UI
{
    internal class ChartTabPage : System.Windows.Forms.TabPage
    {
        public virtual void Reset()
        {
        }

        public virtual bool IsValid()
        {
            return true;
        }

        public virtual void Bind(object owner, IUIObject uiObject, SettingsDialog dialog)
        {
        }
    }

    internal sealed class AxisSettingsPanel : ChartTabPage
    {
        private ResourceSet resources;
        private Chart chart;
        private IAmbient ambient;
        private Axis axis;
        private GroupBox gridlinesGroup;
        private Label tickmarkLabel;
        private Label gridColorLabel;
        private Label gridStyleLabel;
        private Label gridWeightLabel;
        private CommandDropDown gridColorCombo;
        private ComboBox tickmarkCombo;
        private ComboBox gridStyleCombo;
        private ComboBox gridWeightCombo;
        private CheckBox gridlinesCheck;
        private TextBox stepText;
        private Label stepLabel;
        private Label minLabel;
        private TextBox minText;
        private Label maxLabel;
        private TextBox maxText;
        private Label decimalsLabel;
        private NumericUpDown decimalsUpDown;
        private Label formatLabel;
        private ComboBox formatCombo;
        private CheckBox interlacedCheck;
        private CheckBox twoLevelsCheck;
        private ComboBox labelAngleCombo;
        private Label labelAngleLabel;
        private CheckBox logCheck;
        private CommandDropDown interlacedColorCombo;
        private GroupBox labelsGroup;
        private Label interlacedColorLabel;
        private GroupBox scaleGroup;
        private Brush highlightBrush;
        private Color gridColor;
        private ValueFormat editFormat;

        public AxisSettingsPanel(ResourceSet resources)
        {
            this.resources = resources;
        }

        public override void Bind(object owner, IUIObject uiObject, SettingsDialog dialog)
        {
            this.chart = (Chart)owner;
            this.ambient = this.chart;
            Axis selected = uiObject as Axis;
            this.axis = ((selected == null) ? this.chart.AxisY : selected);
            this.Text = this.ambient.GetStringFromTable(this.axis.YAxis ? "YAxis" : "XAxis");
        }

        public override bool IsValid()
        {
            return true;
        }

        protected override void OnVisibleChanged(EventArgs ev)
        {
            if (this.Visible)
            {
                if (this.Controls.Count == 0)
                {
                    this.CreateControls();
                }
            }
            base.OnVisibleChanged(ev);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (this.highlightBrush != null)
            {
                this.highlightBrush.Dispose();
            }
        }

        private void CreateControls()
        {
            if (this.highlightBrush == null)
            {
                this.highlightBrush = new SolidBrush(Color.FromArgb(64, SystemColors.Highlight.R, SystemColors.Highlight.G, SystemColors.Highlight.B));
            }
            ResourceContext context = new ResourceContext(this.resources, typeof(AxisSettingsPanel));
            CommandCollection commands = this.chart.Commands;
            this.SuspendLayout();
            this.tickmarkLabel = SettingsDialog.CreateLabel(context, "lbTickmark");
            this.gridColorLabel = SettingsDialog.CreateLabel(context, "lbGridColor");
            this.gridStyleLabel = SettingsDialog.CreateLabel(context, "lbGridStyle");
            this.gridWeightLabel = SettingsDialog.CreateLabel(context, "lbGridWeight");
            this.tickmarkCombo = SettingsDialog.CreateComboBox(context, "cbTickmark");
            this.gridColorCombo = SettingsDialog.CreateCommandPanel(context, "cbGridColor", commands, 19, this.axis.Grids.Major.Color.ToArgb());
            this.gridStyleCombo = SettingsDialog.CreateComboBox(context, "cbGridStyle");
            this.gridWeightCombo = SettingsDialog.CreateComboBox(context, "cbGridWeight");
            this.gridlinesCheck = SettingsDialog.CreateCheckBox(context, "checkGridlines");
            this.interlacedCheck = SettingsDialog.CreateCheckBox(context, "checkInterlaced");
            this.interlacedColorLabel = SettingsDialog.CreateLabel(context, "lbInterlacedColor");
            this.interlacedColorCombo = SettingsDialog.CreateCommandPanel(context, "cbInterlacedColor", commands, 19, this.axis.Grids.InterlacedColor.ToArgb());
            this.gridlinesGroup = SettingsDialog.CreateGroupBox(context, "groupGridlines", new Control[]
            {
                this.gridlinesCheck,
                this.tickmarkLabel,
                this.tickmarkCombo,
                this.gridColorLabel,
                this.gridColorCombo,
                this.gridStyleLabel,
                this.gridStyleCombo,
                this.gridWeightLabel,
                this.gridWeightCombo,
                this.interlacedCheck,
                this.interlacedColorLabel,
                this.interlacedColorCombo
            });
            this.stepLabel = SettingsDialog.CreateLabel(context, "lbStep");
            this.minLabel = SettingsDialog.CreateLabel(context, "lbMin");
            this.maxLabel = SettingsDialog.CreateLabel(context, "lbMax");
            this.formatLabel = SettingsDialog.CreateLabel(context, "lbFormat");
            this.decimalsLabel = SettingsDialog.CreateLabel(context, "lbDecimals");
            this.stepText = SettingsDialog.CreateTextBox(context, "textStep");
            this.minText = SettingsDialog.CreateTextBox(context, "textMin");
            this.maxText = SettingsDialog.CreateTextBox(context, "textMax");
            this.decimalsUpDown = SettingsDialog.CreateNumericUpDown(context, "udDecimals");
            this.formatCombo = SettingsDialog.CreateComboBox(context, "cbFormat");
            this.logCheck = SettingsDialog.CreateCheckBox(context, "checkLog");
            this.scaleGroup = SettingsDialog.CreateGroupBox(context, "groupScale", new Control[]
            {
                this.stepLabel,
                this.stepText,
                this.minLabel,
                this.minText,
                this.maxLabel,
                this.maxText,
                this.decimalsLabel,
                this.decimalsUpDown,
                this.formatLabel,
                this.formatCombo,
                this.logCheck
            });
            this.twoLevelsCheck = SettingsDialog.CreateCheckBox(context, "check2Levels");
            this.labelAngleCombo = SettingsDialog.CreateComboBox(context, "cbLabelAngle");
            this.labelAngleLabel = SettingsDialog.CreateLabel(context, "lbLabelAngle");
            this.labelsGroup = SettingsDialog.CreateGroupBox(context, "groupLabels", new Control[]
            {
                this.twoLevelsCheck,
                this.labelAngleLabel,
                this.labelAngleCombo
            });
            PersistenceHelper.EnumToCombo(this.gridStyleCombo, typeof(DashStyle));
            this.gridStyleCombo.Items.RemoveAt(this.gridStyleCombo.Items.Count - 1);
            ComboBoxFiller.Fill(this.gridWeightCombo, 1, 5);
            PersistenceHelper.EnumToCombo(this.tickmarkCombo, typeof(TickMark));
            ComboBoxFiller.Fill(this.labelAngleCombo, this.ambient, "Label{0}", 3);
            this.gridStyleCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.gridWeightCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.formatCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.labelAngleCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.tickmarkCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.gridStyleCombo.DrawItem += new DrawItemEventHandler(this.DrawGridStyleItem);
            this.gridWeightCombo.DrawItem += new DrawItemEventHandler(this.DrawGridWeightItem);
            this.formatCombo.DrawItem += new DrawItemEventHandler(this.DrawFormatItem);
            this.formatCombo.SelectedIndexChanged += new EventHandler(this.OnFormatSelected);
            this.labelAngleCombo.DrawItem += new DrawItemEventHandler(this.DrawLabelAngleItem);
            this.tickmarkCombo.DrawItem += new DrawItemEventHandler(this.DrawTickmarkItem);
            this.gridColorCombo.AddSelectedChanged(new EventHandler(this.OnGridColorChanged));
            this.interlacedCheck.CheckedChanged += new EventHandler(this.OnInterlacedCheckedChanged);
            this.decimalsUpDown.ValueChanged += new EventHandler(this.OnDecimalsChanged);
            this.Controls.AddRange(new Control[]
            {
                this.gridlinesGroup,
                this.scaleGroup,
                this.labelsGroup
            });
            this.LoadSettings();
            this.ResumeLayout(false);
        }

        public override void Reset()
        {
            int paletteIndex;
            Color color;
            if (this.gridColor != this.axis.Grids.Major.Color)
            {
                this.axis.Grids.Major.Color = this.gridColor;
            }
            paletteIndex = this.interlacedColorCombo.SelectedId();
            if (paletteIndex < 0)
            {
                color = Color.FromArgb(this.interlacedColorCombo.GroupIndex());
            }
            else
            {
                color = Color.FromArgb((int)this.axis.Grids.InterlacedColor.A, this.ambient.GetPaletteColor(paletteIndex));
            }
            if (color != this.axis.Grids.InterlacedColor)
            {
                this.axis.Grids.InterlacedColor = color;
            }
            GridLine major = this.axis.Grids.Major;
            major.TickMark = (TickMark)this.tickmarkCombo.SelectedIndex;
            major.Style = (DashStyle)this.gridStyleCombo.SelectedIndex;
            major.Width = (short)(this.gridWeightCombo.SelectedIndex + 1);
            major.Visible = this.gridlinesCheck.Checked;
            this.axis.Grids.Interlaced = this.interlacedCheck.Checked;
            this.axis.Staggered = this.twoLevelsCheck.Checked;
            ValueFormat valueFormat = this.axis.LabelsFormat;
            valueFormat.Decimals = this.editFormat.Decimals;
            valueFormat.Format = this.editFormat.Format;
            RepaintFlags repaintFlags = (RepaintFlags)0x1F1020 | this.ApplyScale();
            if (this.logCheck.CheckState != CheckState.Indeterminate)
            {
                this.axis.LogBase = ((this.logCheck.CheckState == CheckState.Checked) ? 10.0 : 0.0);
            }
            int angleIndex = this.labelAngleCombo.SelectedIndex;
            this.axis.LabelAngle = ((short)((angleIndex != 0) ? ((angleIndex != 1) ? 45 : 90) : 0));
            this.chart.InvalidateComponents(repaintFlags);
        }

        private void LoadSettings()
        {
            GridLine major = this.axis.Grids.Major;
            this.gridColor = major.Color;
            this.tickmarkCombo.SelectedIndex = (int)major.TickMark;
            this.gridStyleCombo.SelectedIndex = (int)major.Style;
            this.gridWeightCombo.SelectedIndex = major.Width - 1;
            this.gridlinesCheck.Checked = major.Visible;
            this.interlacedCheck.Checked = this.axis.Grids.Interlaced;
            this.twoLevelsCheck.Checked = this.axis.Staggered;
            this.editFormat = this.axis.LabelsFormat.Copy();
            ValueFormat labelsFormat = this.axis.LabelsFormat;
            if (labelsFormat.IsDateTime)
            {
                ComboBoxFiller.Fill(this.formatCombo, 5, 8);
            }
            else
            {
                ComboBoxFiller.Fill(this.formatCombo, 0, 4);
            }
            this.formatCombo.SelectedIndexChanged -= new EventHandler(this.OnFormatSelected);
            this.formatCombo.SelectedIndex = (labelsFormat.IsDateTime ? ((int)labelsFormat.Format - 5) : (int)labelsFormat.Format);
            this.formatCombo.SelectedIndexChanged += new EventHandler(this.OnFormatSelected);
            this.RefreshScale();
            this.decimalsUpDown.Enabled = !labelsFormat.IsDateTime;
            this.decimalsUpDown.Value = labelsFormat.Decimals;
            this.logCheck.Enabled = this.chart.IsChangeAllowed(DravoTec.WinForms.AllowChanges.LogarithmicScale);
            this.logCheck.CheckState = ((this.axis.LogBase == 0.0) ? CheckState.Unchecked : ((this.axis.LogBase == 10.0) ? CheckState.Checked : CheckState.Indeterminate));
            this.logCheck.ThreeState = (this.logCheck.CheckState == CheckState.Indeterminate);
            int labelAngle = this.axis.LabelAngle;
            this.labelAngleCombo.SelectedIndex = ((labelAngle == 0) ? 0 : ((labelAngle == 90) ? 1 : 2));
            this.stepText.Enabled = this.chart.IsChangeAllowed(DravoTec.WinForms.AllowChanges.AxisStep);
            bool enabled = this.chart.IsChangeAllowed(DravoTec.WinForms.AllowChanges.AxisScale);
            this.minText.Enabled = enabled;
            this.maxText.Enabled = enabled;
            this.UpdateInterlacedColorState();
        }

        private RepaintFlags ApplyScale()
        {
            double min = double.MaxValue;
            double max = -1.79769313486231E+308;
            double step = 0.0;
            this.ReadScale(ref min, ref max, ref step);
            if (step != double.MaxValue)
            {
                this.axis.Step = step;
            }
            if (min != double.MaxValue && max != -1.79769313486231E+308)
            {
                this.axis.Min = min;
                this.axis.Max = max;
                return default(RepaintFlags);
            }
            if (!this.axis.AutoScale)
            {
                this.axis.AutoScale = true;
                return (RepaintFlags)0x200000;
            }
            return default(RepaintFlags);
        }

        private void ReadScale(ref double min, ref double max, ref double step)
        {
            string stringFromTable = this.ambient.GetStringFromTable("Auto");
            double scaleUnit = this.axis.ScaleUnit;
            try
            {
                string maxInput = this.maxText.Text;
                if (maxInput.Length != 0 && string.Compare(maxInput, stringFromTable, true, this.editFormat.Culture) != 0)
                {
                    max = this.editFormat.Parse(maxInput) * scaleUnit;
                }
            }
            catch (FormatException)
            {
            }
            try
            {
                string minInput = this.minText.Text;
                if (minInput.Length != 0 && string.Compare(minInput, stringFromTable, true, this.editFormat.Culture) != 0)
                {
                    min = this.editFormat.Parse(minInput) * scaleUnit;
                }
            }
            catch (FormatException)
            {
            }
            try
            {
                string stepInput = this.stepText.Text;
                if (stepInput.Length != 0 && string.Compare(stepInput, stringFromTable, true, this.editFormat.Culture) != 0)
                {
                    if (!this.editFormat.IsDateTime)
                    {
                        step = this.editFormat.Parse(stepInput) * scaleUnit;
                    }
                    else if (this.editFormat.IsTime)
                    {
                        TimeSpan timeSpan = TimeSpan.Parse(stepInput);
                        double totalDays = timeSpan.TotalDays;
                        step = totalDays * scaleUnit;
                    }
                    else
                    {
                        double totalDays;
                        totalDays = int.Parse(stepInput, this.editFormat.Culture);
                        step = totalDays * scaleUnit;
                    }
                }
                else
                {
                    step = 0.0;
                }
            }
            catch (FormatException)
            {
            }
        }

        private void RefreshScale()
        {
            double max;
            double min;
            if (this.axis.AutoScale)
            {
                max = -1.79769313486231E+308;
                min = double.MaxValue;
            }
            else
            {
                min = this.axis.Min;
                max = this.axis.Max;
            }
            this.ShowScale(min, max, this.axis.Step);
        }

        private void ShowScale(double min, double max, double step)
        {
            if (!this.editFormat.IsDateTime)
            {
                this.stepText.Text = this.FormatScaleValue(Math.Abs(step), step <= 0.0, this.editFormat);
            }
            else if (step <= 0.0)
            {
                this.stepText.Text = this.FormatScaleValue(0.0, true, null);
            }
            else if (this.editFormat.IsTime)
            {
                this.stepText.Text = new TimeSpan((long)(step * 24.0 * 3600.0 * 10000000.0)).ToString();
            }
            else
            {
                this.stepText.Text = ((int)step).ToString(this.chart.Culture);
            }
            this.minText.Text = this.FormatScaleValue(min, min == double.MaxValue, this.editFormat);
            this.maxText.Text = this.FormatScaleValue(max, max == -1.79769313486231E+308, this.editFormat);
        }

        private void ChangeFormat(AxisFormat format)
        {
            double min = double.MaxValue;
            double max = -1.79769313486231E+308;
            double step = 0.0;
            this.ReadScale(ref min, ref max, ref step);
            this.editFormat.Format = format;
            this.ShowScale(min, max, step);
        }

        private void UpdateInterlacedColorState()
        {
            this.interlacedColorCombo.Enabled = this.interlacedCheck.Checked;
        }

        private string FormatScaleValue(double value, bool isAuto, ValueFormat format)
        {
            if (!isAuto)
            {
                return format.FormatValue(value / this.axis.ScaleUnit);
            }
            return this.ambient.GetStringFromTable("Auto");
        }

        private void DrawItemBackground(object sender, DrawItemEventArgs e)
        {
            e.Graphics.FillRectangle((!((Control)sender).Enabled) ? SystemBrushes.Control : (((e.State & DrawItemState.Selected) == DrawItemState.None) ? SystemBrushes.Window : this.highlightBrush), e.Bounds);
        }

        private void DrawGridStyleItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItemBackground(sender, e);
            Pen pen = new Pen(this.gridColor, 2f);
            pen.DashStyle = (DashStyle)e.Index;
            int middleY = (e.Bounds.Y + e.Bounds.Bottom) / 2;
            e.Graphics.DrawLine(pen, e.Bounds.X + 2, middleY, e.Bounds.Right - 2, middleY);
            pen.Dispose();
        }

        private void DrawGridWeightItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItemBackground(sender, e);
            Pen pen = new Pen(this.gridColor, (float)(e.Index + 1));
            int middleY = (e.Bounds.Y + e.Bounds.Bottom) / 2;
            e.Graphics.DrawLine(pen, e.Bounds.X + 2, middleY, e.Bounds.Right - 2, middleY);
            pen.Dispose();
        }

        private void OnGridColorChanged(object sender, EventArgs e)
        {
            int paletteIndex = this.gridColorCombo.SelectedId();
            Color color;
            if (paletteIndex < 0)
            {
                color = Color.FromArgb(this.gridColorCombo.GroupIndex());
            }
            else
            {
                color = Color.FromArgb((int)this.gridColor.A, this.ambient.GetPaletteColor(paletteIndex));
            }
            this.gridColor = color;
            this.gridWeightCombo.Invalidate();
            this.gridStyleCombo.Invalidate();
        }

        private void DrawFormatItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItemBackground(sender, e);
            if (e.Index < 0)
                return;
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            AxisFormat axisFormat = (AxisFormat)this.formatCombo.Items[e.Index];
            e.Graphics.DrawString(this.ambient.GetStringFromTable(axisFormat.ToString()), e.Font, SystemBrushes.WindowText, e.Bounds, stringFormat);
        }

        private void DrawLabelAngleItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItemBackground(sender, e);
            if (e.Index < 0)
                return;
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(this.labelAngleCombo.Items[e.Index].ToString(), e.Font, SystemBrushes.WindowText, e.Bounds, stringFormat);
        }

        private void DrawTickmarkItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItemBackground(sender, e);
            if (e.Index < 0)
                return;
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(this.ambient.GetStringFromTable(this.tickmarkCombo.Items[e.Index].ToString()), e.Font, SystemBrushes.WindowText, e.Bounds, stringFormat);
        }

        private void OnInterlacedCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateInterlacedColorState();
        }

        private void OnDecimalsChanged(object sender, EventArgs e)
        {
            this.editFormat.Decimals = Convert.ToInt16(this.decimalsUpDown.Value, this.chart.Culture);
            this.ChangeFormat(this.editFormat.Format);
        }

        private void OnFormatSelected(object sender, EventArgs e)
        {
            this.ChangeFormat((AxisFormat)this.formatCombo.Items[this.formatCombo.SelectedIndex]);
        }
    }
}
#if EMIT_NAMESPACE_WARNING
#pragma warning restore 1591
#endif
