/*
 * Pairs a quantity description (QuantityInfo) with its unit (UnitInfo) as one value whose two
 * readonly fields are set only by constructors. Constructors that take no unit get one from
 * PQConversion.GetDefaultUnit for the quantity type, and the two-argument form uses phase number
 * 0. Equality compares both parts with their own operators, so two separately built instances with
 * equal parts are equal. ToString renders the quantity text followed by the unit text in square
 * brackets.
 */
using System.Text;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public class QuantityUnitInfo : ImmutableObject, ISupportQuantityUnit
    {
        [SerializeImmutableAs("QuantityInfo")]
        readonly QuantityInfo _quantityInfo;
        public QuantityInfo QuantityInfo => _quantityInfo;

        [SerializeImmutableAs("UnitInfo")]
        readonly UnitInfo _unitInfo;
        public UnitInfo UnitInfo => _unitInfo;

        #region Constructor

        /// <summary>
        /// Chains to the four-argument constructor with phase number 0 and the quantity type's
        /// default unit.
        /// </summary>
        public QuantityUnitInfo(QuantityType quantityType, PhaseType phaseType)
            :this(quantityType, phaseType, 0, PQConversion.GetDefaultUnit(quantityType))
        {
        }

        public QuantityUnitInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber)
            : this(quantityType, phaseType, phaseNumber, PQConversion.GetDefaultUnit(quantityType))
        {
        }

        /// <summary>
        /// The unit is wrapped without a prefix, so the prefix stays at its enum default.
        /// </summary>
        public QuantityUnitInfo(QuantityType quantityType, PhaseType phaseType, int phaseNumber, Unit unit)
        {
            _quantityInfo = new QuantityInfo(quantityType, phaseType, phaseNumber);
            _unitInfo = new UnitInfo(unit);
        }

        /// <summary>
        /// Stores the given references as they are, so either part may be null.
        /// </summary>
        public QuantityUnitInfo(QuantityInfo qInfo, UnitInfo uInfo)
        {
            _quantityInfo = qInfo;
            _unitInfo = uInfo;
        }

        //needed for serialization
        public QuantityUnitInfo()
        {
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Both fields must be non-null here; an instance left empty after the parameterless
            // constructor would throw.
            sb.Append(_quantityInfo.ToString());
            sb.Append("[");
            sb.Append(_unitInfo.ToString());
            sb.Append("]");

            return sb.ToString();
        }

        #endregion

        #region Operator Overrides

        public override bool Equals(object obj)
        {
            // The as cast turns a null or non-QuantityUnitInfo argument into null, and because
            // this is non-null, the operator then returns false.
            return (this == obj as QuantityUnitInfo);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(QuantityUnitInfo left, QuantityUnitInfo right)
        {
            // Casting to object keeps these null checks from calling this operator again
            // recursively.
            if (((object)left != null) && ((object)right != null))
            {
                if (left.QuantityInfo != right.QuantityInfo)
                    return false;
                
                if (left.UnitInfo != right.UnitInfo)
                    return false;
                
                return true;
            }
            else
            {
                // Two nulls are equal, and exactly one null is unequal.
                if ((object)left == null && (object) right == null)
                    return true;
                else
                    return false;
            }
        }

        public static bool operator !=(QuantityUnitInfo left, QuantityUnitInfo right)
        {
            return !(left == right);
        }
        #endregion

        #region ISupportDiscreteValues Members


        [XmlIgnore]
        public PQType PQType
        {
            // The result is fixed for the type whatever the contents, and XmlIgnore keeps it out
            // of XML output.
            get { return PQ.PQType.QuantityUnitInfo; }
        }

        #endregion
    }
}
