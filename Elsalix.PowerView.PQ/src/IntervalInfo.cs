/*
 * Holds an interval type, unit and unit prefix for XML serialization. Each value is paired with a
 * Specified flag that XmlSerializer reads to decide whether to write the element. Setting a value
 * also sets its flag, so default values (Undefined, None) are left out of the output. Equals and
 * IsDeepCopyOf compare only the three values. The copy goes through the setters, so its flags are
 * recomputed from the values.
 */
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public class IntervalInfo : IIntervalInfo, IUniqueDeepCopy, ITypeInfo
    {
        private IntervalType intervalTypeField;

        /// <summary>
        /// Backing flag for IntervalTypeSpecified. The IntervalType setter keeps it in step, but it
        /// can also be overwritten directly through the property.
        /// </summary>
        private bool intervalTypeFieldSpecified;

        private Unit unitField;

        private bool unitFieldSpecified;

        private UnitPrefix unitPrefixField;

        private bool unitPrefixFieldSpecified;

        /// <remarks/>
        public IntervalType IntervalType
        {
            get
            {
                return intervalTypeField;
            }
            set
            {
                intervalTypeField = value;
                // Undefined counts as unspecified, so the element is omitted on serialization.
                // Setting Undefined after a real value also clears the flag.
                intervalTypeFieldSpecified = value != IntervalType.Undefined;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool IntervalTypeSpecified
        {
            get
            {
                return intervalTypeFieldSpecified;
            }
            set
            {
                // Writing this directly can mark a default value as specified or hide a real one.
                // The next IntervalType assignment overwrites it again.
                intervalTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public Unit Unit
        {
            get
            {
                return unitField;
            }
            set
            {
                unitField = value;
                // Unit.None maps to unspecified, following the same rule as the interval type.
                unitFieldSpecified = value != Unit.None;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool UnitSpecified
        {
            get
            {
                return unitFieldSpecified;
            }
            set
            {
                // Manual override, replaced by the next Unit assignment.
                unitFieldSpecified = value;
            }
        }

        /// <remarks/>
        public UnitPrefix UnitPrefix
        {
            get
            {
                return unitPrefixField;
            }
            set
            {
                unitPrefixField = value;
                // UnitPrefix.None is treated as not specified.
                unitPrefixFieldSpecified = value != UnitPrefix.None;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool UnitPrefixSpecified
        {
            get
            {
                return unitPrefixFieldSpecified;
            }
            set
            {
                unitPrefixFieldSpecified = value;
            }
        }

        /// <summary>
        /// Value equality over interval type, unit and prefix. The Specified flags are not
        /// compared, so instances whose flags were changed by hand still compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ( this == obj )
            {
                // Same instances -> 'Equal'
                return true;
            }
            // Null or a different runtime type, including a subclass, falls back to object.Equals.
            // That is reference equality, so it yields false here because the reference check
            // above already failed.
            if ( ( obj == null ) || !obj.GetType().Equals( GetType() ) )
            {
                // Null parameter or derived instance -> overwritten behaviour
                return base.Equals( obj );
            }
            // Because obj has the same runtime type as this, this pattern match always succeeds.
            if ( obj is IntervalInfo other )
            {
                if ( IntervalType != other.IntervalType )
                {
                    return false;
                }

                if ( Unit != other.Unit )
                {
                    return false;
                }

                if ( UnitPrefix != other.UnitPrefix )
                {
                    return false;
                }


                // All checks passed, values are equal
                return true;
            }
            // Overwritten behaviour for derived instances or other invalid cases
            return base.Equals( obj );
        }

        // Implementing GetHashCode keeps VS2008 from complaining by always
        // showing the code analysis warning regardless of whether or not
        // Equals has been implemented or not. It doesn't actually need to be
        // overridden by any derived classes.
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IUniqueDeepCopy Members

        /// <summary>
        /// Builds a fresh instance through the property setters, so each Specified flag is derived
        /// from its value and not copied. A flag set by hand on the source is not carried over.
        /// </summary>
        public IntervalInfo GetUniqueDeepCopy()
        {
            return new IntervalInfo
            {
                IntervalType = IntervalType,
                Unit = Unit,
                UnitPrefix = UnitPrefix,
            };
        }

        /// <summary>
        /// Uses the same value comparison as Equals, but null or a different runtime type returns
        /// false directly. Passing the instance itself also returns true, since only values are
        /// compared.
        /// </summary>
        public bool IsDeepCopyOf( IntervalInfo obj )
        {
            if ( ( obj == null ) || !obj.GetType().Equals( GetType() ) )
            {
                // Null reference or incorrect type -> 'Is not deep copy of'
                return false;
            }
            if ( obj is IntervalInfo other )
            {
                if ( IntervalType != other.IntervalType )
                {
                    return false;
                }

                if ( Unit != other.Unit )
                {
                    return false;
                }

                if ( UnitPrefix != other.UnitPrefix )
                {
                    return false;
                }


                // All checks passed, values are equal
                return true;
            }
            // Overwritten behaviour for derived instances or other invalid cases
            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() { return GetUniqueDeepCopy(); }

        /// <summary>
        /// The as cast turns any argument that is not an IntervalInfo into null, which the typed
        /// method reports as false.
        /// </summary>
        bool IUniqueDeepCopy.IsDeepCopyOf( object other ) { return IsDeepCopyOf( other as IntervalInfo ); }

        #endregion

        /// <remarks/>
        [XmlIgnore]
        public PQType PQType
        {
            // Fixed type tag identifying this object; it is excluded from the XML.
            get
            {
                return PQType.IntervalInfo;
            }
        }
    }
}
