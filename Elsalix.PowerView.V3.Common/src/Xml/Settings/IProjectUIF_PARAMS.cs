/*
 * Declares a settings element as settable properties, nearly all raw strings, beside nested
 * element types for clamps, alarms, instrument data, signalling, start time and record, transient
 * and waveform record parameters. Since values stay strings, reading NOMINAL_VOLTAGE,
 * SYSTEM_FREQUENCY or any other number is left to the caller to parse. GetVoltageRatio returns a
 * pair of strings named voltageRatio and currentRatio.
 */
using System;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Settings
{
    public interface IProjectUIF_PARAMS
    {
        /// <summary>
        /// Five clamp properties, CLAMP_PH1 to CLAMP_PH3, CLAMP_PH and CLAMP_N, share the type
        /// ProjectUIF_PARAMSCLAMP_PH and differ only by name.
        /// </summary>
        ProjectUIF_PARAMSCLAMP_PH CLAMP_PH1 { get; set; }
        ProjectUIF_PARAMSCLAMP_PH CLAMP_PH2 { get; set; }
        ProjectUIF_PARAMSCLAMP_PH CLAMP_PH3 { get; set; }
        ProjectUIF_PARAMSCLAMP_PH CLAMP_PH { get; set; }
        ProjectUIF_PARAMSCLAMP_PH CLAMP_N { get; set; }
        /// <summary>
        /// These two names have getters only, so callers cannot assign them through this interface.
        /// </summary>
        string ParamsclampNName { get; }
        string ParamsclampPhName { get; }
        String CONNECTION { get; set; }
        String NOMINAL_VOLTAGE { get; set; }
        String SYSTEM_FREQUENCY { get; set; }
        String SYNCHRONIZATION { get; set; }
        String CLOCK_TYPE { get; set; }
        String SWELL { get; set; }
        String DIP { get; set; }
        String INTERRUPT { get; set; }
        String Dip_Hysteresis { get; set; }
        String Swell_Hysteresis { get; set; }
        String Interrupt_Hysteresis { get; set; }
        String RANGE_US { get; set; }
        String RANGE_IS { get; set; }
        String RANGE_IN { get; set; }
        String RANGE_I { get; set; }
        /// <summary>
        /// The General_ values, Interval, Manual and Duration included, are strings; only
        /// General_StartTime below has a structured type, START_TIME.
        /// </summary>
        String General_IncludeAlarms { get; set; }
        String General_IncludeHarmonics { get; set; }
        String General_IncludeEvents { get; set; }
        String General_IncludeSignalling { get; set; }
        String General_Include200msUif { get; set; }
        String General_IncludeTransient { get; set; }
        String General_IncludeInrush { get; set; }
        String General_Interval { get; set; }
        String General_Manual { get; set; }
        String General_Duration { get; set; }
        START_TIME General_StartTime { get; set; }
        String CAPTURE_EVENTS { get; set; }
        String CAPTURE_ALARMS { get; set; }
        String CAPTURE_SIGNALLING { get; set; }
        /// <summary>
        /// ALARMS is an array, so one settings object can carry several alarm entries, unlike the
        /// single nested elements around it.
        /// </summary>
        ProjectUIF_PARAMSALARMS[] ALARMS { get; set; }
        ProjectUIF_PARAMSINSTRUMENT_DATA INSTRUMENT_DATA { get; set; }
        GeneralRecord.SIGNALING SIGNALING { get; set; }
        /// <summary>
        /// Signalling settings are split between the SIGNALING element above, typed from the
        /// GeneralRecord namespace, and these loose strings.
        /// </summary>
        String Signalling_Threshold { get; set; }
        String Signaling1 { get; set; }
        String Rubbish_Limit { get; set; }
        String Signaling2 { get; set; }
        String Signalling_Duration { get; set; }
        String Profile { get; set; }
        /// <summary>
        /// Three nested elements hold record, transient-record and waveform-record parameters; the
        /// Transients_ and Wave_ strings below are flat properties of this interface itself.
        /// </summary>
        ProjectUIF_PARAMSRECORD_PARAMS RECORD_PARAMS { get; set; }
        ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS TRANSIENTS_RECORD_PARAMS { get; set; }
        ProjectUIF_PARAMSWAVE_RECORD_PARAMS WAVE_RECORD_PARAMS { get; set; }
        String UN_RANGE { get; set; }
        String TRIKOT_STAR_FACTOR_ID { get; set; }
        String Transients_Level { get; set; }
        String Transients_Pretrigger { get; set; }
        String Transients_Duration { get; set; }
        String Transients_StoreMode { get; set; }
        String Transients_MaxNum { get; set; }
        String Transients_Trigger { get; set; }
        String Transients_TriggerType { get; set; }
        String Wave_Level { get; set; }
        String Wave_Pretrigger { get; set; }
        String Wave_Duration { get; set; }
        String Wave_Slope { get; set; }
        String Wave_Interval { get; set; }
        String Wave_StoreMode { get; set; }
        String Wave_Trigger { get; set; }
        String RVCThreshold { get; set; }
        String RVCHysteresis { get; set; }
        string CustomerName { get; set; }
        string ClampL1Invert { get; set; }
        string ClampL2Invert { get; set; }
        string ClampL3Invert { get; set; }
        string ClampLnInvert { get; set; }
        /// <summary>
        /// Tra_ values come in Lvl and Env pairs for U, I, UN and IN, eight strings in all.
        /// </summary>
        string Tra_LvlU { get; set; }
        string Tra_EnvU { get; set; }
        string Tra_LvlI { get; set; }
        string Tra_EnvI { get; set; }
        string Tra_LvlUN { get; set; }
        string Tra_EnvUN { get; set; }
        string Tra_LvlIN { get; set; }
        string Tra_EnvIN { get; set; }
        String meas_method { get; set; }
        String Select_N_GND { get; set; }
        /// <summary>
        /// The Emeter strings, from EmeterInfoMeasurementPlace to EmeterVtSec, form a flat group
        /// with no nested type of their own.
        /// </summary>
        String EmeterInfoMeasurementPlace { get; set; }
        String EmeterSn { get; set; }
        String EmeterNominalData { get; set; }
        String EmeterMeasuredValue { get; set; }
        String EmeterMeterConstant { get; set; }
        String EmeterNumberOfPulses { get; set; }
        String EmeterAccumulatedEnergy { get; set; }
        String EmeterMeasurementsNumber { get; set; }
        String gps_position { get; set; }
        String EmeterSelectedQ { get; set; }
        String EmeterCtPrim { get; set; }
        String EmeterCtSec { get; set; }
        String EmeterVtPrim { get; set; }
        String EmeterVtSec { get; set; }

        (string voltageRatio, string currentRatio) GetVoltageRatio();
    }
}
