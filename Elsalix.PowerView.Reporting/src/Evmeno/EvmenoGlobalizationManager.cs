/*
 * Supplies its GlobalizationManager base with fixed lists of globalized names: a list of text
 * names and an empty list of image names. The constructor only forwards the base name and culture
 * and adds no state of its own.
 */
using System.Globalization;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EvmenoGlobalizationManager : GlobalizationManager
    {
        /// <summary>
        /// A new array is built on each call, so a caller that changes the returned array doesn't
        /// change what later calls return. The entries are kept exactly as written, including the
        /// mix of English and Spanish names, the spelling "Intrument_name", and "Status" appearing
        /// twice. The base class receives them as they stand, so editing, reordering or removing an
        /// entry changes what it is given.
        /// </summary>
        public override string[] GetTextGlobalizedNames()
        {
            return new[]
            {
                "Name",
                "Company",
                "Address",
                "Phone",
                "Email",
                "NTCSE_Report",
                "Client",
                "Measurement",
                "Objective",
                "Site_description",
                "Start_time",
                "Stop_time",
                "Duration",
                "Connection",
                "Nominal_voltage",
                "Frequency",
                "NTCSE_Limits_and_Conditions",
                "Instrument",
                "Intrument_name",
                "Manufacturer",
                "Serial_Number",
                "Firmware_version",
                "Current_clamps",
                "Additional_equipment",
                "NTCSE_Compliance_summary",
                "Parameter",
                "Status",
                "Compensation",
                "Power_Frequency_Variations",
                "Variaciones_Subitas_Frecuencia",
                "Variaciones_Diarias_Frecuencia",
                "Supply_Voltage_Variations",
                "Flicker_Severity",
                "THD_Harmonic_Voltages",
                "Interrupts",
                "Total",
                "NTCSE_Detailed_Report",
                "Variaciones_Tension",
                "Session_number",
                "Unit_compensation",
                "Measured_quantity",
                "Operating_condition",
                "NTCSE_standard",
                "Requirements",
                "Measured",
                "Status",
                "Compensaciones_mala_calidad_tension",
                "Comp_USD",
                "Faulty_Intervals",
                "Consumed_energy_Ep",
                "Section_5_1_1",
                "Valores_Instantáneos_Frecuencia",
                "Nominal_frequency",
                "Section_5_2_1",
                "Consumed_energy_Eq",
                "VSF_Variaciones_Subitas_Frecuencia",
                "Section_5_2_2",
                "Max_Measured_VSF",
                "Number_faults_NVFS",
                "VDF_Variaciones_Diarias_Frecuencia",
                "per_day",
                "Number_of_faulty_days",
                "Max_Measured_VDF",
                "Faulty_Day",
                "Max_daily_demand_Pd",
                "Section_5_3_2",
                "95_of_interval",
                "Consumed_energy_Er",
                "Harmonics_voltage",
                "Measured_Vi",
                "Limit_Vi",
                "Harmonic",
                "Requirements_95_interval",
                "Consumed_energy_Ei",
                "Measured_method",
                "Criteria",
                "Section_6_1",
                "Limit",
                "Scheduled",
                "FactorK"

            };
        }

        /// <summary>
        /// There are no image names, so this returns an empty array rather than null, and callers
        /// can loop over it without a null check.
        /// </summary>
        public override string[] GetImageGlobalizedNames()
        {
            return new string[0];
        }

        /// <summary>
        /// Only forwards basename and culture to the base constructor; nothing else is set here.
        /// </summary>
        public EvmenoGlobalizationManager(string basename, CultureInfo culture)
            : base(basename, culture)
        {
        }
    }
}
