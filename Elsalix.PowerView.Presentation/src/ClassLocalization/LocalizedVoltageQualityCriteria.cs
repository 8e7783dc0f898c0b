/*
 * Adapts a PQCriteria for grid editing. String properties format the criteria's reference value,
 * thresholds and interval percentage with units through Localization, and parse edited text back
 * into the same PQCriteria through LocalizedValueConverter. A per-instance DataGridInfo maps grid
 * headers to these property names. Nested helpers build the ordered list of quantity names offered
 * for editing, including signaling voltages from a provider's settings, and compare providers by
 * their signaling info. The time-specified subclass adds start and end times limited to one day,
 * plus a tariff identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    public class LocalizedVoltageQualityCriteria : ISupportDataGridInfo
    {
        /// <summary>
        /// Compares criteria providers by the AdditionalInfo of their two signaling entries, using
        /// ==, and hashes them by signaling frequency.
        /// </summary>
        private sealed class ProviderInfo : IEquatable<ProviderInfo>
        {
            private readonly AdditionalQuantityInfo _signaling1;
            private readonly AdditionalQuantityInfo _signaling2;
            public ProviderInfo(IPQCriteriaProvider provider)
            {
                // The outer test requires SignalingInfo1. A provider with only SignalingInfo2 set
                // therefore leaves both fields null and equals a provider without settings.
                if (provider != null && provider.Settings != null &&
                    provider.Settings.SignalingInfo1 != null)
                {
                    if (provider.Settings.SignalingInfo1 != null)
                    {
                        _signaling1 = provider.Settings.SignalingInfo1.AdditionalInfo;
                    }
                    if (provider.Settings.SignalingInfo2 != null)
                    {
                        _signaling2 = provider.Settings.SignalingInfo2.AdditionalInfo;
                    }
                }
            }

            public bool Equals(ProviderInfo other)
            {
                return other != null && other._signaling1 == _signaling1 && other._signaling2 == _signaling2;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as ProviderInfo);
            }

            public override int GetHashCode()
            {
                // Null entries are skipped. No signaling gives 31, only the first gives 31*7 + h1
                // = 217 + h1, and both give (217 + h1)*13 + h2, where h1 and h2 are the frequency
                // hash codes.
                int code = 31;
                if (_signaling1 != null)
                {
                    code = (code * 7) + _signaling1.SignalingFrequency.GetHashCode();
                }
                if (_signaling2 != null)
                {
                    code = (code * 13) + _signaling2.SignalingFrequency.GetHashCode();
                }

                return code;
            }

            public static ProviderInfo CreateFrom(IPQCriteriaProvider _criteriaProvider)
            {
                return new ProviderInfo(_criteriaProvider);
            }
        }
        /// <summary>
        /// Builds, per provider, an ordered list of localized quantity names and a map from each
        /// name back to its QuantityInfo.
        /// </summary>
        private sealed class SupportedQuantitiesList
        {
            /// <summary>
            /// Gets the list of localized names that can be used for all instances of this class.
            /// </summary>
            /// <value>
            /// The list of localized names.
            /// </value>
            public List<object> LocalizedNamesList => _listOfLocalizedNames;

            private readonly List<object> _listOfLocalizedNames = new List<object>();
            private readonly Dictionary<string, QuantityInfo> _nameToQuantityMap = new Dictionary<string, QuantityInfo>();

            public SupportedQuantitiesList(IPQCriteriaProvider provider)
            {
                CreateTheListOfQuantities(provider);
            }

            /// <summary>
            /// Creates the list of quantities supported for criteria editing in this view.
            /// </summary>
            /// <param name="provider">The provider for which we are editing the criteria.</param>
            private void CreateTheListOfQuantities(IPQCriteriaProvider provider)
            {
                // The name list keeps this order, and its first entry, Frequency here, is the
                // fallback in GetQuantityFromLocalizedName.
                var qiList = new List<QuantityInfo>();

                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.Frequency));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageLL));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageLN));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.FlickerPST));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageSwell));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageDip));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageInterruption));

                // if any of the signaling info elements are set we must add it to the list of supported quantities
                if (provider != null)
                {
                    // Signaling entries sit between the interruption and negative-unbalance
                    // quantities, and are left out when the provider is null. Only the provider is
                    // null-checked, so a non-null provider must have non-null Settings here.
                    if (provider.Settings.SignalingInfo1 != null)
                    {
                        qiList.Add(provider.Settings.SignalingInfo1.SetQuantityType(Elsalix.PowerView.PQ.QuantityType.SignalingVoltage));
                    }
                    if (provider.Settings.SignalingInfo2 != null)
                    {
                        qiList.Add(provider.Settings.SignalingInfo2.SetQuantityType(Elsalix.PowerView.PQ.QuantityType.SignalingVoltage));
                    }
                }

                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.UnbalanceVoltageNegative));

                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageTHDSumR50));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageTHD));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageHarmRms));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.IntraharmonicVoltages));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageIntWithAffectRms));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.UnbalanceVoltageZero));

                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.MainsSignallingVoltageToCENELEC));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.MainsSignallingVoltageToEN50160));

                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.RapidVoltageChange));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageDeviationUnder));
                qiList.Add(GetQI(Elsalix.PowerView.PQ.QuantityType.VoltageDeviationOver));

                // Names that render as null are skipped. Two entries with the same name, such as
                // two signaling entries at the same frequency, both appear in the list, but the
                // map keeps only the later QuantityInfo.
                foreach (var item in qiList)
                {
                    string localizedName = RenderQuantity(item);
                    if (localizedName != null)
                    {
                        _listOfLocalizedNames.Add(localizedName);
                        _nameToQuantityMap[localizedName] = item;
                    }
                }
            }

            /// <summary>
            /// Each fixed quantity uses Totals phase, harmonic number 0, and the default interval
            /// type from EN50160DefaultCriteriaProvider for an unknown family.
            /// </summary>
            private static QuantityInfo GetQI(QuantityType qtype)
            {
                return new QuantityInfo(
                            qtype,
                            PhaseType.Totals,
                            0,
                            EN50160DefaultCriteriaProvider.GetDefaultIntervalType(qtype, Family.Unknown)
                            );
            }

            /// <summary>
            /// Gets the quantity info from localized name.
            /// </summary>
            /// <param name="name">The name.</param>
            /// <returns>Quantity info for that name.</returns>
            public QuantityInfo GetQuantityFromLocalizedName(string name)
            {
                // A null or empty name returns the first entry's QuantityInfo. A non-empty unknown
                // name returns default(QuantityInfo), because TryGetValue writes its out value
                // even on a miss. An empty list makes First throw.
                var retVal = _nameToQuantityMap[(string)_listOfLocalizedNames.First()];

                if (!name.IsNullOrEmpty())
                {
                    _nameToQuantityMap.TryGetValue(name, out retVal);
                }

                return retVal;
            }

            /// <summary>
            /// Signaling voltage names get the signaling frequency appended in hertz, so signaling
            /// quantities with different frequencies render distinct names.
            /// </summary>
            public static string RenderQuantity(QuantityInfo qInfo)
            {
                string s = Localization.GetQuantityType(qInfo.QuantityType);
                if (qInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.SignalingVoltage)
                {
                    s += " " + Localization.GetValueWithUnit(qInfo.AdditionalInfo.Coalesce(i => (double)i.SignalingFrequency), Unit.Hertz);
                }

                return s;
            }
        }

        /// <summary>
        /// Every property below reads or writes this object directly, so edits change the caller's
        /// PQCriteria; it is null after the parameterless constructor.
        /// </summary>
        protected readonly PQCriteria _criteria;

        private DataGridInfo _columnInfoList;
        public virtual DataGridInfo DataGridInfo => _columnInfoList ?? (_columnInfoList = GetColumnInfoList());

        private DataGridInfo GetColumnInfoList()
        {
            // Each entry pairs a header name with the property read on this class; for example,
            // header "MaximumNegativeDelta" shows MinThreshold. No column is sortable, so the
            // resulting DataGridInfo has sorting disabled and no default sort column.
            return new DataGridInfo(new List<IDataColumnInfo>()
            {
                new DataColumnInfo( "Quantity",  "QuantityType", FieldAlignment.Left, System.TypeCode.String, ColumnInfoOptions.None ),
                new DataColumnInfo( "PercentOfIntervals",  "PercentOfIntervalsToConsider", FieldAlignment.Right, System.TypeCode.String, ColumnInfoOptions.None ),
                new DataColumnInfo( "MaximumNegativeDelta",  "MinThreshold", FieldAlignment.Right, System.TypeCode.String, ColumnInfoOptions.None ),
                new DataColumnInfo( "MaximumPositiveDelta",  "MaxThreshold", FieldAlignment.Right, System.TypeCode.String, ColumnInfoOptions.None ),
                new DataColumnInfo( nameof( ReferenceValue),  "ReferenceValue", FieldAlignment.Right, System.TypeCode.String, ColumnInfoOptions.None ),
            });
        }

        /// <summary>
        /// Gets the reference value localized..
        /// </summary>
        /// <value>
        /// The reference value localized.
        /// </value>
        [XmlAttribute]
        public string ReferenceValue
        {
            get
            {
                // The reference value uses the criteria's UnitInfo, the thresholds below use
                // CriteriaUnit.Unit, and the percentage uses Unit.Percent. Each setter parses with
                // the same unit its getter formats with.
                return Localization.GetValueWithUnit(_criteria.ReferenceValue, _criteria.UnitInfo);
            }
            set
            {
                _criteria.ReferenceValue = LocalizedValueConverter.FromString(value, _criteria.UnitInfo);
            }
        }

        [XmlAttribute]
        public string MinThreshold
        {
            get
            {
                return Localization.GetValueWithUnit(_criteria.MinThreshold, _criteria.CriteriaUnit.Unit);
            }
            set
            {
                _criteria.MinThreshold = LocalizedValueConverter.FromString(value, _criteria.CriteriaUnit.Unit);
            }
        }

        [XmlAttribute]
        public string MaxThreshold
        {
            get
            {
                return Localization.GetValueWithUnit(_criteria.MaxThreshold, _criteria.CriteriaUnit.Unit);
            }
            set
            {

                _criteria.MaxThreshold = LocalizedValueConverter.FromString(value, _criteria.CriteriaUnit.Unit);
            }
        }

        [XmlAttribute]
        public string PercentOfIntervalsToConsider
        {
            get
            {
                return Localization.GetValueWithUnit(_criteria.PercentOfIntervalsToConsider, Unit.Percent);

            }
            set
            {
                _criteria.PercentOfIntervalsToConsider = LocalizedValueConverter.FromString(value, Unit.Percent);
            }
        }
        /// <summary>
        /// Read-only and shown under the "Quantity" header.
        /// </summary>
        public string QuantityType
        {
            get
            {
                return LocalizedVoltageQualityCriteria.SupportedQuantitiesList.RenderQuantity(_criteria.QuantityInfo);
            }
        }

        public LocalizedVoltageQualityCriteria(PQCriteria criteria)
        {
            _criteria = criteria;

        }

        public LocalizedVoltageQualityCriteria()
        {
        }

        public PQCriteria Criteria => _criteria;
    }

    /// <summary>
    /// Criteria restricted to a time window within the day, with a tariff identifier.
    /// </summary>
    public class LocalizedVoltageQualityTimeSpecifiedCriteria : LocalizedVoltageQualityCriteria
    {
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        [XmlAttribute]
        public TimeSpan StartTime
        {
            get
            {
                return _criteria.StartTime;
            }

            set
            {
                var val = value;

                // Values above one day wrap to midnight, so 25 h becomes 0; exactly one day and
                // negative values are stored as given.
                if (val > TimeSpan.FromDays(1))
                {
                    val = TimeSpan.FromDays(0);
                }
                _criteria.StartTime = val;
            }
        }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        [XmlAttribute]
        public TimeSpan EndTime
        {
            get
            {
                return _criteria.EndTime;
            }
            set
            {
                var val = value;

                // Values above one day are capped at one day, so 25 h becomes 24 h and the window
                // can end at the end of the day.
                if (val > TimeSpan.FromDays(1))
                {
                    val = TimeSpan.FromDays(1);
                }
                _criteria.EndTime = val;
            }
        }

        /// <summary>
        /// Gets or sets the tariff on which to apply night/day time.
        /// </summary>
        /// <value>
        /// The tariff.
        /// </value>
        [XmlIgnore]
        public string Tariff
        {
            // Stored in the criteria's Identifier and left out of XML serialization, unlike the
            // other properties.
            get
            {
                return _criteria.Identifier;
            }

            set
            {
                _criteria.Identifier = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedVoltageQualityTimeSpecifiedCriteria"/> class.
        /// </summary>
        public LocalizedVoltageQualityTimeSpecifiedCriteria()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedVoltageQualityTimeSpecifiedCriteria"/> class.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public LocalizedVoltageQualityTimeSpecifiedCriteria(PQCriteria criteria)
            : base(criteria)
        {

        }
    }
}
