/*
 * Wraps a PQCriteria object as a row for an editable data grid. Every cell is a localized string
 * that is converted to and from the criteria's numeric fields. The quantity column is a drop-down
 * whose entries come from a SupportedQuantitiesList, built from the criteria provider's signaling
 * settings. That list is cached per ProviderInfo key in this instance's dictionary. The column
 * layout is built once, on first access, and kept afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class LocalizedVoltageQualityCriteria :
        ISupportDataGridInfo
    {
        private DataGridInfo _columnInfoList;

        protected IPQCriteriaProvider _criteriaProvider;
        protected PQCriteria _criteria;

        public virtual DataGridInfo DataGridInfo
        {
            get
            {
                // The layout is built lazily, so the drop-down entries are those of the provider
                // present at first access; later changes to _criteriaProvider do not rebuild it.
                if (this._columnInfoList == null)
                {
                    this._columnInfoList = this.GetColumnInfoList();
                }
                return _columnInfoList;
            }
        }

        SupportedQuantitiesList SupportedQuantities
        {
            get
            {
                // The cache key is a ProviderInfo that captures only the two signaling infos, so
                // providers with matching signaling settings share one list.
                return _quantitiesByProvider.GetOrCreate(ProviderInfo.CreateFrom(_criteriaProvider),
                    () => new SupportedQuantitiesList(_criteriaProvider));
            }
        }

        private DataGridInfo GetColumnInfoList()
        {
            // Each column binds a localization key to a property of this class by name via nameof.
            // All values are shown as strings, which is why the threshold and reference properties
            // below format and parse text.
            return new DataGridInfo(new List<IDataColumnInfo>
            {
                new DataColumnInfo("EN50160QuantityType", nameof(QuantityType),
                    FieldAlignment.Left, TypeCode.String,
                    ColumnInfoOptions.Editable | ColumnInfoOptions.DropDownList,
                    SupportedQuantities.LocalizedNamesList),
                new DataColumnInfo("EN50160PercentOfIntervalsConsidered", nameof(PercentOfIntervalsToConsider),
                    FieldAlignment.Right, TypeCode.String, ColumnInfoOptions.Editable),

                new DataColumnInfo("EN50160MaximumNegativeDelta", nameof(MinThreshold),
                    FieldAlignment.Right, TypeCode.String, ColumnInfoOptions.Editable),

                new DataColumnInfo("EN50160MaximumPositiveDelta", nameof(MaxThreshold),
                    FieldAlignment.Right, TypeCode.String, ColumnInfoOptions.Editable),

                new DataColumnInfo("EN50160ReferenceValue", nameof(ReferenceValue),
                    FieldAlignment.Right, TypeCode.String, ColumnInfoOptions.Editable)
            });
        }

        [XmlAttribute]
        public string ReferenceValue
        {
            get
            {
                // The reference value is formatted in the criteria's own unit, which the
                // QuantityType setter resets. Thresholds, by contrast, are always percent.
                return LocalizedValueConverter.ToString(_criteria.ReferenceValue, _criteria.UnitInfo);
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
                return LocalizedValueConverter.ToString(_criteria.MinThreshold, Unit.Percent);
            }

            set
            {
                _criteria.MinThreshold = LocalizedValueConverter.FromString(value, Unit.Percent);
            }
        }

        [XmlAttribute]
        public string MaxThreshold
        {
            get
            {
                return LocalizedValueConverter.ToString(_criteria.MaxThreshold, Unit.Percent);
            }

            set
            {
                _criteria.MaxThreshold = LocalizedValueConverter.FromString(value, Unit.Percent);
            }
        }

        [XmlAttribute]
        public string PercentOfIntervalsToConsider
        {
            get
            {
                return LocalizedValueConverter.ToString(_criteria.PercentOfIntervalsToConsider, Unit.Percent);
            }

            set
            {
                _criteria.PercentOfIntervalsToConsider = LocalizedValueConverter.FromString(value, Unit.Percent);
            }
        }

        public string QuantityType
        {
            get
            {
                return SupportedQuantitiesList.RenderQuantity(_criteria.QuantityInfo);
            }

            set
            {
                // An unknown, null or empty name falls back to the first list entry rather than
                // failing. The unit is then derived from the newly set QuantityInfo, so these two
                // assignments must stay in this order.
                QuantityInfo quantityInfo = SupportedQuantities.GetQuantityFromLocalizedName(value);
                _criteria.QuantityInfo = quantityInfo;
                // Replacing the unit here changes how ReferenceValue is read and written from now
                // on, without converting the stored number.
                _criteria.UnitInfo = new UnitInfo(PQConversion.GetDefaultUnit(_criteria.QuantityInfo.QuantityType));
            }
        }

        /// <summary>
        /// An instance field, so each wrapper object keeps its own cache instead of sharing one
        /// across instances.
        /// </summary>
        readonly ConcurrentDictionary<ProviderInfo, SupportedQuantitiesList> _quantitiesByProvider = new ConcurrentDictionary<ProviderInfo, SupportedQuantitiesList>();

        private class SupportedQuantitiesList
        {
            /// <summary>
            /// Keeps display order for the drop-down, while the map below gives name-to-quantity
            /// lookup; both are filled together in CreateTheListOfQuantities.
            /// </summary>
            readonly List<object> _listOfLocalizedNames = new List<object>();
            readonly Dictionary<string, QuantityInfo> _nameToQuantityMap = new Dictionary<string, QuantityInfo>();

            public List<object> LocalizedNamesList
            {
                get { return _listOfLocalizedNames; }
            }

            public QuantityInfo GetQuantityFromLocalizedName(string name)
            {
                // The fallback is read before the lookup, so an empty list throws from First even
                // when the name would match.
                QuantityInfo q = _nameToQuantityMap[(string)_listOfLocalizedNames.First()];
                QuantityInfo found;
                if (!name.IsNullOrEmpty() && _nameToQuantityMap.TryGetValue(name, out found))
                    q = found;
                return q;
            }

            public SupportedQuantitiesList(IPQCriteriaProvider provider)
            {
                CreateTheListOfQuantities(provider);
            }

            private void CreateTheListOfQuantities(IPQCriteriaProvider provider)
            {
                // List order is the drop-down order. The two optional signaling entries from the
                // provider go between the unbalance entries and the harmonics entries.
                List<QuantityInfo> all = new List<QuantityInfo>()
                {
                    GetQI(PQ.QuantityType.Frequency),
                    GetQI(PQ.QuantityType.PST),
                    GetQI(PQ.QuantityType.PLT),
                    GetQI(PQ.QuantityType.MainsSignVoltage),
                    GetQI(PQ.QuantityType.ElectricityVoltage),
                    GetQI(PQ.QuantityType.UnbalanceNeg),
                    GetQI(PQ.QuantityType.UnbalanceZero),
                    
                };

                if (provider != null)
                {
                    // Each signaling entry is retyped as Signaling so that RenderQuantity appends
                    // its frequency. This makes two signaling entries distinct only when their
                    // frequencies render differently.
                    if (provider.Settings.SignalingInfo1 != null)
                        all.Add(provider.Settings.SignalingInfo1.SetQuantityType(PQ.QuantityType.Signaling));

                    if (provider.Settings.SignalingInfo2 != null)
                        all.Add(provider.Settings.SignalingInfo2.SetQuantityType(PQ.QuantityType.Signaling));
                }

                all.AddRange(new List<QuantityInfo>
                {
                    GetQI(PQ.QuantityType.Harmonics),
                    GetQI(PQ.QuantityType.TotalHarmonicDistortion),

                    GetQI(PQ.QuantityType.RapidVoltageChanges),
                    GetQI(PQ.QuantityType.SupplyVoltageDips),
                    GetQI(PQ.QuantityType.SuplyVoltageInterruptions),
                    GetQI(PQ.QuantityType.TemporaryPowerFrequencyVoltages),

                    GetQI(PQ.QuantityType.AmplitudeModulation),
                    GetQI(PQ.QuantityType.PulseWidthModulation),
                    
                    GetQI(PQ.QuantityType.MagneticDC),
                    GetQI(PQ.QuantityType.MagneticAC),
                    GetQI(PQ.QuantityType.ElectricDC),
                    GetQI(PQ.QuantityType.ElectricAC),
                });

                foreach (QuantityInfo item in all)
                {
                    string name = RenderQuantity(item);
                    // Quantities that render to null are left out of both collections. If two
                    // render to the same name, the list holds both, but the map keeps only the
                    // later one.
                    if (name != null)
                    {
                        _listOfLocalizedNames.Add(name);
                        _nameToQuantityMap[name] = item;
                    }
                }
            }

            private static QuantityInfo GetQI(QuantityType qtype)
            {
                // Every built-in entry is three-phase and takes its interval type from the EN50160
                // default provider for that quantity type.
                return new QuantityInfo(qtype, PhaseType.ThreePhase, 0, EN50160DefaultCriteriaProvider.GetDefaultIntervalType(qtype));
            }

            public static string RenderQuantity(QuantityInfo qInfo)
            {
                string renderedString = Localization.GetQuantityType(qInfo.QuantityType);
                // Only Signaling gets a suffix: a space and the frequency with its unit. Other
                // types render as the localized type name alone.
                if (qInfo.QuantityType == PQ.QuantityType.Signaling)
                    renderedString += " " + Localization.GetValueWithUnit(qInfo.AdditionalInfo.Coalesce(i => i.SignalingFrequency), Unit.SignalingFrequency);
                return renderedString;
            }
        }

        class ProviderInfo : IEquatable<ProviderInfo>
        {
            private readonly AdditionalQuantityInfo _signaling1;
            private readonly AdditionalQuantityInfo _signaling2;

            public ProviderInfo(IPQCriteriaProvider provider)
            {
                // Both infos are read only when SignalingInfo1 is present. With no provider, no
                // settings or no first signaling info, both stay null, and all such providers
                // share one key.
                if (provider != null && provider.Settings != null && provider.Settings.SignalingInfo1 != null)
                {
                    if (provider.Settings.SignalingInfo1 != null)
                        _signaling1 = provider.Settings.SignalingInfo1.AdditionalInfo;

                    if (provider.Settings.SignalingInfo2 != null)
                        _signaling2 = provider.Settings.SignalingInfo2.AdditionalInfo;
                }
            }

            public bool Equals(ProviderInfo other)
            {
                if (other == null)
                    return false;
                // Equality compares the two stored infos with ==, while GetHashCode uses their
                // SignalingFrequency values. Keys that are equal therefore also hash alike.
                return _signaling1 == other._signaling1 && _signaling2 == other._signaling2;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as ProviderInfo);
            }

            public override int GetHashCode()
            {
                // Worked example: with both infos null the hash is 31. With only the first set it
                // is 31 * 7 + h1 = 217 + h1. With both set it is (217 + h1) * 13 + h2.
                int hq = 31;
                if (_signaling1 != null)
                    hq = hq * 7 + _signaling1.SignalingFrequency.GetHashCode();
                if (_signaling2 != null)
                    hq = hq * 13 + _signaling2.SignalingFrequency.GetHashCode();
                return hq;
            }

            public static ProviderInfo CreateFrom(IPQCriteriaProvider _criteriaProvider)
            {
                return new ProviderInfo(_criteriaProvider);
            }
        }

        public LocalizedVoltageQualityCriteria(IPQCriteriaProvider criteriaProvider, PQCriteria criteria)
        {
            _criteriaProvider = criteriaProvider;
            _criteria = criteria;
        }

        /// <summary>
        /// Leaves _criteria and _criteriaProvider null. The string properties dereference
        /// _criteria, so it must be supplied before they are read or written.
        /// </summary>
        public LocalizedVoltageQualityCriteria() { }

        /// <summary>
        /// Exposes the wrapped object itself, so edits made through this row are visible to anyone
        /// holding the same PQCriteria.
        /// </summary>
        public PQCriteria Criteria { get { return _criteria; } }
    }
}
