/*
 * Describes which power-quality quantity a series holds: quantity type, phase type and number,
 * interval type, harmonic number and whether it is a harmonic-list snapshot, plus wiring and
 * additional info. Category, qualifier, sign and the harmonic tests are not stored; they are
 * derived from the quantity type through PQConversion on each read. Most fields are readonly, and
 * the Set methods return a new instance with one or two members changed, though QuantityType and
 * PhaseWiring also have setters. Equality is by value through the == operator, which Equals uses,
 * and MatchesCriteria supports grouping by phase or by quantity.
 */
namespace Elsalix.PowerView.PQ
{
    using Elsalix.PowerView.Common;
    using System;
    using System.Xml.Serialization;

    public sealed class QuantityInfo : ImmutableObject, IQuantityInfo, IQuantityInfoSimple, ITypeInfo
    {
        [SerializeImmutableAs("QuantityType")]
        [SerializeAsAttribute]
        private QuantityType _quantityTypeField;
        [SerializeAsAttribute]
        [SerializeImmutableAs("PhaseWiring")]
        private PhaseWiring _phaseWiring;
        [SerializeAsAttribute]
        [SerializeImmutableAs("PhaseType")]
        private readonly PhaseType phaseTypeField;
        [SerializeImmutableAs("PhaseNumber")]
        [SerializeAsAttribute]
        private readonly int phaseNumberField;
        [OptionalFieldByDefaultValue("false")]
        [SerializeImmutableAs("IsHarmonicListSnapshot")]
        private readonly bool isHarmonicsListSnapshotField;
        [OptionalFieldByDefaultValue("0")]
        [SerializeImmutableAs("HarmonicNumber")]
        private readonly int _harmonicNumberField = 0;
        [OptionalFieldByDefaultValue("Undefined")]
        [SerializeImmutableAs("IntervalType")]
        private readonly IntervalType intervalTypeField;
        [OptionalFieldByDefaultValue("")]
        [SerializeImmutableAs("AdditionalInfo")]
        private readonly AdditionalQuantityInfo additionalInfoField;

        /// <summary>
        /// These four derived values are recomputed from the quantity type on every read, so they
        /// follow any change made through the QuantityType setter.
        /// </summary>
        [XmlIgnore]
        public QuantityCategory QuantityCategory => PQConversion.GetQuantityCategory(this._quantityTypeField); 

        [XmlIgnore]
        public QuantityType QuantityTypeWithoutQualifierAndSign => PQConversion.GetQuantityTypeWithoutQualifierAndSign(this._quantityTypeField); 

        [XmlIgnore]
        public Qualifier Qualifier => PQConversion.GetQualifier(this._quantityTypeField); 

        [XmlIgnore]
        public QuantitySign QuantitySign => PQConversion.GetQuantitySign(this._quantityTypeField);

        [XmlIgnore]
        public bool IsQuantityFlicker => QuantityType == QuantityType.FlickerPLT || QuantityType == QuantityType.FlickerPST || QuantityType == QuantityType.FlickerPST1min;

        /// <summary>
        /// One shared instance: Empty hands out this same object every time, so a change through
        /// its QuantityType or PhaseWiring setter is seen by every user of Empty.
        /// </summary>
        private static readonly QuantityInfo _empty = new QuantityInfo();

        /// <summary>
        /// One of the two settable members; changing it shifts every value derived from the
        /// quantity type.
        /// </summary>
        public QuantityType QuantityType
        {
            get
            {
                return this._quantityTypeField;
            }
            set
            {
                this._quantityTypeField = value;
            }
        }
        public PhaseWiring PhaseWiring
        {
            get { return this._phaseWiring; }
            set { this._phaseWiring = value; }
        }
        /// <summary>
        /// Readonly; SetPhaseType returns a new instance with a different phase type.
        /// </summary>
        public PhaseType PhaseType => this.phaseTypeField;

        public int PhaseNumber => this.phaseNumberField;

        /// <summary>
        /// A harmonic quantity type counts as a single harmonic only while the snapshot flag is
        /// clear.
        /// </summary>
        public bool IsSingleHarmonic => this.IsHarmonic && !this.IsHarmonicsListSnapshot;

        public bool IsSingleInterHarmonic => this.IsInterharmonic && !this.IsHarmonicsListSnapshot;

        public bool IsHarmonicsListSnapshot => isHarmonicsListSnapshotField;

        public int HarmonicNumber => this._harmonicNumberField;

        public IntervalType IntervalType => this.intervalTypeField;

        public AdditionalQuantityInfo AdditionalInfo => this.additionalInfoField;

        public static QuantityInfo Empty => _empty;

        /// <summary>
        /// Interval type, wiring, snapshot flag and additional info are left out of the text.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Phase: {0}, Qtype: {1}, PhaseNo: {2}, HarmonicNo: {3}", this.phaseTypeField, this._quantityTypeField, this.phaseNumberField, this._harmonicNumberField);
        }

        /// <summary>
        /// All fields keep their defaults: harmonic number 0, snapshot flag false, additional info
        /// null and the zero value of each enum.
        /// </summary>
        public QuantityInfo()
        {

        }

        /// <summary>
        /// Fields that are not passed keep the same defaults as in the parameterless constructor.
        /// </summary>
        public QuantityInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
            this.phaseNumberField = phaseNumber;
        }

        public QuantityInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber, AdditionalQuantityInfo additionalInfo)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
            this.phaseNumberField = phaseNumber;
            this.additionalInfoField = additionalInfo;
        }

        public QuantityInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber, IntervalType intervalType)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
            this.phaseNumberField = phaseNumber;
            this.intervalTypeField = intervalType;
        }

        public QuantityInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber, IntervalType intervalType, int harmonicNumber)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
            this.phaseNumberField = phaseNumber;
            this.intervalTypeField = intervalType;
            this._harmonicNumberField = harmonicNumber;
            this.isHarmonicsListSnapshotField = false;
        }

        public QuantityInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber, IntervalType intervalType, int harmonicNumber, bool isHarmonicsListSnapshot)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
            this.phaseNumberField = phaseNumber;
            this.intervalTypeField = intervalType;
            this._harmonicNumberField = harmonicNumber;
            this.isHarmonicsListSnapshotField = isHarmonicsListSnapshot;
        }

        /// <summary>
        /// The only constructor that sets every field; all Set methods end up here.
        /// </summary>
        public QuantityInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber, IntervalType intervalType, PhaseWiring wiring, int harmonicNumber, bool isHarmonicsListSnapshot, AdditionalQuantityInfo additionalInfo)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
            this.phaseNumberField = phaseNumber;
            this.intervalTypeField = intervalType;
            this._harmonicNumberField = harmonicNumber;
            this.isHarmonicsListSnapshotField = isHarmonicsListSnapshot;
            this.additionalInfoField = additionalInfo;
            _phaseWiring = wiring;
        }

        public QuantityInfo(QuantityType quantityType, PhaseType phaseType)
        {
            this._quantityTypeField = quantityType;
            this.phaseTypeField = phaseType;
        }

        /// <summary>
        /// Inverted into the snapshot flag: true clears it and false sets it. The quantity type is
        /// unchanged, so IsSingleHarmonic also needs a harmonic quantity type.
        /// </summary>
        public QuantityInfo SetIsSingleHarmonic(bool newValue)
        {
            return this.SetIsHarmonicListSnapshot(!newValue);
        }

        /// <summary>
        /// Replaces phase type and harmonic number and clears the snapshot flag in a single copy.
        /// </summary>
        public QuantityInfo SetIsSingleHarmonic(PhaseType phaseType, int harmonicNumber)
        {
            return new QuantityInfo(this._quantityTypeField, phaseType, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, harmonicNumber, false, this.additionalInfoField);
        }

        public QuantityInfo SetIsHarmonicListSnapshot(bool newValue)
        {
            return new QuantityInfo(this._quantityTypeField, this.phaseTypeField, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, this._harmonicNumberField, newValue, this.additionalInfoField);
        }

        /// <summary>
        /// Sets the snapshot flag and replaces the quantity type together, keeping everything else.
        /// </summary>
        public QuantityInfo SetIsHarmonicListSnapshot(QuantityType quantityType)
        {
            return new QuantityInfo(quantityType, this.phaseTypeField, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, this._harmonicNumberField, true, this.additionalInfoField);
        }

        /// <summary>
        /// Inter-harmonic lists use the same snapshot flag as harmonic lists; only the quantity
        /// type tells them apart.
        /// </summary>
        public QuantityInfo SetIsInterHarmonicListSnapshot(QuantityType quantityType)
        {
            return this.SetIsHarmonicListSnapshot(quantityType);
        }

        public QuantityInfo SetIsInterHarmonicListSnapshot(bool newValue)
        {
            return this.SetIsHarmonicListSnapshot(newValue);
        }

        public QuantityInfo SetIntervalType(IntervalType intervalType)
        {
            return new QuantityInfo(this._quantityTypeField, this.phaseTypeField, this.phaseNumberField, intervalType, this._phaseWiring, this._harmonicNumberField, this.isHarmonicsListSnapshotField, this.additionalInfoField);
        }

        public QuantityInfo SetPhaseType(PhaseType phaseType)
        {
            return new QuantityInfo(this._quantityTypeField, phaseType, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, this._harmonicNumberField, this.isHarmonicsListSnapshotField, this.additionalInfoField);
        }

        public QuantityInfo SetPhaseNumber(int phaseNumber)
        {
            return new QuantityInfo(this._quantityTypeField, this.phaseTypeField, phaseNumber, this.intervalTypeField, this._phaseWiring, this._harmonicNumberField, this.isHarmonicsListSnapshotField, this.additionalInfoField);
        }

        public QuantityInfo SetQuantityType(QuantityType quantityType)
        {
            return new QuantityInfo(quantityType, this.phaseTypeField, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, this._harmonicNumberField, this.isHarmonicsListSnapshotField, this.additionalInfoField);
        }

        /// <summary>
        /// The snapshot flag stays as it is.
        /// </summary>
        public QuantityInfo SetHarmonicNumber(int harmonicNumber)
        {
            return new QuantityInfo(this._quantityTypeField, this.phaseTypeField, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, harmonicNumber, this.isHarmonicsListSnapshotField, this.additionalInfoField);
        }

        public QuantityInfo SetAdditionalInfo(AdditionalQuantityInfo additionalQuantityInfo)
        {
            return new QuantityInfo(this._quantityTypeField, this.phaseTypeField, this.phaseNumberField, this.intervalTypeField, this._phaseWiring, this._harmonicNumberField, this.isHarmonicsListSnapshotField, additionalQuantityInfo);
        }

        public bool MatchesCriteria(QuantityInfo otherQuantityInfo, GroupCriteria groupBy)
        {
            switch (groupBy)
            {
                case GroupCriteria.Phase:
                    // All vs not totals
                    return (this.PhaseType != PhaseType.Totals && otherQuantityInfo.PhaseType != PhaseType.Totals && this.PhaseNumber == otherQuantityInfo.PhaseNumber) || this.PhaseType == PhaseType.Totals;
                case GroupCriteria.Quantity:
                    return PQConversion.GetQuantityTypeWithoutQualifierAndSign(this.QuantityType) == PQConversion.GetQuantityTypeWithoutQualifierAndSign(otherQuantityInfo.QuantityType) &&
                            PQConversion.GetQuantitySign(this.QuantityType) == PQConversion.GetQuantitySign(otherQuantityInfo.QuantityType);
                default:
                    throw new NotImplementedException("Unknown GroupCriteria");
            }
        }


        public bool IsPhaseTypeLine => this.phaseTypeField == PhaseType.Line;

        public bool IsCumulativePeakQuantity => PQConversion.IsCumulativePeakQuantity(this._quantityTypeField);

        /// <summary>
        /// Tested on the quantity type alone, so it ignores the snapshot flag that IsSingleHarmonic
        /// adds.
        /// </summary>
        public bool IsHarmonic => PQConversion.IsSingleHarmonic(this._quantityTypeField);

        public bool IsInterharmonic => PQConversion.IsSingleInterHarmonic(this._quantityTypeField);

        public bool IsEvent => this._quantityTypeField == QuantityType.Events;

        /// <summary>
        /// A non-QuantityInfo argument becomes null and compares unequal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as QuantityInfo;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The null checks cast to object so they do not call this operator again; two nulls are
        /// equal, and a single null is not. Both the stored fields and the values derived from the
        /// quantity type are compared. PhaseWiring is not among them, so two infos that differ only
        /// in wiring are equal.
        /// </summary>
        public static bool operator ==(QuantityInfo left, QuantityInfo right)
        {
            if ((object)left != null && (object)right != null)
            {
                if (left.QuantityCategory != right.QuantityCategory) return false;
                if (left.QuantityTypeWithoutQualifierAndSign != right.QuantityTypeWithoutQualifierAndSign) return false;
                if (left.Qualifier != right.Qualifier) return false;
                if (left.QuantitySign != right.QuantitySign) return false;
                if (left.QuantityType != right.QuantityType) return false;
                if (left.PhaseType != right.PhaseType) return false;
                if (left.PhaseNumber != right.PhaseNumber) return false;
                if (left.IsSingleHarmonic != right.IsSingleHarmonic) return false;
                if (left.IsSingleInterHarmonic != right.IsSingleInterHarmonic) return false;
                if (left.IsHarmonicsListSnapshot != right.IsHarmonicsListSnapshot) return false;
                if (left.HarmonicNumber != right.HarmonicNumber) return false;
                if (left.IntervalType != right.IntervalType) return false;
                if (left.AdditionalInfo != right.AdditionalInfo) return false;
                if (left.IsPhaseTypeLine != right.IsPhaseTypeLine) return false;
                if (left.IsCumulativePeakQuantity != right.IsCumulativePeakQuantity) return false;
                if (left.IsHarmonic != right.IsHarmonic) return false;
                if (left.IsInterharmonic != right.IsInterharmonic) return false;
                if (left.IsEvent != right.IsEvent) return false;
                return true;
            }
            else if ((object)left == null && (object)right == null)
                return true;
            return false;
        }

        /// <summary>
        /// The negation of ==, so it follows the same null rules.
        /// </summary>
        public static bool operator !=(QuantityInfo left, QuantityInfo right)
        {
            return !(left == right);
        }

        [XmlIgnore]
        public PQType PQType => Elsalix.PowerView.PQ.PQType.QuantityInfo;
    }

    /// <summary>
    /// Phase numbers of a quantity (<see cref="QuantityInfo.PhaseNumber"/>) run from 1; Invalid marks none (Reporting's LANRIMEX
    /// harmonic table leaves such measurements out).
    /// </summary>
    public static class PhaseNo
    {
        public const int Invalid = 0;
    }
}
