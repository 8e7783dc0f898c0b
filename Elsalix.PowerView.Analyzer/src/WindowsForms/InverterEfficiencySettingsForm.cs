using System;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Chooses how the inverter efficiency of a record is obtained: calculated from the powers or
    /// read from the sensor.
    /// </summary>
    public class InverterEfficiencySettingsForm : SimpleSettingsForm
    {
        private readonly ComboBox _type;

        public InverterEfficiencySettingsForm(InverterEfficiencyType inverterEfficiencyType)
            : base(Properties.Resources.InverterEfficiencyTitle)
        {
            _type = AddRow(Properties.Resources.InverterEfficiencyType, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            foreach (InverterEfficiencyType value in Enum.GetValues(typeof(InverterEfficiencyType)))
            {
                _type.Items.Add(value);
            }
            _type.SelectedItem = inverterEfficiencyType;
        }

        public InverterEfficiencyType InverterEfficiencyType => (InverterEfficiencyType)_type.SelectedItem;
    }
}
