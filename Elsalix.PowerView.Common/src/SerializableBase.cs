/*
 * Makes a generic list XML-serializable by wrapping its items in a named inner element. The items
 * are passed to SerializableGenericHelper together with the type list it returns for T. Save and
 * Load do the same for whole files.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public class SerializableBase<T> : List<T>, IXmlSerializable
    {
        #region [Public - Properties]

        protected virtual string XmlElementName
        {
            get
            {
                return "List";
            }
        }

        #endregion

        #region [Private - Methods]

        /// <summary>
        /// This field is static in a generic class, so each T gets its own cache, filled on first
        /// use.
        /// </summary>
        private static Type[] _derivedTypes;

        protected static Type[] GetDerivedTypes()
        {
            if (_derivedTypes == null)
            {
                _derivedTypes = SerializableGenericHelper.GetAssemblyTypes(typeof(T));
            }

            return _derivedTypes;
        }

        #endregion

        #region [Public - Methods]

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader) 
        {

            bool wasEmpty = reader.IsEmptyElement;

            reader.Read();

            // An empty wrapper has no inner element, and Read has already moved past it, so
            // returning here leaves the reader after the list.
            if (wasEmpty)
            {
                return;
            }

            reader.MoveToContent();

            reader.ReadStartElement(XmlElementName);

            // Items are appended, so any items already in the list are kept.
            this.AddRange(SerializableGenericHelper.Deserialize<List<T>>(reader, GetDerivedTypes()));

            reader.ReadEndElement();

            // The first ReadEndElement closes the inner element, and this one closes the outer
            // wrapper, which WriteXml leaves to its caller.
            reader.ReadEndElement();

        }
        public void WriteXml(XmlWriter writer)
        {

            writer.WriteStartElement(XmlElementName);

            SerializableGenericHelper.Serialize<List<T>>(this, writer, GetDerivedTypes());

            writer.WriteEndElement();

        }
        public void Save(string fileName)
        {
            SerializableGenericHelper.SaveAs(this, fileName, GetDerivedTypes());
        }
        public static SerializableBase<T> Load(string fileName)
        {
            return SerializableGenericHelper.Open<SerializableBase<T>>(fileName, GetDerivedTypes());
        }

        #endregion
        
    }
}
