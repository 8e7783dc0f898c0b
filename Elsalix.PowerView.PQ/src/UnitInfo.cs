/*
 * Holds a Unit and a UnitPrefix as an immutable pair whose fields are set only by constructors.
 * SetUnit and SetUnitPrefix return new instances rather than changing this one. Constructors that
 * omit the prefix leave it at the enum default, and the QuantityType constructor asks
 * PQConversion.GetDefaultUnit for the unit. Equality is by value over both fields, and Empty is
 * one shared instance with both fields at their defaults.
 */
namespace Elsalix.PowerView.PQ
{
	using System.Xml.Serialization;
	using Elsalix.PowerView.Common;


    public sealed class UnitInfo : ImmutableObject, ITypeInfo
    {
        #region Variables

        [SerializeImmutableAs("Unit")]
        [SerializeAsAttribute]
        [OptionalFieldByDefaultValueAttribute("None")]
        private readonly Unit _unitField;

        [SerializeImmutableAs("UnitPrefix")]
        [SerializeAsAttribute]
        [OptionalFieldByDefaultValueAttribute("None")]
        private readonly UnitPrefix _unitPrefixField;
        
        #endregion

        #region Public Properties

        /// <remarks/>
        public Unit Unit
        {
            get
            {
                return this._unitField;
            }
        }

        /// <remarks/>
        public UnitPrefix UnitPrefix
        {
            get
            {
                return this._unitPrefixField;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Copies both fields, so the new instance is equal but separate; a null argument throws
        /// NullReferenceException on reading Unit.
        /// </summary>
        public UnitInfo(UnitInfo unitInfo)
        {
            _unitField = unitInfo.Unit;
            _unitPrefixField = unitInfo.UnitPrefix;
        }

        /// <summary>
        /// Only the unit is set here, and the prefix keeps its enum default.
        /// </summary>
        public UnitInfo(QuantityType quantityType)
        {
            _unitField = PQConversion.GetDefaultUnit(quantityType);
        }

        public UnitInfo() { }

        public UnitInfo(Unit unit)
        {
            _unitField = unit;
        }

        public UnitInfo(Unit unit, UnitPrefix unitPrefix)
        {
            _unitField = unit;
            _unitPrefixField = unitPrefix;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This instance is unchanged, so callers such as ChangePrefix in the value types must
        /// store the returned object.
        /// </summary>
        public UnitInfo SetUnitPrefix(UnitPrefix unitPrefix)
        {
            return new UnitInfo(_unitField, unitPrefix);
        }

        public UnitInfo SetUnit(Unit unit)
        {
            return new UnitInfo(unit, _unitPrefixField);
        }
 
        #endregion
        #region Operator Overrides

        public override string ToString()
        {
            // With no prefix only the unit name appears; otherwise the two enum names are joined
            // with no separator.
            if (UnitPrefix == UnitPrefix.None)
            {
                return _unitField.ToString();
            }
            else
            {
                return UnitPrefix.ToString() + Unit.ToString();
            }
        }

        public override bool Equals(object obj)
        {
            // A null argument or one of another type becomes null through the as cast, and the
            // result is then false.
            return (this == obj as UnitInfo);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares unit first and then prefix, so two instances are equal only when both enums
        /// match.
        /// </summary>
        public static bool operator ==(UnitInfo left, UnitInfo right)
        {
            if (((object)left != null) && ((object)right != null))
            {
                if (left.Unit != right.Unit)
                    return false;

                if (left.UnitPrefix != right.UnitPrefix)
                    return false;

                return true;
            }
            else
            {
                // Both null counts as equal, and one null as unequal.
                if ((object)left == null && (object) right == null)
                    return true;
                else
                    return false;
            }
        }

        public static bool operator !=(UnitInfo left, UnitInfo right)
        {
            return !(left == right);
        }

        #endregion
        #region ISupportDiscreteValues Members

        [XmlIgnore]
		public PQType PQType
        {
            get { return PQ.PQType.UnitInfo; }
        }

        #endregion

        /// <summary>
        /// Created once and shared by every caller, for example the default constructors of
        /// ScalarValue and VectorValue.
        /// </summary>
        public static UnitInfo Empty { get; } = new UnitInfo();
    }
}
