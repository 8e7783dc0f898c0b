/*
 * Holds a signaling frequency, an index and a Signaling3sLimit as an immutable value that is
 * written through the field attributes. Each Set method builds a new instance with one value
 * replaced and the others copied, so callers must keep the returned object. Equality compares the
 * frequency and index only.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public class AdditionalQuantityInfo : WeakXmlImmutableObject, ITypeInfo
    {
        [SerializeImmutableAs("Signaling3sLimit")]
        private readonly double _signaling3sLimit = 0;

        [SerializeImmutableAs("SignalingFrequency")]
        private readonly double _signalingFrequency = 0;

        [SerializeImmutableAs("SignalingIndex")]
        private readonly int _signalingIndex;

        public double Signaling3sLimit
        {
            get { return _signaling3sLimit; }
        }

        public double SignalingFrequency
        {
            get { return _signalingFrequency; }
        }

        public int SignalingIndex
        {
            get { return _signalingIndex; }
        }

        /// <summary>
        /// Leaves all three values at 0.
        /// </summary>
        public AdditionalQuantityInfo() {}
        /// <summary>
        /// Signaling3sLimit stays at its initializer value of 0.
        /// </summary>
        public AdditionalQuantityInfo(double signalingFrequency, int index)
        {
            _signalingFrequency = signalingFrequency;
            _signalingIndex = index;
        }

        public AdditionalQuantityInfo(double signalingFrequency, double limit, int index)
        {
            _signalingFrequency = signalingFrequency;
            _signalingIndex = index;
            _signaling3sLimit = limit;
        }

        public AdditionalQuantityInfo SetSignalingFrequency(double frequency)
        {
            return new AdditionalQuantityInfo(frequency, _signaling3sLimit, _signalingIndex);
        }

        /// <summary>
        /// Copies the frequency and limit; this instance is left unchanged.
        /// </summary>
        public AdditionalQuantityInfo SetFrequencyIndex(int frequencyIndex)
        {
            return new AdditionalQuantityInfo(_signalingFrequency, _signaling3sLimit, frequencyIndex);
        }

        public override bool Equals(object obj)
        {
            // Any other type casts to null, and a non-null left with a null right gives false.
            return this == (obj as AdditionalQuantityInfo);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(AdditionalQuantityInfo left, AdditionalQuantityInfo right)
        {
            if (!ReferenceEquals(left, null))
                if (!ReferenceEquals(right, null))
                {
                    // Signaling3sLimit is not compared, so (50, 1.0, 2) equals (50, 9.0, 2).
                    if (left.SignalingFrequency != right.SignalingFrequency)
                        return false;
                    if (left.SignalingIndex != right.SignalingIndex)
                        return false;
                    return true;
                }
                else //left not null
                    return false;
            else if (!ReferenceEquals(right, null))//right not null
                return false;
            
            
            // Reached only when both are null, which counts as equal.
            return true;
        }

        public static bool operator !=(AdditionalQuantityInfo left, AdditionalQuantityInfo right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The type tag is fixed and kept out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PQType PQType => PQType.AdditionalQuantityInfo;
    }
}
