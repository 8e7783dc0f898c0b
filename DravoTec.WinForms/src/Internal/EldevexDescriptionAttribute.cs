/*
 * Supplies property descriptions by looking up a key in one static dictionary shared by every
 * instance. The first lookup creates that dictionary and fills it from the assembly's XML
 * documentation file, turning each property entry's name into a class-qualified key. If no entry
 * matches, the key itself becomes the description.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

namespace DravoTec.WinForms.Internal
{
    /// <summary>
    /// Summary description for EldevexDescriptionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [ComVisible(false)]
    public sealed class EldevexDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Stays null until the first lookup or until a caller assigns Dictionary.
        /// </summary>
        private static StringDictionary m_Dictionary = null;

        /// <summary>
        /// Ctor needed to use descriptions dictionary
        /// </summary>
        public EldevexDescriptionAttribute()
        {
        }

        /// <summary>
        /// Ctor accepting a description key
        /// </summary>
        public EldevexDescriptionAttribute(string descriptionKey)
        {
            // This sets the text that the base class's Description returns, so the lookup runs
            // whenever the attribute is constructed.
            this.DescriptionValue = this.LookupTranslation(descriptionKey);
        }

        /// <summary>
        /// Reads xml documentation
        /// </summary>
        private void ReadXmlDocumentation()
        {
            string docPath = ProductInfo.ResolveFileUrl(
                Assembly.GetAssembly(this.GetType()).GetName().Name + ".xml",
                false);
            // With no documentation file the dictionary stays empty, so every lookup returns its
            // key.
            if (!File.Exists(docPath))
                return;
            StringDictionary docDictionary = EldevexDescriptionAttribute.Dictionary;
            // load xml doc
            XmlDocument docXml = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            docXml.XmlResolver = null;
            docXml.Load(docPath);
            foreach (XmlNode members in docXml.DocumentElement.ChildNodes)
            {
                if (members.Name != "members")
                    continue;
                foreach (XmlNode member in members.ChildNodes)
                {
                    XmlAttribute nameAttr = member.Attributes["name"];
                    if (nameAttr == null)
                        continue;
                    string memberName = nameAttr.Value;
                    if (memberName == null)
                        continue;
                    // Only property entries ("P:" prefix) become keys.
                    if (!memberName.StartsWith("P:"))
                        continue;
                    int idot = memberName.LastIndexOf('.');
                    // The second search steps back past the class name, so
                    // "P:DravoTec.WinForms.ChartCore.Gallery" becomes "ChartCore.Gallery" and then
                    // "Chart.Gallery"; keys are always class-qualified property names.
                    idot = memberName.LastIndexOf('.', idot - 1);
                    memberName = memberName.Substring(idot + 1);
                    if (memberName.StartsWith("ChartCore."))
                    {
                        memberName = memberName.Replace("ChartCore.", "Chart.");
                    }
                    try
                    {
                        // The value is the text of the entry's first child node, normally its
                        // summary. StringDictionary keys ignore case, so keys that differ only in
                        // case collide. A collision makes Add throw ArgumentException, which is
                        // caught, so the first entry wins.
                        docDictionary.Add(
                            memberName,
                            member.ChildNodes[0].InnerText);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Lookups the translation and returns it
        /// </summary>
        /// <param name="descriptionKey"></param>
        private string LookupTranslation(string descriptionKey)
        {
            // A dictionary assigned through the public setter before the first lookup skips XML
            // loading entirely.
            if (Dictionary == null)
            {
                // It is assigned before reading so that ReadXmlDocumentation fills this same
                // instance. Since it is then non-null, a load that failed with XmlException is not
                // retried and keeps whatever entries were added.
                Dictionary = new StringDictionary();
                try
                {
                    this.ReadXmlDocumentation();
                }
                catch (XmlException)
                {
                }
            }
            // For example, "Chart.Gallery" returns its summary text, while an unknown key is
            // returned unchanged.
            string description = Dictionary[descriptionKey];
            if (description != null)
                return description;
            return descriptionKey;
        }

        /// <summary>
        /// Gets or sets the descriptions dictionary
        /// </summary>
        public static StringDictionary Dictionary
        {
            get { return m_Dictionary; }
            // Assigning null makes the next lookup rebuild the dictionary from the XML file.
            set { m_Dictionary = value; }
        }
    }
}
