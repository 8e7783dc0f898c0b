/*
 * Holds one criterion for judging a quantity. It keeps a reference value, minimum and maximum
 * thresholds, a share of intervals, an event type, quantity and unit descriptors, an identifier
 * and a start/end time window. Its getters turn relative thresholds into absolute limits or
 * magnitudes. The constructors chain down to the six-number constructor, which sets the quantity,
 * the numbers and both units. The others then add a criteria unit, an event type, an identifier or
 * a time window on top. Equals and IsDeepCopyOf check the same eleven members. GetUniqueDeepCopy
 * copies the numbers and shares the descriptor objects.
 */
using System;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// An evaluation criterion for a quantity: a reference value, min and max thresholds, the
    /// percentage of intervals that must comply, and an optional tariff time window held as ticks.
    /// </summary>
    public class PQCriteria : NotifyPropertyChangedBase, IUniqueDeepCopy, ITypeInfo, ISupportQuantityUnit, ISupportQuantityInfo
    {
        double referenceValue;
        double minThreshold;
        double maxThreshold;
        double percentOfIntervalsToConsider;
        private EventType _eventType;
        /// <summary>
        /// Starts as an empty string, which IsTariff reads as not a tariff.
        /// </summary>
        public string Identifier { get; set; } = "";

        /// <summary>
        /// Compares all criterion fields, including the time window ticks. QuantityInfo and the
        /// unit fields use their == operators.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The same instance passes at once, without any field checks.
            if (this == obj)
                return true;
            // The type must match exactly, so an instance of a derived class never equals a plain
            // PQCriteria.
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                PQCriteria other = obj as PQCriteria;
                if (other != null)
                {
                    if (this.ReferenceValue != other.ReferenceValue)
                        return false;
                    if (this.MinThreshold != other.MinThreshold)
                        return false;
                    if (this.MaxThreshold != other.MaxThreshold)
                        return false;
                    if (this.PercentOfIntervalsToConsider != other.PercentOfIntervalsToConsider)
                        return false;
                    if (this.EventType != other.EventType)
                        return false;
                    if (this.QuantityInfo != other.QuantityInfo)
                        return false;
                    if (this.UnitInfo != other.UnitInfo)
                        return false;
                    if (this.Identifier != other.Identifier)
                        return false;
                    if (this.CriteriaUnit != other.CriteriaUnit)
                        return false;
                    if (this.StartTimeTicks != other.StartTimeTicks)
                        return false;
                    if (this.EndTimeTicks != other.EndTimeTicks)
                        return false;
                    return true;
                }
            }
            // Reached when obj is null or of another type; the result then comes from the base
            // class.
            return base.Equals(obj);
        }

        [XmlIgnore]
        public PQType PQType => PQType.PQCriteria;

        /// <summary>
        /// Sets the quantity and both units to their Empty values. The XmlSerializer also needs a
        /// public parameterless constructor to build instances.
        /// </summary>
        public PQCriteria()
        {
            QuantityInfo = Elsalix.PowerView.PQ.QuantityInfo.Empty;
            UnitInfo = Elsalix.PowerView.PQ.UnitInfo.Empty;
            CriteriaUnit = Elsalix.PowerView.PQ.UnitInfo.Empty;
        }


        /// <summary>
        /// The time window is stored as ticks so that it serializes as XML attributes.
        /// </summary>
        public PQCriteria(QuantityInfo quantityInfo, UnitInfo unitInfo, double reference, double min, double max, double percent, string identifier, TimeSpan start, TimeSpan end)
            : this(quantityInfo, unitInfo, reference, min, max, percent)
        {
            StartTime = start; EndTime = end;
            Identifier = identifier;
        }


        /// <summary>
        /// Chains through the constructor that takes an optional criteria unit, so criteriaUnit
        /// replaces the unit default before Identifier is set.
        /// </summary>
        public PQCriteria(QuantityInfo quantity, UnitInfo unit, double weightedReferenceValue, double weightedMinLimit, double weightedMaxLimit, double weightedNegativeRelativeLimit, string identifier, UnitInfo criteriaUnit)
            : this(quantity, unit, weightedReferenceValue, weightedMinLimit, weightedMaxLimit, weightedNegativeRelativeLimit, criteriaUnit)
        {
            Identifier = identifier;
        }

        public PQCriteria(QuantityInfo quantityInfo, UnitInfo unitInfo, EventType eventType, double reference, double min, double max, double percent)
            : this(quantityInfo, unitInfo, reference, min, max, percent)
        {
            // Without this constructor, EventType keeps the enum's default value.
            this.EventType = eventType;
        }

        /// <summary>
        /// A null criteriaUnit overwrites the unitInfo default that the chained constructor sets.
        /// </summary>
        public PQCriteria(QuantityInfo quantityInfo, UnitInfo unitInfo, double reference, double min, double max, double percent, UnitInfo criteriaUnit = null)
            : this(quantityInfo, unitInfo, reference, min, max, percent)
        {
            this.CriteriaUnit = criteriaUnit;
        }

        /// <summary>
        /// CriteriaUnit defaults to the measurement unit.
        /// </summary>
        public PQCriteria(QuantityInfo quantity, UnitInfo unit, double weightedReferenceValue, double weightedMinLimit, double weightedMaxLimit, double weightedNegativeRelativeLimit)
        {
            this.QuantityInfo = quantity;
            this.UnitInfo = unit;
            ReferenceValue = weightedReferenceValue;
            MinThreshold = weightedMinLimit;
            MaxThreshold = weightedMaxLimit;
            PercentOfIntervalsToConsider = weightedNegativeRelativeLimit;
            this.CriteriaUnit = unit;
        }

        /// <summary>
        /// Setting StartTimeTicks directly changes StartTime but raises no StartTime change
        /// notification.
        /// </summary>
        [XmlAttribute]
        public long StartTimeTicks { get; set; }

        [XmlAttribute]
        public long EndTimeTicks { get; set; }

        [XmlIgnore]
        public TimeSpan StartTime { get { return TimeSpan.FromTicks(StartTimeTicks); } set { StartTimeTicks = value.Ticks; OnPropertyChanged(nameof(StartTime)); } }
        [XmlIgnore]
        public bool IsTariff
        {
            get
            {
                // Uses an ordinal, case-sensitive match against the enum member names, so only the
                // exact texts "HighTariff" or "LowTariff" make a tariff.
                return this.Identifier.Equals(PQCriteriaTariffEnum.HighTariff.ToString()) ||
                       this.Identifier.Equals(PQCriteriaTariffEnum.LowTariff.ToString());
            }
        }
        [XmlIgnore]
        public TimeSpan EndTime { get { return TimeSpan.FromTicks(EndTimeTicks); } set { EndTimeTicks = value.Ticks; } }

        [XmlAttribute]
        public double ReferenceValue { get => referenceValue; set { referenceValue = value; OnPropertyChanged(nameof(ReferenceValue)); } }
        [XmlAttribute]
        public double MinThreshold { get => minThreshold; set { minThreshold = value; OnPropertyChanged(nameof(MinThreshold)); } }
        [XmlAttribute]
        public double MaxThreshold { get => maxThreshold; set { maxThreshold = value; OnPropertyChanged(nameof(MaxThreshold)); } }
        [XmlAttribute]
        public double PercentOfIntervalsToConsider { get => percentOfIntervalsToConsider; set { percentOfIntervalsToConsider = value; OnPropertyChanged(nameof(PercentOfIntervalsToConsider)); } }
        [XmlAttribute]
        public EventType EventType { get => this._eventType; set => this._eventType = value; }
        public QuantityInfo QuantityInfo { get; set; }
        public UnitInfo UnitInfo { get; set; }

        public UnitInfo CriteriaUnit { get; set; }

        public override string ToString()
        {
            // A null QuantityInfo prints as nothing, because of the null-conditional call.
            return "PQ.PQCriteria: " + this.QuantityInfo?.ToString() + " Ref:" + this.ReferenceValue.ToString() + " Percent:" + this.PercentOfIntervalsToConsider.ToString();
        }

        /// <summary>
        /// Returns a new criterion. Identifier, EventType, CriteriaUnit and the time window are not
        /// carried over.
        /// </summary>
        public PQCriteria SetQuantityInfo(QuantityInfo quantityInfo)
        {
            return new PQCriteria(quantityInfo, this.UnitInfo, ReferenceValue, MinThreshold, MaxThreshold, PercentOfIntervalsToConsider);
        }

        /// <summary>
        /// With a non-zero reference, the threshold is taken as a percentage deviation. Reference
        /// 230 with Min -10 gives 230 * 0.9 = 207. A zero reference returns the raw value.
        /// </summary>
        public double GetAbsoluteMinThreshold()
        {
            if (ReferenceValue != 0)
                return (ReferenceValue * (1 + MinThreshold / 100));
            else return MinThreshold;
        }
        /// <summary>
        /// Works like the minimum: reference 230 with Max 10 gives 230 * 1.1 = 253, and a zero
        /// reference returns the raw MaxThreshold.
        /// </summary>
        public double GetAbsoluteMaxThreshold()
        {
            if (ReferenceValue != 0)
                return (ReferenceValue * (1 + MaxThreshold / 100));
            else return MaxThreshold;
        }
        /// <summary>
        /// Converts a percent threshold to a magnitude. Reference 230 with Min 10 gives 23. A
        /// threshold in any other unit, or a zero reference, returns the raw value.
        /// </summary>
        public double GetMinThreshold()
        {
            // Reads CriteriaUnit.Unit before anything else, so CriteriaUnit must not be null when
            // this runs.
            if (this.CriteriaUnit.Unit == Unit.Percent && ReferenceValue != 0)
                return (ReferenceValue * MinThreshold / 100);
            else return MinThreshold;
        }
        /// <summary>
        /// Reference 230 with Max 15 and a Percent criteria unit gives 230 * 15 / 100 = 34.5.
        /// Without Percent, or with a zero reference, MaxThreshold comes back unchanged.
        /// </summary>
        public double GetMaxThreshold()
        {

            if (this.CriteriaUnit.Unit == Unit.Percent && ReferenceValue != 0)
                return (ReferenceValue * MaxThreshold / 100);
            else return MaxThreshold;
        }

        /// <summary>
        /// The unit and quantity objects are shared, not cloned.
        /// </summary>
        public PQCriteria GetUniqueDeepCopy()
        {
            // Sets the ticks rather than StartTime and EndTime, so copying raises no StartTime
            // notification. The other numeric setters still raise theirs.
            return new PQCriteria()
            {
                ReferenceValue = ReferenceValue,
                MinThreshold = MinThreshold,
                MaxThreshold = MaxThreshold,
                PercentOfIntervalsToConsider = PercentOfIntervalsToConsider,
                EventType = this.EventType,
                QuantityInfo = this.QuantityInfo,
                UnitInfo = this.UnitInfo,
                CriteriaUnit = this.CriteriaUnit,
                Identifier = this.Identifier,
                StartTimeTicks = this.StartTimeTicks,
                EndTimeTicks = this.EndTimeTicks
            };
        }

        /// <summary>
        /// Checks the same members as Equals and returns false for null. The descriptors are
        /// compared with ==, so a copy from GetUniqueDeepCopy, which shares them, passes.
        /// </summary>
        public bool IsDeepCopyOf(PQCriteria obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                // obj is already typed as PQCriteria, so no cast is needed. The null check below
                // repeats the one above.
                PQCriteria other1 = obj;
                if (other1 != null)
                {
                    if (this.ReferenceValue != other1.ReferenceValue)
                        return false;
                    if (this.MinThreshold != other1.MinThreshold)
                        return false;
                    if (this.MaxThreshold != other1.MaxThreshold)
                        return false;
                    if (this.PercentOfIntervalsToConsider != other1.PercentOfIntervalsToConsider)
                        return false;
                    if (this.EventType != other1.EventType)
                        return false;
                    if (this.QuantityInfo != other1.QuantityInfo)
                        return false;
                    if (this.UnitInfo != other1.UnitInfo)
                        return false;
                    if (this.CriteriaUnit != other1.CriteriaUnit)
                        return false;
                    if (this.Identifier != other1.Identifier)
                        return false;
                    if (this.StartTimeTicks != other1.StartTimeTicks)
                        return false;
                    if (this.EndTimeTicks != other1.EndTimeTicks)
                        return false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the base hash rather than the compared fields, so two criteria that are Equals can
        /// hash differently in dictionaries or sets.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        /// <summary>
        /// An argument of any other type becomes null through the as cast, so this returns false.
        /// </summary>
        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return IsDeepCopyOf(other as PQCriteria);
        }
    }
}
