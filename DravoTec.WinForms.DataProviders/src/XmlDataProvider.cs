/*
 * Reads tabular rows from XML. Rows come either from a loaded document, where MoveNext walks from
 * the first ROW child of the root, or from an enumerator set by the Load overloads that take a
 * node list or an enumerable; the enumerator takes precedence. Columns come from the Columns
 * collection if it is filled. Otherwise they come from COLUMN children of a COLUMNS element, each
 * of which needs NAME and TYPE. Current returns the provider itself, and CurrentNode exposes the
 * current row as a navigator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace DravoTec.WinForms.DataProviders
{
	public class XmlDataProvider : DravoTec.WinForms.Internal.IDataProvider
	{
		private XmlDocument document;

		private XmlNode currentRow;

		private CultureInfo culture;

		private string dateFormat;

		private bool rowsAsElements;

		private bool rowsAsElementsSetByUser;

		private XPathNavigator columnsNavigator;

		private IEnumerator rowEnumerator;

		private XmlColumnCollection columns;

		public XmlDataProvider()
		{
			this.document = new XmlDocument();
			// With no resolver, external resources referenced by the loaded XML are not fetched.
			this.document.XmlResolver = null;
			// Default culture, used for lowercasing TYPE names and for the default date pattern.
			this.culture = new CultureInfo("en-US");
			this.dateFormat = null;
			this.rowEnumerator = null;
			this.rowsAsElementsSetByUser = false;
		}

		public string DateFormat
		{
			get
			{
				return this.dateFormat;
			}
			set
			{
				this.dateFormat = value;
			}
		}

		public CultureInfo Culture
		{
			get
			{
				return this.culture;
			}
			set
			{
				this.culture = value;
			}
		}

		internal bool RowsAsElementsSetByUser
		{
			get
			{
				return this.rowsAsElementsSetByUser;
			}
		}

		public bool RowsAsElements
		{
			get
			{
				return this.rowsAsElements;
			}
			set
			{
				this.rowsAsElements = value;
				// Records that the value was chosen explicitly, as distinct from the default
				// false.
				this.rowsAsElementsSetByUser = true;
			}
		}

		internal XPathNavigator CurrentNode
		{
			get
			{
				// An enumerator set by Load takes priority over the document row.
				if (this.rowEnumerator != null)
				{
					object current = this.rowEnumerator.Current;
					if (current is XPathNavigator)
					{
						return current as XPathNavigator;
					}
					if (current is XmlNode)
					{
						return (current as XmlNode).CreateNavigator();
					}
					// Items that are neither navigators nor nodes yield null.
					return null;
				}
				if (this.currentRow != null)
				{
					return ((IXPathNavigable)this.currentRow).CreateNavigator();
				}
				return null;
			}
		}

		public void LoadXml(string xml)
		{
			this.document.LoadXml(xml);
		}

		public void Load(string fileName)
		{
			this.document.Load(fileName);
		}

		public void Load(Stream stream)
		{
			this.document.Load(stream);
		}

		public void Load(XmlNodeList nodeList)
		{
			// Only the row source changes here. No COLUMNS element is captured, so columns come
			// from Columns or the document.
			this.rowEnumerator = nodeList.GetEnumerator();
		}

		public void Load(IEnumerable enumerable)
		{
			List<XPathNavigator> rows = new List<XPathNavigator>();
			foreach (object item in enumerable)
			{
				// Each item must implement IXPathNavigable or the cast throws. Element names are
				// compared ignoring case, and other elements are skipped.
				XPathNavigator navigator = ((IXPathNavigable)item).CreateNavigator();
				if (navigator.Name.Equals("COLUMNS", StringComparison.OrdinalIgnoreCase))
				{
					this.columnsNavigator = navigator;
				}
				else if (navigator.Name.Equals("ROW", StringComparison.OrdinalIgnoreCase))
				{
					rows.Add(navigator);
				}
			}
			// With no ROW items, any previous enumerator stays, or MoveNext falls back to the
			// document.
			if (rows.Count > 0)
			{
				this.rowEnumerator = rows.GetEnumerator();
			}
		}

		public XmlColumnCollection Columns
		{
			get
			{
				if (this.columns == null)
				{
					this.columns = new XmlColumnCollection();
				}
				return this.columns;
			}
		}

		object DravoTec.WinForms.Internal.IDataProvider.Current
		{
			get
			{
				return this;
			}
		}

		PropertyDescriptorCollection DravoTec.WinForms.Internal.IDataProvider.GetItemProperties()
		{
			int index = 0;
			PropertyDescriptor[] descriptors = null;
			if (this.dateFormat == null)
			{
				// The pattern is fixed at the first call; for en-US it is "M/d/yyyy".
				this.dateFormat = this.culture.DateTimeFormat.ShortDatePattern;
			}
			// An explicitly filled Columns collection overrides any column definitions in the XML.
			if (this.columns != null && this.columns.Count > 0)
			{
				descriptors = new PropertyDescriptor[this.columns.Count];
				foreach (XmlColumn column in this.columns)
				{
					descriptors[index++] = new XmlValueDescriptor(column.Name, column.Type, column.Description);
				}
			}
			else
			{
				XPathNodeIterator columnNodes = null;
				if (this.columnsNavigator != null)
				{
					columnNodes = this.columnsNavigator.SelectChildren("COLUMN", this.columnsNavigator.NamespaceURI);
				}
				else if (this.document.DocumentElement != null)
				{
					// The indexer returns the first child element named exactly COLUMNS.
					XmlElement columnsElement = this.document.DocumentElement["COLUMNS"];
					if (columnsElement != null)
					{
						XPathNavigator navigator = columnsElement.CreateNavigator();
						columnNodes = navigator.SelectChildren("COLUMN", navigator.NamespaceURI);
					}
				}
				if (columnNodes != null)
				{
					descriptors = new PropertyDescriptor[columnNodes.Count];
					foreach (XPathNavigator columnNode in columnNodes)
					{
						string name = columnNode.GetAttribute("NAME", columnNode.NamespaceURI);
						string type = columnNode.GetAttribute("TYPE", columnNode.NamespaceURI);
						string description = columnNode.GetAttribute("DESCRIPTION", columnNode.NamespaceURI);
						// DESCRIPTION may be absent, in which case GetAttribute gives an empty
						// string. NAME and TYPE are required.
						if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(type))
						{
							throw new Exception(ResourceLookup.GetString("InvalidColumnAttrs"));
						}
						descriptors[index++] = new XmlValueDescriptor(name, this.ParseColumnType(type), description);
					}
				}
			}
			// Having no column definitions at all is reported as an invalid XML file.
			if (descriptors == null || descriptors.Length == 0)
			{
				throw new Exception(ResourceLookup.GetString("InvalidXmlFile"));
			}
			return new PropertyDescriptorCollection(descriptors);
		}

		int DravoTec.WinForms.Internal.IDataProvider.Position
		{
			get
			{
				// Position and Count are not tracked, so both read as -1 and setting Position has
				// no effect.
				return -1;
			}
			set
			{
			}
		}

		int DravoTec.WinForms.Internal.IDataProvider.Count
		{
			get
			{
				return -1;
			}
		}

		bool DravoTec.WinForms.Internal.IDataProvider.MoveNext()
		{
			bool result;
			try
			{
				if (this.rowEnumerator != null)
				{
					result = this.rowEnumerator.MoveNext();
				}
				else
				{
					if (this.currentRow != null)
					{
						// Later calls take the next sibling node, whatever its name.
						this.currentRow = this.currentRow.NextSibling;
					}
					else
					{
						// If there is no root element, the resulting exception is caught below and
						// ends the rows.
						this.currentRow = this.document.DocumentElement["ROW"];
					}
					result = this.currentRow != null;
				}
			}
			catch
			{
				// Any exception while advancing is treated as the end of the rows.
				result = false;
			}
			return result;
		}

		DravoTec.WinForms.Internal.DataProviderFlags DravoTec.WinForms.Internal.IDataProvider.Flags
		{
			get
			{
				return DravoTec.WinForms.Internal.DataProviderFlags.RecordBased;
			}
		}

		event DravoTec.WinForms.Internal.DataChangedEventHandler DravoTec.WinForms.Internal.IDataProvider.DataChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		private Type ParseColumnType(string typeName)
		{
			// Lowercased first, so "Date" or "DATE" maps to DateTime. Any unlisted name throws.
			switch (typeName.ToLower(this.culture))
			{
				case "string":
					return typeof(string);
				case "integer":
					return typeof(int);
				case "double":
					return typeof(double);
				case "short":
					return typeof(short);
				case "float":
					return typeof(float);
				case "boolean":
					return typeof(bool);
				case "byte":
					return typeof(byte);
				case "date":
					return typeof(DateTime);
			}
			throw new Exception(ResourceLookup.GetString("InvalidColumnType"));
		}
	}
}
