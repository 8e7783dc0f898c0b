/*
 * Gives subclasses XML serialization through IXmlSerializable, by reflection over their fields
 * marked with SerializeImmutableAs. The marked fields are collected once per type and cached.
 * WriteXml puts SerializeAs fields into attributes and the rest into child elements, as text for
 * simple types or through a cached XmlSerializer otherwise. ReadXml reverses this, then fills
 * defaults or throws for fields it did not find. Values are written as invariant text, so a file
 * reads back the same under any culture, and the same cached field list drives GetHashCode.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Names the XML element (or attribute) a field of an ImmutableObject is written as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeImmutableAsAttribute : Attribute
    {
        public SerializeImmutableAsAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Writes the field as an XML attribute of the object's element instead of a child element.
    /// Only for simple values (numbers, enums, strings, ...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeAsAttribute : Attribute
    {
    }

    /// <summary>
    /// The field may be missing from the XML; it then gets this value, given as invariant text
    /// ("" gives null for a field that is not a string).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class OptionalFieldByDefaultValueAttribute : Attribute
    {
        public OptionalFieldByDefaultValueAttribute(string defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public string DefaultValue { get; }
    }

    /// <summary>
    /// An object whose state lies in readonly fields. It is written to XML field by field, each
    /// under its SerializeImmutableAs name, and read back by setting those fields. Reading throws
    /// when a field that is neither optional nor null is missing. The hash code is built from the
    /// readonly attribute fields, so objects that compare equal by value also hash alike.
    /// </summary>
    public abstract class ImmutableObject : IXmlSerializable
    {
        /// <summary>
        /// GetOrAdd may run the factory twice under contention, but both results are equal, so
        /// keeping either one is fine.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, SerializedField[]> FieldsByType = new ConcurrentDictionary<Type, SerializedField[]>();
        /// <summary>
        /// Keyed by type and root name, because the XmlSerializer constructor that takes a root
        /// attribute builds a new serializer assembly every time it is called.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> Serializers = new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        /// <summary>
        /// When false, fields missing from the XML simply keep their initial values.
        /// </summary>
        protected virtual bool AllFieldsRequired => true;

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            var fields = GetFields(GetType());
            // Attributes go first because an XmlWriter accepts attributes only before any child
            // content of the element. A null value is left out, so reading it back counts that
            // field as missing.
            foreach (var field in fields.Where(f => f.AsAttribute))
            {
                var value = field.Field.GetValue(this);
                if (value != null)
                    writer.WriteAttributeString(field.Name, ToText(value));
            }
            foreach (var field in fields.Where(f => !f.AsAttribute))
            {
                var value = field.Field.GetValue(this);
                if (value == null)
                    continue;
                // A complex value is written with an XmlSerializer rooted at the field's name, so
                // ReadXml finds it under the same element name.
                if (IsSimple(field.Field.FieldType))
                    writer.WriteElementString(field.Name, ToText(value));
                else
                    GetSerializer(field.Field.FieldType, field.Name).Serialize(writer, value);
            }
        }

        public void ReadXml(XmlReader reader)
        {
            var fields = GetFields(GetType());
            var found = new HashSet<SerializedField>();
            // Attributes must be read before ReadStartElement, which moves the reader past the
            // start tag.
            foreach (var field in fields.Where(f => f.AsAttribute))
            {
                var text = reader.GetAttribute(field.Name);
                if (text != null)
                {
                    // FieldInfo.SetValue writes readonly fields as well, which is how the object's
                    // readonly state gets filled in.
                    field.Field.SetValue(this, FromText(text, field.Field.FieldType));
                    found.Add(field);
                }
            }

            // Taken before the start tag is consumed; an empty element has no end tag, so
            // ReadEndElement would fail on it.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                reader.MoveToContent();
                // The NodeType None check stops the loop at the end of the input.
                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                {
                    // Text and other non-element content is stepped over.
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }
                    // Matching uses only the local name, so a namespace prefix makes no
                    // difference. Unknown elements are skipped whole, and a field that appears
                    // twice keeps its last value.
                    var field = fields.FirstOrDefault(f => !f.AsAttribute && f.Name == reader.LocalName);
                    if (field == null)
                        reader.Skip();
                    else if (IsSimple(field.Field.FieldType))
                        field.Field.SetValue(this, FromText(reader.ReadElementContentAsString(), field.Field.FieldType));
                    else
                        field.Field.SetValue(this, GetSerializer(field.Field.FieldType, field.Name).Deserialize(reader));
                    if (field != null)
                        found.Add(field);
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
            }

            // Fields are looked up by reference; the cached SerializedField instances make this
            // work without an Equals override. Example: with default "", an int? field becomes
            // null; with default "5" it becomes 5; with no default and AllFieldsRequired, the read
            // throws and names the field.
            foreach (var field in fields.Where(f => !found.Contains(f)))
            {
                if (field.DefaultValue != null)
                    field.Field.SetValue(this, field.DefaultValue.Length == 0 && field.Field.FieldType != typeof(string) ? null : FromText(field.DefaultValue, field.Field.FieldType));
                else if (AllFieldsRequired)
                    throw new XmlException(string.Format("{0}: the value '{1}' is missing.", GetType().Name, field.Name));
            }
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            // Only readonly attribute fields count, so element fields never change the hash. Each
            // step is hash * 31 + field hash, with 0 for null; for two fields this gives (typeHash
            // * 31 + h1) * 31 + h2.
            foreach (var field in GetFields(GetType()).Where(f => f.AsAttribute && f.Field.IsInitOnly))
                hash = hash * 31 + (field.Field.GetValue(this)?.GetHashCode() ?? 0);
            return hash;
        }

        private static SerializedField[] GetFields(Type type)
        {
            return FieldsByType.GetOrAdd(type, t =>
            {
                var result = new List<SerializedField>();
                // The walk goes level by level because private fields of base classes are not
                // returned for the derived type; it stops before ImmutableObject. Derived fields
                // come first, which sets the element order that WriteXml uses.
                for (var current = t; current != null && current != typeof(ImmutableObject); current = current.BaseType)
                {
                    // DeclaredOnly keeps each field from being listed again at a lower level.
                    foreach (var field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var name = field.GetCustomAttribute<SerializeImmutableAsAttribute>();
                        if (name != null)
                            result.Add(new SerializedField(field, name.Name, field.IsDefined(typeof(SerializeAsAttribute)), field.GetCustomAttribute<OptionalFieldByDefaultValueAttribute>()?.DefaultValue));
                    }
                }
                return result.ToArray();
            });
        }

        private static XmlSerializer GetSerializer(Type type, string elementName)
        {
            return Serializers.GetOrAdd(Tuple.Create(type, elementName), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2)));
        }

        private static bool IsSimple(Type type)
        {
            // A Nullable<T> counts as simple when T does.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        private static string ToText(object value)
        {
            // XmlConvert gives XML Schema forms, for example true as "true" and 90 minutes as
            // "PT1H30M", and RoundtripKind keeps a DateTime's Kind. Other types, enums included,
            // go through their TypeConverter with the invariant culture.
            if (value is double)
                return XmlConvert.ToString((double)value);
            if (value is float)
                return XmlConvert.ToString((float)value);
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            if (value is TimeSpan)
                return XmlConvert.ToString((TimeSpan)value);
            if (value is bool)
                return XmlConvert.ToString((bool)value);
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private static object FromText(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(double))
                return XmlConvert.ToDouble(text);
            if (type == typeof(float))
                return XmlConvert.ToSingle(text);
            if (type == typeof(DateTime))
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            if (type == typeof(TimeSpan))
                return XmlConvert.ToTimeSpan(text);
            // XmlConvert.ToBoolean accepts lower-case "true" and "false" (and 1 and 0), so "True"
            // is lowered first.
            if (type == typeof(bool))
                return XmlConvert.ToBoolean(text.Trim().ToLowerInvariant());
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        /// <summary>
        /// Describes one marked field: its name in XML, whether it is written as an attribute, and
        /// its optional default; a null DefaultValue means the field is required.
        /// </summary>
        private sealed class SerializedField
        {
            public SerializedField(FieldInfo field, string name, bool asAttribute, string defaultValue)
            {
                Field = field;
                Name = name;
                AsAttribute = asAttribute;
                DefaultValue = defaultValue;
            }

            public FieldInfo Field { get; }
            public string Name { get; }
            public bool AsAttribute { get; }
            public string DefaultValue { get; }
        }
    }

    /// <summary>
    /// An ImmutableObject that reads any subset of its fields: missing values keep their
    /// initial values.
    /// </summary>
    public abstract class WeakXmlImmutableObject : ImmutableObject
    {
        protected override bool AllFieldsRequired => false;
    }
}
