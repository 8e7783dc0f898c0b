namespace DravoTec.WinForms.DataProviders
{
	using System;
	using System.Collections;
    using System.Collections.Generic;
    using System.Xml.XPath;
 	using DravoTec.WinForms;
    using DravoTec.WinForms.Internal;


	/// <summary>
	/// Defines how Chart should interpret each row in the Data-Source as an XML element. Ignored if Element is null.
	/// </summary>
	public enum RowHeadingSettings
	{
		/// <summary>
		/// Got eXtreme AutoMagic.
		/// </summary>
		Auto,

		/// <summary>
		/// Interpret each row as a date in the format specified in DateFormat, add N days depending on XValueUnit, configures X as DateTime.
		/// </summary>
		DatesAsLabels,
	
		/// <summary>
		/// Interpret each row as an X value. If the value is a DateTime configures X as such.
		/// </summary>
		XValues,

        /// <summary>
        /// Interpret each row as a date in the format specified in DateFormat, configures X as DateTime. 
        /// </summary>
        CompressedXValues
	}
    /// <summary>
    /// Reads one field of the provider's current record by name and converts its text to the
    /// field's type.
    /// </summary>
    class XmlValueDescriptor : TypedDescriptor
    {
        string _n;
        string _description;
        TypeCode _tc;

        public XmlValueDescriptor(string name, Type type, string description)
        : base(name, type)
        {
            _n = name;
            _description = description;
            _tc = Type.GetTypeCode(type);
        }
        public override string DisplayName 
        {
            get 
            { 
                if (!String.IsNullOrEmpty(_description))
                    return _description;
                return _n;
            }
        }

        public override object GetValue(object data_source)
        {
            XmlDataProvider Provider = (XmlDataProvider)data_source;

            string value = null;
            XPathNavigator nav = Provider.CurrentNode;

            // By default a record with child nodes is read from its child elements and one without
            // from its attributes; an explicit user setting overrides this guess.
            bool rowsAsElements = nav.HasChildren;
            if (Provider.RowsAsElementsSetByUser)
            {
                rowsAsElements = Provider.RowsAsElements;
            }
            if (rowsAsElements)
            {
                XPathNodeIterator children = nav.SelectChildren(XPathNodeType.Element);
                IEnumerator enumer = children.GetEnumerator();
                try
                {
                    while (enumer.MoveNext())
                    {
                        XPathNavigator child = (XPathNavigator)enumer.Current;
                        // The name match is exact and case-sensitive, and the first matching child
                        // wins when a name repeats.
                        if (child.Name == _n)
                        {
                            value = child.Value;
                            break;
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumer as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
                // No child with that name gives null, but an element that exists and is empty
                // gives an empty string.
                if (value == null)
                    return null;
            }
            else
            {
                // A missing attribute and an empty one both come back as empty text, so both are
                // treated as no value.
                value = nav.GetAttribute(_n, nav.NamespaceURI);
                if (string.IsNullOrEmpty(value))
                    return null;
            }
            // Empty text is a value only for string fields; for every other type it means no
            // value, since parsing it would throw.
            if (value.Length == 0 && _tc != TypeCode.String) return null;
            switch (_tc)
            {
                case TypeCode.Boolean:
                    // Boolean parsing ignores the culture and accepts only true or false in any
                    // letter case; other text throws.
                    return Boolean.Parse(value);
                case TypeCode.Byte:
                    return Byte.Parse(value, Provider.Culture);
                case TypeCode.Int16:
                    return Int16.Parse(value, Provider.Culture);
                case TypeCode.Int32:
                    return Int32.Parse(value, Provider.Culture);
                case TypeCode.Single:
                    return Single.Parse(value, Provider.Culture);
                case TypeCode.DateTime:
                    // Dates must match the provider's format exactly, e.g. with format yyyy-MM-dd
                    // the text 2020-1-5 throws FormatException.
                    return DateTime.ParseExact(value, Provider.DateFormat, Provider.Culture);
                case TypeCode.Double:
                    return Double.Parse(value, Provider.Culture);
                // These types, and any other type not listed above, are returned as the raw text
                // without conversion.
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.Decimal:
                case TypeCode.DBNull:
                default:
                    return value;

            }
        }

    }

} // DravoTec.WinForms.DataProviders
