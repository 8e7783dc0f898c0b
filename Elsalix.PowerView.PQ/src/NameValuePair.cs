using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    // Provides a base class for implementing immutable
    // name-value pairs.
    public class NameValuePair<T> : ImmutableObject
    {
        // Get and initialize in constructor and deserialization only
        [SerializeImmutableAs("Name")]
        [SerializeAsAttribute]
        protected readonly string name;
        // Get and initialize in constructor and deserialization only
        [SerializeImmutableAs("Value")]
        [SerializeAsAttribute]
        protected readonly T value;

        // Gets the name in the specified name-value pair.
        public string Name
        {
            get
            {
                return name;
            }
        }

        // Gets the value in the specified name-value pair.
        public T Value
        {
            get
            {
                return value;
            }
        }

        // Initializes a new instance of the
        // NameValuePair class that
        // has the specified name and value.
        public NameValuePair(string name, T value)
        {
            // The fields are readonly, so these assignments and XML deserialization are the only
            // ways the pair gets its contents.
            this.name = name;
            this.value = value;
        }

        // NOTE: Needed for xml deserialization only
        
        // Initializes a new instance of the
        // NameValuePair class that
        // has the default name and value.
        public NameValuePair()
        {
        }

        // Returns a string that represents the current object.
        public override string ToString()
        {
            // A value equal to default(T) prints as "Null", so for a value type a real zero or
            // false is shown as "Null" too; the casts box both sides, so the comparison is by
            // reference and only a null reference value is caught reliably.
            return
                (name != null ? name : "Null") + " = " +
                ((object)value != (object)default(T) ? value.ToString() : "Null");
        }
    }
}
