/*
 * Holds inrush trigger settings (level, slope, duration and pretrigger) as a serializable object
 * that reports its PQType and supports value comparison and deep copying through IUniqueDeepCopy.
 * Equals and IsDeepCopyOf compare the same four properties and require the exact same runtime
 * type, so a derived instance never matches a base one.
 */
using Elsalix.PowerView.PQ.PV;
using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    [Serializable]
    public class InrushXtSettings : IUniqueDeepCopy, ITypeInfo
    {
        public double InrushLevel { get; set; }
        public InrushSlopeEnum InrushSlope { get; set; }
        public double InrushDuration { get; set; }
        public double InrushPretrigger { get; set; }

        public override bool Equals(object obj)
        {
            // The same reference returns true before any property is compared.
            if (this == obj)
            {
                return true;
            }

            // An exact type match is required; null or a subclass instance falls through to the
            // base comparison.
            if (null != obj && obj.GetType().Equals(GetType()))
            {
                if (obj is InrushXtSettings right)
                {
                    if (InrushDuration != right.InrushDuration)
                    {
                        return false;
                    }

                    if (InrushLevel != right.InrushLevel)
                    {
                        return false;
                    }

                    if (InrushPretrigger != right.InrushPretrigger)
                    {
                        return false;
                    }

                    if (InrushSlope != right.InrushSlope)
                    {
                        return false;
                    }

                    return true;
                }
            }

            // The references already differ here, so the base reference comparison yields false.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// New instance with all four values copied; they are value types, so the copy shares
        /// nothing with the source.
        /// </summary>
        public InrushXtSettings GetUniqueDeepCopy()
        {
            return new InrushXtSettings
            {
                InrushDuration = this.InrushDuration,
                InrushLevel = this.InrushLevel,
                InrushPretrigger = this.InrushPretrigger,
                InrushSlope = this.InrushSlope
            };
        }

        /// <summary>
        /// Returns false for null or another runtime type; because doubles are compared with !=, a
        /// NaN setting never matches, not even its own copy.
        /// </summary>
        public bool IsDeepCopyOf(InrushXtSettings obj)
        {
            if (null != obj && obj.GetType().Equals(GetType()))
            {
                if (obj is InrushXtSettings right)
                {
                    if (InrushSlope != right.InrushSlope)
                    {
                        return false;
                    }

                    if (InrushLevel != right.InrushLevel)
                    {
                        return false;
                    }

                    if (InrushDuration != right.InrushDuration)
                    {
                        return false;
                    }

                    if (InrushPretrigger != right.InrushPretrigger)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The untyped interface members forward to the typed ones; an argument of another type
        /// becomes null through as and so yields false.
        /// </summary>
        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as InrushXtSettings);

        /// <summary>
        /// Computed type tag, excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        public PQType PQType => PQType.InrushXtSettings;
    }
}
