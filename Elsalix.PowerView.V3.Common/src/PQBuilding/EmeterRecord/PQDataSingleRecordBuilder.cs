/*
 * Builds the header record for an energy-meter download from the instrument parameters and the
 * downloaded file's entry name. Create fills the entry number and file name, then has
 * BuildSettings fill a settings object it has already attached. It then parses the meter fields of
 * EMETER_PARAMS from text into a PQEmeterProperties. The wiring and frequency-sync helpers are
 * created once in the constructor and reused on every Create.
 */
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.EmeterRecord
{
    public class PQDataSingleRecordBuilder : IPQDataSingleRecordBuilder
    {
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        /// <summary>
        /// Supplied by the caller; BuildAll is invoked on every Create, and its output goes into
        /// that call's settings.
        /// </summary>
        private readonly PowerMasterClampDataBuilder _clampDataBuilder;

        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;

        public PQDataSingleRecordBuilder(ProjectUIF_PARAMS parameters, string fileEntryName, PowerMasterClampDataBuilder clampDataBuilder)
        {
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _clampDataBuilder = clampDataBuilder;

            _phaseWiringLogic = new PhaseWiringLogic();
            // Built once from the synchronization and connection values read at construction time.
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
        }

        /// <summary>
        /// The entry number comes from the file name, and Path.GetFileName drops any directory part
        /// for SDFileName. Settings are attached before BuildSettings fills them, which works
        /// because both refer to the same object.
        /// </summary>
        public PQDataSingleRecord Create()
        {
            PQDataSingleRecord result = new PQDataSingleRecord
            {
                PQRecordProperties =
                {
                    DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName),
                    SDFileName = Path.GetFileName(_fileEntryName)
                }
            };
            var settings = new PQRecordSetting();
            result.PQRecordProperties.ActualSettingsUsed = settings;
            BuildSettings(settings);
            var emeterParams = _parameters.EMETER_PARAMS;
            var emeterProp = new PQEmeterProperties();
            // These four parses ignore their success result, so an unparsable field still assigns
            // whatever the parse left in its out variable.
            emeterParams.ACCUMULATED_ENERGY.TryParseFloat(out var accumulatedEnergy);
            emeterProp.AccumulatedEnergy = accumulatedEnergy;
            emeterParams.CONSTANT.TryParseInt(out var constant);
            emeterProp.Constant = constant;
            emeterProp.MeasurementPlace = emeterParams.EMETER_INFO.MEASUREMENT_PLACE;
            emeterProp.NominalData = emeterParams.EMETER_INFO.NOMINAL_DATA;
            emeterProp.SerialNumber = emeterParams.EMETER_INFO.SERIAL_NUMBER;
            emeterParams.MEAS_NUM.TryParseInt(out var measurementsCount);
            emeterProp.MeasurementsCount = measurementsCount;
            emeterParams.MODE.TryParseInt(out var mode);
            // The cast keeps any integer, including one with no named EmeterMode member.
            emeterProp.Mode = (EmeterMode)mode;
            emeterParams.PULSES_NUM.TryParseInt(out var pulses);
            emeterProp.Pulses = pulses;
            // The ratio and SelectedQ fields are only assigned when parsing succeeds; otherwise
            // they keep their PQEmeterProperties defaults.
            if (emeterParams.CT_PRIM.TryParseInt(out var ctPrim))
            {
                emeterProp.CtRatioPrimary = ctPrim;
            }
            if (emeterParams.VT_PRIM.TryParseInt(out var vtPrim))
            {
                emeterProp.VtRatioPrimary = vtPrim;
            }
            if (emeterParams.CT_SEC.TryParseInt(out var ctSec))
            {
                emeterProp.CtRatioSecondary = ctSec;
            }
            if (emeterParams.VT_SEC.TryParseInt(out var vtSec))
            {
                emeterProp.VtRatioSecondary = vtSec;
            }
            if (emeterParams.SELECTED_Q.TryParseInt(out var selectedQ))
            {
                emeterProp.SelectedQ = (SelectedQ)selectedQ;
            }

            result.PQRecordProperties.EmeterProperties = emeterProp;
            result.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            // The GPS position object is assigned as it stands, with no conversion.
            result.PQRecordProperties.GpsPosition = this._parameters.gps_position;

            return result;
        }

        /// <summary>
        /// Fills the settings that the meter used: nominal frequency and voltage are parsed as
        /// doubles, and the phase wiring is mapped from the connection value.
        /// </summary>
        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out var frequency);
            _parameters.NOMINAL_VOLTAGE.TryParseDouble(out var nominalVoltage);

            actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);
            // Only four-wire wiring gets the Star3N configuration. Every other wiring gets
            // Unknown.
            actualSettingsUsed.WiringConfiguration = actualSettingsUsed.PhaseWiring == PhaseWiring.FourWire ? WiringConfiguration.Star3N : WiringConfiguration.Unknown;

            // AddRange appends to the settings' existing clamp list.
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampDataBuilder.BuildAll());
            actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();
            actualSettingsUsed.NominalVoltage = nominalVoltage;
            actualSettingsUsed.NominalFrequency = frequency;
            actualSettingsUsed.Customer = _parameters.cname;

            // When START_PRESSED_TIME is null, StartPressedTime keeps its PQRecordSetting default.
            if(this._parameters.EMETER_PARAMS.START_PRESSED_TIME!=null)
            actualSettingsUsed.StartPressedTime =
                            this._parameters.EMETER_PARAMS.START_PRESSED_TIME.ConvertTimeStructure();

        }
    }
}
