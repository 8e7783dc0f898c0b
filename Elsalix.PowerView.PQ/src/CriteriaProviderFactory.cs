/*
 * Builds criteria providers and analysis settings for a single record. GetOrCreateCriteriaProvider
 * uses the criteria list stored in the record's voltage quality data when that list is non-empty.
 * Otherwise it picks a standard from the record's main type and dispatches to that standard's
 * default provider. Every path passes the AnalysisSettings that GetAnalysisSettingsForRecord
 * assembles from the record's nominal values, interruption settings and signaling channels.
 */
namespace Elsalix.PowerView.PQ
{
    public static class CriteriaProviderFactory
    {
        /// <summary>
        /// Passed as the last argument to the EVMENO default provider; it is read when the
        /// EVMENO case runs, so it must be set before that.
        /// </summary>
        public static bool IsBaja = false;
        /// <summary>
        /// Settings are built before the switch, so every branch receives the same record-derived
        /// settings. KOREAN is reached only when a caller passes it here, because the private
        /// overload never selects it. Any standard without a case throws NotImplementedException.
        /// </summary>
        public static IPQCriteriaProvider CreateDefaultCriteriaProvider(PQStandard standard, PQDataSingleRecord rec)
        {
            AnalysisSettings settings = GetAnalysisSettingsForRecord(rec);
            switch (standard)
            {
                case PQStandard.GOST_P_54149_2010:
                    // The GOST criteria depend on the instrument family recorded as actually used,
                    // not on the analysis settings.
                    IInstrumentBasedGostCriteria family = new InstrumentBasedGostCriteriaProvider().Get(rec.PQRecordProperties.ActualInstrumentUsed.Family);
                    return new GostDefaultCriteriaProvider(family).GetDefault(settings, rec);
                case PQStandard.CHINESE:
                    return new ChineseDefaultCriteriaProvider().GetDefault(settings, rec);
                case PQStandard.EVMENO:
                    // EVMENO is the only provider that also receives the nominal voltage and
                    // frequency, narrowed to float, and the IsBaja flag.
                    return new EvmenoDefaultCriteriaProvider().GetDefault(settings, rec ,
                        (float)rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
                        (float)rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency, IsBaja);
                case PQStandard.EN50160:
                    return new EN50160DefaultCriteriaProvider().GetDefault(settings, rec);
                case PQStandard.KOREAN:
                    return new KoreanDefaultCriteriaProvider().GetDefault(settings, rec);
                default:
                    throw new System.NotImplementedException("Standard not implemented");
            }
        }

        private static IPQCriteriaProvider CreateDefaultCriteriaProvider(PQDataSingleRecord rec)
        {
            // Starts at EN50160, so any main type without a case below falls back to it. The
            // mapping matches GetDefaultAnalysisStandard.
            var standard = PQStandard.EN50160;
            switch (rec.PQRecordProperties.MainType)
            {
                case RecordMainType.PowerQualityEN50160:
                    standard = PQStandard.EN50160;
                    break;
                case RecordMainType.PowerQualityGOST:
                    standard = PQStandard.GOST_P_54149_2010;
                    break;
                case RecordMainType.Chinese:
                    standard = PQStandard.CHINESE;
                    break;
                case RecordMainType.EVMENO:
                    standard = PQStandard.EVMENO;
                    break;
            }
            return CreateDefaultCriteriaProvider(standard, rec);
        }

        public static AnalysisSettings GetAnalysisSettingsForRecord(PQDataSingleRecord rec)
        {
            // Nominal voltage and frequency are always copied from the settings the instrument
            // actually used.
            AnalysisSettings settings = new AnalysisSettings
            {
                NominalVoltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
                NominalFrequency = rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency
            };
            var record = rec.PQRecord;
            var quantityType = QuantityType.Signaling;

            // Without voltage quality data, the interruption threshold and the flagged-interval
            // option keep their AnalysisSettings defaults.
            if (record.PQVoltageQualityData != null)
            {
                settings.LongInterruptionTimeThreshold = record.PQVoltageQualityData.LongInterruptionThreshold;
                settings.ShouldIgnoreFlaggedIntervals = record.PQVoltageQualityData.ShouldIgnoreFlaggedIntervals;
            }
            
            // Only the first two signaling channels are used, in the order GetChannels returns
            // them. A third or later channel is ignored, and with none both infos stay unset. The
            // returned list must not be null, since its Count is read.
            var signalingChannels = record.GetChannels(quantityType);
            if (signalingChannels.Count > 0)
            {
                settings.SignalingInfo1 = signalingChannels[0].QuantityInfo;
                if (signalingChannels.Count > 1)
                {
                    settings.SignalingInfo2 = signalingChannels[1].QuantityInfo;
                }
            }
            return settings;
        }

        public static PQStandard GetDefaultAnalysisStandard(PQDataSingleRecord rec)
        {
            switch (rec.PQRecordProperties.MainType)
            {
                case RecordMainType.PowerQualityGOST:
                    return PQStandard.GOST_P_54149_2010;
                case RecordMainType.Chinese:
                    return PQStandard.CHINESE;
                case RecordMainType.EVMENO:
                    return PQStandard.EVMENO;
                default:
                    return PQStandard.EN50160;
            }
        }

        /// <summary>
        /// Creates a criteria provider, using the criteria found in the record 
        /// if any, else returning the default provider.
        /// </summary>
        /// <param name="rec">Record for which to create a provider</param>
        public static IPQCriteriaProvider GetOrCreateCriteriaProvider(PQDataSingleRecord rec)
        {
            var criteriaData = rec.PQRecord.PQVoltageQualityData;
            // Without PQVoltageQualityData the default provider is used, as in
            // GetAnalysisSettingsForRecord.
            if (criteriaData != null && criteriaData.CriteriaList.Count > 0)
            {
                // The provider takes the standard stored with the criteria data, which may differ
                // from the one the record's main type would select.
                return new ListCriteriaProvider(criteriaData.PQStandard, GetAnalysisSettingsForRecord(rec), criteriaData.CriteriaList);
            }
            return CreateDefaultCriteriaProvider(rec);
        }


    }
}
