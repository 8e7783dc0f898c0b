/*
 * A number box with a checkbox where zero means off, keeping both in step. Values are clamped to
 * the Init range except zero; unchecking saves the value and writes zero, rechecking restores it,
 * and each toggle is written to the source bound to the inner NumericUpDown.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Controls
{
    public class NumericWithDisable : UserControl
    {
        private decimal _minimum;
        private decimal _maximum = decimal.MaxValue;
        /// <summary>
        /// Value saved at the last uncheck; while it is still 0, enabling starts from 1 instead.
        /// </summary>
        private decimal _oldValue;

        private System.ComponentModel.IContainer components;
        private NumericUpDown nudValue;
        private CheckBox cbEnable;
        private Label lblUnit;

        /// <summary>
        /// Hides UserControl.DataBindings so a binding on "Value" attaches to the inner
        /// NumericUpDown; cbEnable_CheckedChanged looks the binding up through this property.
        /// </summary>
        public new System.Windows.Forms.ControlBindingsCollection DataBindings => nudValue.DataBindings;

        public NumericWithDisable()
        {
            InitializeComponent();

            // The inner control's own bounds are 0 and decimal.MaxValue so it accepts 0 even when
            // the configured minimum is higher; the configured limits are applied in
            // GetLegitValue.
            nudValue.Maximum = decimal.MaxValue;
            nudValue.Minimum = 0;
            nudValue.ValueChanged += NudValueOnValueChanged;
            nudValue.MouseWheel += NudValue_MouseWheel;
            nudValue.LostFocus += NudValueOnLostFocus;
        }

        private void NudValueOnLostFocus(object sender, EventArgs e)
        {
            cbEnable.Checked = nudValue.Value != 0;
        }

        private void NudValue_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Clamps to the range from Init but keeps 0 as the off value: with 5 to 100, 3 gives 5,
        /// 150 gives 100 and 0 stays 0.
        /// </summary>
        private decimal GetLegitValue(decimal newValue)
        {
            decimal retVal = newValue;

            if (newValue > _maximum)
            {
                retVal = _maximum;
            }
            else if (newValue < _minimum && newValue != 0)
            {
                retVal = _minimum;
            }
            else if (newValue == 0)
            {
                retVal = 0;
            }

            return retVal;
        }

        private void NudValueOnValueChanged(object sender, EventArgs eventArgs)
        {
            decimal newValue = ((NumericUpDown)sender).Value;
            decimal legitValue = GetLegitValue(newValue);

            if (legitValue != newValue)
            {
                nudValue.Value = legitValue;
            }

            cbEnable.Checked = (legitValue != 0);
        }

        public void Init(Range<double> range, Unit unit)
        {
            _minimum = Convert.ToDecimal(range.From);
            _maximum = Convert.ToDecimal(range.To);

            // As in GetLegitValue, zero is let through here. A current 0 stays 0 and the checkbox
            // stays off.
            if (nudValue.Value < _minimum && nudValue.Value != 0)
            {
                nudValue.Value = _minimum;
            }

            if (nudValue.Value > _maximum)
            {
                nudValue.Value = _maximum;
            }

            lblUnit.Text = Localization.GetUnit(unit, UnitPrefix.None);
        }


        private void cbEnable_CheckedChanged(object sender, EventArgs e)
        {
            nudValue.Enabled = cbEnable.Checked;

            // Unhooked so the values written below are not clamped again or fed back into
            // cbEnable.Checked while the toggle is in progress.
            nudValue.ValueChanged -= NudValueOnValueChanged;

            if (cbEnable.Checked)
            {
                // Restores the saved value, or 1 if none, then clamps it: with a minimum of 5 and
                // nothing saved, the box shows 5.
                decimal newValue = 1;

                if (_oldValue != 0.0m)
                {
                    newValue = _oldValue;
                }

                decimal legitValue = GetLegitValue(newValue);

                nudValue.Value = legitValue;
                nudValue.Focus();
            }
            else
            {
                _oldValue = nudValue.Value;
                nudValue.Value = 0;
            }

            // Pushes the new value to the bound source at once; this expects a binding on "Value"
            // to have been added.
            this.DataBindings["Value"].WriteValue();

            nudValue.ValueChanged += NudValueOnValueChanged;
        }

        public void SetBinding(Binding binding)
        {
            nudValue.DataBindings.Add(binding);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericWithDisable));
            this.nudValue = new NumericUpDown();
            this.cbEnable = new CheckBox();
            this.lblUnit = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
            this.SuspendLayout();
            // 
            // nudValue
            // 
            this.nudValue.DecimalPlaces = 3;
            resources.ApplyResources(this.nudValue, "nudValue");
            this.nudValue.Name = "nudValue";
            // 
            // cbEnable
            // 
            resources.ApplyResources(this.cbEnable, "cbEnable");
            this.cbEnable.Name = "cbEnable";
            this.cbEnable.UseVisualStyleBackColor = true;
            this.cbEnable.CheckedChanged += new EventHandler(this.cbEnable_CheckedChanged);
            // 
            // lblUnit
            // 
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            // 
            // NumericWithDisable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.cbEnable);
            this.Controls.Add(this.nudValue);
            this.Name = "NumericWithDisable";
            ((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
