/*
 * Holds one connection-check reading made of a quantity type, a phase number and an integer value,
 * all serialized as XML attributes. GetUniqueDeepCopy builds a new instance from the three fields,
 * and IsDeepCopyOf compares the same three fields, so the two agree only while both name every
 * field.
 */
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    public class ConnectionCheckValue : IUniqueDeepCopy
    {
        [XmlAttribute] public int Value { get; set; }
        [XmlAttribute] public int PhaseNo { get; set; }
        [XmlAttribute] public ConnectionCheckEnum QuantityType { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create an instance before it
        /// fills in the attributes.
        /// </summary>
        public ConnectionCheckValue()
        {
        }

        /// <summary>
        /// Phase number 0 is used when no phase is given.
        /// </summary>
        public ConnectionCheckValue(ConnectionCheckEnum quantityType, int value)
            : this(quantityType, 0, value)
        {
        }

        public ConnectionCheckValue(ConnectionCheckEnum quantityType,int phaseNo, int value)
        {
            QuantityType = quantityType;
            Value = value;
            PhaseNo = phaseNo;
        }
        
        public override string ToString()
        {
            return $"{QuantityType}, Phase: {PhaseNo}, Value: {Value}";
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        public ConnectionCheckValue GetUniqueDeepCopy()
        {
            return new ConnectionCheckValue()
            {
                Value = Value,
                QuantityType = QuantityType,
                PhaseNo = PhaseNo
            };
        }

        public bool IsDeepCopyOf(object obj)
        {
            // Null, or any other runtime type including a subclass, gives false even when the
            // fields would match.
            if (obj != null && obj.GetType() == GetType())
            {
                ConnectionCheckValue val = obj as ConnectionCheckValue;
                if(Value != val.Value) { return false; }
                if (QuantityType != val.QuantityType) { return false; }
                if (PhaseNo != val.PhaseNo) { return false; }

                return true;
            }
            return false;
        }
    }
}
