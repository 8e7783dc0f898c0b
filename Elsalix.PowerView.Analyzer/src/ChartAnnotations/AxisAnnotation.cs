using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Class for analyzer annotations (annotations associated with axis values rather than pixel
    /// offset)
    /// </summary>
    [Serializable]
    public class AxisAnnotation : IEquatable<AxisAnnotation>
    {
        #region Properties

        /// <summary>
        /// Quantity to which the annotation is anchored
        /// </summary>
        public QuantityUnitInfo AnchorQuantity { get; set; }

        /// <summary>
        /// Descriptor object for this annotation
        /// </summary>
        public AnnotationDescriptor Descriptor { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisAnnotation"/> class. This constructor
        /// is used only for serialization
        /// </summary>
        public AxisAnnotation()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisAnnotation"/> class
        /// </summary>
        /// <param name="anchorQuantity">Quantity to which the annotation is anchored</param>
        /// <param name="descriptor">Descriptor object for this annotation</param>
        public AxisAnnotation(ISupportQuantityUnit anchorQuantity, AnnotationDescriptor descriptor)
        {
            // A null anchor throws in GetAxisInfo. A null descriptor is accepted here but makes
            // GetDeepCopy, Equals and GetHashCode throw.
            AnchorQuantity = GetAxisInfo(anchorQuantity);
            Descriptor = descriptor;
        }

        private QuantityUnitInfo GetAxisInfo(ISupportQuantityUnit anchorQuantity)
        {
            // An anchor that already is a QuantityUnitInfo is stored as the same instance. Any
            // other implementation is converted, since the property holds only that type.
            QuantityUnitInfo inf = anchorQuantity as QuantityUnitInfo;

            if (inf != null)
                return inf;

            return new QuantityUnitInfo(anchorQuantity.QuantityInfo, anchorQuantity.UnitInfo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a deep copy of this annotation
        /// </summary>
        /// <returns>Deep copy of this annotation</returns>
        public AxisAnnotation GetDeepCopy()
        {
            // Only the descriptor is duplicated. The copy shares the anchor instance with the
            // source, and its descriptor keeps the source ID.
            return new AxisAnnotation()
            {
                AnchorQuantity = AnchorQuantity,
                Descriptor = Descriptor.GetDeepCopy(),
            };
        }

        /// <summary>
        /// Returns string representation of this annotation
        /// </summary>
        /// <returns>String representation of this annotation</returns>
        public override string ToString()
        {
            // This throws if AnchorQuantity is null.
            return AnchorQuantity.GetSymbolUnit() + ": " + Descriptor;
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <c>true</c> if the current object is equal to the other parameter; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(AxisAnnotation other)
        {
            if (other == null)
                return false;

            // Descriptor equality ignores font, border and colour, so annotations that differ only
            // in appearance are equal.
            return AnchorQuantity.Equals(other.AnchorQuantity) && Descriptor.Equals(other.Descriptor);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance;
        ///   otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as AxisAnnotation);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Multiplying the anchor hash before the XOR keeps two identical hashes from
            // cancelling to zero. Changing the descriptor's type, text or position changes the
            // result.
            return AnchorQuantity.GetHashCode() * 397 ^ Descriptor.GetHashCode();
        }

        #endregion
    }
}
