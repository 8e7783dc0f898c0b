/*
 * Pairs a name with a double on top of NameValuePair and gives it value equality. The == and !=
 * operators compare Name and Value, and Equals routes through ==. PQType tags the object as
 * NameDoublePair.
 */
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.PQ
{
    public class NameDoublePair : NameValuePair<double>, ITypeInfo
    {
        #region Constructors (2) 

        public NameDoublePair( string name, double value )
            : base( name, value )
        {
        }

        public NameDoublePair()
        { }

        #endregion Constructors 

        public override bool Equals( object obj )
        {
            // The as cast turns any other type into null, and this is never null here, so Equals
            // is false for objects that are not NameDoublePair.
            return this == obj as NameDoublePair;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region Operators (2)

        public static bool operator ==( NameDoublePair left, NameDoublePair right )
        {
            // Uses 'is not null' so the null checks do not call this overloaded operator
            // recursively. Two nulls compare equal; exactly one null compares unequal.
            if ( left is not null )
            {
                if ( right is not null )
                {
                    // String inequality here is ordinal and case-sensitive.
                    if ( left.Name != right.Name )
                    {
                        return false;
                    }
                    else
                    {
                        // Uses double comparison, so two NaN values make the pairs unequal, while
                        // 0.0 and -0.0 count as equal.
                        if ( left.Value != right.Value )
                        {
                            return false;
                        }

                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return right is null;
            }
        }

        public static bool operator !=( NameDoublePair left, NameDoublePair right )
        {
            return !( left == right );
        }

        #endregion Operators 

        #region ITypeInfo implementation

        /// <remarks/>
        [XmlIgnore()]
        public PQType PQType
        {
            get
            {
                return PQType.NameDoublePair;
            }
        }

        #endregion

    }
}
