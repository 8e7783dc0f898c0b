/*
 * Holds feature values such as Min and Max in a small dictionary keyed by the integer value of
 * each FeatureType. The Values array is the XML-serialized view: reading it returns the
 * dictionary's array, and setting it rebuilds the dictionary from scratch. The indexer reads and
 * writes single entries. Rescale, equality and the deep-copy members all work through Values. A
 * new instance starts with Min and Max entries already present.
 */
using System;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    [Serializable]
    public class FeatureValues : IUniqueDeepCopy, ITypeInfo
    {
        private SmallEnumDictionary<FeatureValue> _dictFeatureValues;

        [XmlElement("Value")]
        public FeatureValue[] Values
        {
            get { return _dictFeatureValues.ActualArray; }
            // A null array leaves the dictionary empty and null elements are skipped. Each entry
            // is keyed by its own Type, not its array position. Setting Values drops the
            // constructor's Min and Max entries unless the array supplies them.
            set
            {
                _dictFeatureValues = new SmallEnumDictionary<FeatureValue>(2);
                if (value == null)
                    return;
                foreach (FeatureValue fv in value)
                {
                    if (fv == null)
                        continue;
                    _dictFeatureValues.Add((int)fv.Type, fv);
                }
            }
        }

        public FeatureValue this[FeatureType fType]
        {
            // Returns null for an absent feature type instead of running the dictionary lookup.
            // Setting stores or replaces the entry for that type.
            get { return _dictFeatureValues.Contains((int)fType) ? _dictFeatureValues[(int)fType] : null; }
            set { _dictFeatureValues[(int)fType] = value; }
        }

        /// <summary>
        /// Multiplies each entry's Data by ratio, then assigns the array back so the dictionary is
        /// rebuilt from the scaled entries. Example: Min 10 and Max 20 with ratio 0.5 become 5 and
        /// 10.
        /// </summary>
        public void Rescale(double ratio)
        {
            var rescaledValues = Values;
            foreach (var t in rescaledValues)
                t.Data *= ratio;
            Values = rescaledValues;
        }

        public FeatureValues()
        {
            _dictFeatureValues = new SmallEnumDictionary<FeatureValue>(2);
            // Min starts at double.MaxValue and Max at double.MinValue, the most negative double,
            // so before any update Min is larger than Max.
            this[FeatureType.Min] = new FeatureValue(FeatureType.Min, double.MaxValue);
            this[FeatureType.Max] = new FeatureValue(FeatureType.Max, double.MinValue);
        }

        /// <summary>
        /// Two instances of the same runtime type are equal when their Values arrays have the same
        /// length and each position holds the same reference or an equal entry. A null entry on
        /// this side is not compared. Objects of other types fall back to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj == null || !obj.GetType().Equals(GetType()))         // This also checks that obj is of the right type
                return base.Equals(obj);
            if (obj is FeatureValues)
            {
                var other = (FeatureValues)obj;
                if (Values != null)
                {
                    if (Values.Length != other.Values.Length)
                        return false;
                    for (int i = 0, len = Values.Length; i < len; i++)
                        if (!ReferenceEquals(Values[i], other.Values[i]))
                            if (Values[i] != null && !Values[i].Equals(other.Values[i]))
                                return false;
                }
                return true;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Starts from a new instance, which carries its own Min and Max entries. It then assigns
        /// an array of the same length and writes a deep copy of each non-null entry into the array
        /// that res.Values returns.
        /// </summary>
        public FeatureValues GetUniqueDeepCopy()
        {
            var res = new FeatureValues();
            if (Values != null)
            {
                res.Values = new FeatureValue[Values.Length];
                for (int i = 0; i < Values.Length; i++)
                {
                    if (Values[i] != null)
                        res.Values[i] = Values[i].GetUniqueDeepCopy();
                }
            }
            return res;
        }

        /// <summary>
        /// Follows the same steps as Equals but compares entries with IsDeepCopyOf. For null or a
        /// different runtime type it returns false instead of deferring to base.
        /// </summary>
        public bool IsDeepCopyOf(FeatureValues obj)
        {
            if (obj == null || !obj.GetType().Equals(GetType()))         // This also checks that obj is of the right type
                return false;
            if (obj is FeatureValues)
            {
                var other = obj;
                if (Values != null)
                {
                    if (Values.Length != other.Values.Length)
                        return false;
                    for (int i = 0, len = Values.Length; i < len; i++)
                        if (!ReferenceEquals(Values[i], other.Values[i]))
                            if (Values[i] != null && !Values[i].IsDeepCopyOf(other.Values[i]))
                                return false;
                }
                return true;
            }
            return false;
        }

        #region IUniqueDeepCopy<FeatureValues> Members

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        /// <summary>
        /// The as-cast turns any other type into null, which the typed overload reports as false.
        /// </summary>
        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return IsDeepCopyOf(other as FeatureValues);
        }

        #endregion

        #region ITypeInfo<PQType> Members

        /// <summary>
        /// XmlIgnore keeps this constant type tag out of the serialized data.
        /// </summary>
        [XmlIgnore]
        public PQType PQType => PQType.FeatureValues;
        #endregion
    }
}
