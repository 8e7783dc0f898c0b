/*
 * Holds one channel ratio entry (a phase number, a range and a ratio) whose three values are
 * written as XML attributes. The copy constructor and GetUniqueDeepCopy both build a new instance
 * field by field. Equals and IsDeepCopyOf compare the same three values, and GetHashCode combines
 * them. The PQType property reports a fixed type tag that does not depend on the stored values.
 */
using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    public class PQChannelRatio : IUniqueDeepCopy, ITypeInfo
    {
        #region Compound properties

        private int phaseNumber;
        [XmlAttribute]
        public int PhaseNumber
        {
            get
            {
                return this.phaseNumber;
            }
            set
            {
                this.phaseNumber = value;
            }
        }

        private double range;
        [XmlAttribute]
        public double Range
        {
            get
            {
                return this.range;
            }
            set
            {
                this.range = value;
            }
        }

        private double ratio;
        [XmlAttribute]
        public double Ratio
        {
            get
            {
                return this.ratio;
            }
            set
            {
                this.ratio = value;
            }
        }

        #endregion

        #region Constructors

        public PQChannelRatio(int phaseNumber, double range, double ratio)
        {
            this.phaseNumber = phaseNumber;
            this.range = range;
            this.ratio = ratio;
        }

        public PQChannelRatio()
        {            
        }

        /// <summary>
        /// Copies the three values from copy, so a null argument throws NullReferenceException.
        /// </summary>
        public PQChannelRatio(PQChannelRatio copy)
        {
            this.phaseNumber = copy.phaseNumber;
            this.range = copy.range;
            this.ratio = copy.ratio;
        }

        #endregion

        #region IUniqueDeepCopy Members

        /// <summary>
        /// Needs the exact same runtime type, so a subclass instance is never equal to a base
        /// instance. The double values use !=, so an instance whose Range or Ratio is NaN is not
        /// equal even to its own copy.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                PQChannelRatio channel = obj as PQChannelRatio;

                if (channel != null)
                {
                    if (PhaseNumber != channel.PhaseNumber)
                    {
                        return false;
                    }

                    if (Range != channel.Range)
                    {
                        return false;
                    }

                    if (Ratio != channel.Ratio)
                    {
                        return false;
                    }

                    return true;
                }
            }

            // Reached only for null or a different type; with object as the base this is reference
            // equality, which already failed above, so the result is false.
            return base.Equals(obj);
        }

        /// <summary>
        /// Combines the same fields that Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = this.phaseNumber.GetHashCode();
                // unchecked lets the multiply wrap instead of throwing; for example phaseNumber 2
                // gives 2, then 2 * 397 = 794 is XORed with the range hash.
                hash = (hash * 397) ^ this.range.GetHashCode();
                hash = (hash * 397) ^ this.ratio.GetHashCode();
                return hash;
            }
        }

        public PQChannelRatio GetUniqueDeepCopy()
        {
            return new PQChannelRatio()
            {
                PhaseNumber = this.PhaseNumber,
                Range = this.Range,
                Ratio = this.Ratio
            };
        }

        /// <summary>
        /// Checks only that the values match, not that the references differ, so an instance counts
        /// as a deep copy of itself; null gives false.
        /// </summary>
        public bool IsDeepCopyOf(PQChannelRatio obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                PQChannelRatio channel = obj;

                if (channel != null)
                {
                    if (PhaseNumber != channel.PhaseNumber)
                    {
                        return false;
                    }

                    if (Range != channel.Range)
                    {
                        return false;
                    }

                    if (Ratio != channel.Ratio)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        #region IUniqueDeepCopy Members

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            // The as cast turns any object that is not a PQChannelRatio into null, which gives
            // false.
            return this.IsDeepCopyOf(other as PQChannelRatio);
        }

        #endregion

        #endregion

        #region ITypeInfo Members

        [XmlIgnore]
        public PQType PQType
        {
            get { return PQType.PQChannelRatio; }
        }

        #endregion
    }
}
