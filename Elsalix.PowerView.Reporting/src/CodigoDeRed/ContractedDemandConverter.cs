/*
 * Limits the settings grid's NominalVoltage property to a fixed drop-down of the eleven
 * NominalVoltageEnum values. Both overrides return true, so standard values are supported and the
 * list is exclusive: the grid offers these choices rather than free text.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    public class ContractedDemandConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // List order sets the drop-down order, highest voltage first. A new enum member must
            // also be added here to become selectable.
            return new StandardValuesCollection(new List<CodigoDeRedReportSettings.NominalVoltageEnum>
            {
                CodigoDeRedReportSettings.NominalVoltageEnum.U400,
                CodigoDeRedReportSettings.NominalVoltageEnum.U230,
                CodigoDeRedReportSettings.NominalVoltageEnum.U161,
                CodigoDeRedReportSettings.NominalVoltageEnum.U138,
                CodigoDeRedReportSettings.NominalVoltageEnum.U115,
                CodigoDeRedReportSettings.NominalVoltageEnum.U85,
                CodigoDeRedReportSettings.NominalVoltageEnum.U69,
                CodigoDeRedReportSettings.NominalVoltageEnum.U345,
                CodigoDeRedReportSettings.NominalVoltageEnum.U23,
                CodigoDeRedReportSettings.NominalVoltageEnum.U13_8,
                CodigoDeRedReportSettings.NominalVoltageEnum.U5
            });
        }
    }
}
