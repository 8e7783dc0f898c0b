/*
 * Builds and caches XmlSerializer instances per target type and uses them to write objects as XML
 * in the PQ namespace or to read XML under a caller-named root. Each of the two static
 * dictionaries is created on first use. It then keeps one serializer per type for the life of the
 * process, so the costly XmlSerializer construction happens once per type and dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common
{
    public static class Serializers
    {
        public static readonly System.Xml.Linq.XNamespace PQNamesepace = "http://tempuri.org/PQData.xsd";
        static Dictionary<Type, XmlSerializer> _pqSerializers;
        static Dictionary<Type, XmlSerializer> _noRootSerializers;

        /// <summary>
        /// The dictionary is passed by ref so the helper can create the static field the first
        /// time. The factory runs only when typeof(T) is not cached yet, and its result is stored
        /// before it is returned.
        /// </summary>
        static XmlSerializer GetSerializer<T>(ref Dictionary<Type, XmlSerializer> dictionary, Func<XmlSerializer> serializerFactory)
        {
            if (dictionary == null)
            {
                dictionary = new Dictionary<Type, XmlSerializer>();
            }

            if (dictionary.ContainsKey(typeof(T)))
            {
                return dictionary[typeof(T)];
            }

            dictionary.Add(typeof(T), serializerFactory());
            return dictionary[typeof(T)];
        }

        /// <summary>
        /// Generate a PV serialized string based on the object provided
        /// </summary>
        public static StringWriter GetPQString<T>(T obj)
        {
            StringWriter sw = new StringWriter();

            // The caller receives the StringWriter itself, and its ToString() gives the XML text.
            GetSerializer<T>(ref _pqSerializers, () => new XmlSerializer(typeof(T), PQNamesepace.NamespaceName)).Serialize(sw, obj);
            return sw;
        }

        /// <summary>
        /// Deserialize the raw xml string into a specified object where the root is obmitted.
        /// </summary>
        public static T GetStrongTypeNoRoot<T>(string obj, string rootName)
        {
            XmlRootAttribute xRoot = new XmlRootAttribute
            {
                ElementName = rootName,
                IsNullable = true
            };

            // The cache is keyed on the type alone, so the serializer built by the first call for
            // a given T is reused by later calls for that T.
            return (T)GetSerializer<T>(ref _noRootSerializers, () => new XmlSerializer(typeof(T), xRoot)).Deserialize(new StringReader(obj));
        }
    }
}
