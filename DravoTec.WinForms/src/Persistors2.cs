/*
 * Reads and writes object settings in two forms, XML text and the Windows registry.
 * XmlPersistWriter writes XML to a stream as objects call its Serialize overloads. It holds each
 * opening tag in a buffer until some content follows, so empty elements and values equal to their
 * defaults are left out. XmlPersistReader loads the whole document and answers the
 * PersistenceBase2 hooks by moving a current node down and back up the tree, taking off each child
 * it reads. RegistryPersister answers the same hooks from subkeys and values. Callers of the
 * writer must call Start first and Dispose last, as these write the root element's tags.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Security;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	#region XmlPersistor
	
	/// <summary>
	/// Enumerates the child nodes of one node by index, and is its own enumerator, so one instance
	/// can be walked once, and again only after Reset.
	/// </summary>
	internal sealed class XmlNodeEnumerator : IEnumerator, IEnumerable
	{
		private XmlNodeList elements;
		private int elementIndex;

		public XmlNodeEnumerator(XmlNode parentNode)
		{
			// Starting at -1 means Current is only valid after the first MoveNext.
			this.elementIndex = -1;
			this.elements = parentNode.ChildNodes;
		}

		#region IEnumerator Members

		object IEnumerator.Current
		{
			get
			{
				return this.elements[this.elementIndex];
			}
		}

		bool IEnumerator.MoveNext()
		{
			++this.elementIndex;
			return (this.elementIndex < this.elements.Count);
		}

		void IEnumerator.Reset()
		{
			this.elementIndex = -1;
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this;
		}

		#endregion
	}

	/// <summary>
	/// Answers the base class's hooks from an in-memory XML tree, where "objects" are child nodes
	/// and the current node is the scope that names are looked up in.
	/// </summary>
	internal sealed class XmlPersistReader : PersistenceBase2, IPersistBase
	{
		private XmlDocument inputDoc;
		private XmlNode currentNode;

		public XmlPersistReader(Stream input, Object owner, CultureInfo culture)
			: base(owner, culture)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities that the document
			// refers to.
			doc.XmlResolver = null;
			try
			{
				doc.Load(input);
				this.currentNode = doc.DocumentElement;
			}
			catch (XmlException)
			{
				// A stream that is not well-formed XML leaves inputDoc null; Start then returns
				// false and every lookup finds nothing.
				doc = null;
			}
			this.inputDoc = doc;
		}

		#region PersistenceBase2 implementation

		/// <summary>Only a document whose root element is the one named is read.</summary>
		public override bool Start(object obj, string name, PersFlags flags)
		{
			// The root element name is compared without regard to case, with the reader's culture,
			// as the writer upper-cases element names.
			if (this.inputDoc == null || String.Compare(this.currentNode.Name, name, true, this.GetCulture()) != 0)
				return false;
			return base.Start(obj, name, flags);
		}

		protected override Object LookupObject(string e)
		{
			XmlNode item = FindChild(e);
			// A node is read once: keys written more than once (the frame's _Pos and _Contents
			// per bar) are then read back in the order they were written.
			if (item != null)
				this.currentNode.RemoveChild(item);
			return item;
		}

		/// <summary>Asking whether a key is there reads no node.</summary>
		bool IPersistBase.CanSerialize(string name)
		{
			return FindChild(name) != null;
		}

		/// <summary>
		/// Returns the first child of the current node whose name, compared without regard to case,
		/// equals the key with the base's current name, if any, put in front of it.
		/// </summary>
		private XmlNode FindChild(string e)
		{
			if (this.inputDoc == null)
			{
				return null;
			}
			{
				// The prefix mirrors how the writer joins an inline object's element name onto its
				// members' names, as in prefix "AXIS" with key "Color" giving AXISCOLOR.
				string path = this.GetCurrentName();
				if (path == null)
					path = e;
				else
					path += e;
				foreach (XmlNode item in this.currentNode)
				{
					if (String.Compare(path, item.Name, true, this.GetCulture()) != 0)
					{
						continue;
					}
					return item;
				}
			}
			return null;
		}

		protected override string ReadValue(string name)
		{
			// With no name, the value comes from the current node itself, not from a child.
			XmlNode node = this.currentNode;
			if (name != null)
			{
				node = (XmlNode)this.LookupObject(name);
				if (node == null)
					return null;
			}
			// With no name given, the next line of the current node's own text is read and taken
			// off, as the writer puts one unnamed value on each line; the text of its child
			// elements is not part of it.
			if (name == null)
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.NodeType != XmlNodeType.Text && child.NodeType != XmlNodeType.CDATA)
						continue;
					// Whitespace-only text nodes, such as indentation between elements, trim to
					// empty and are skipped.
					string text = child.Value.Trim();
					if (text.Length == 0)
						continue;
					int end = text.IndexOf('\n');
					// For text "12\n34", the value "12" is returned and "34" is left in the node
					// for the next unnamed read; the last line leaves the node empty.
					child.Value = end < 0 ? string.Empty : text.Substring(end + 1);
					return (end < 0 ? text : text.Substring(0, end)).Trim();
				}
				return null;
			}
			// A named value is the whole trimmed text of the element found, which LookupObject has
			// already taken off the tree.
			return node.InnerText.Trim();
		}

		/// <summary>
		/// Makes the given node current and returns the previous one, which must be handed back to
		/// FinishObject to restore the scope.
		/// </summary>
		protected override Object ResolveObject(Object node)
		{
			Object saveCurrent = this.currentNode;
			this.currentNode = (XmlNode)node;
			return saveCurrent;
		}

		protected override void FinishObject(Object savedNode)
		{
			this.currentNode = (XmlNode)savedNode;
		}

		protected override string GetItemName(Object node)
		{
			return (node as XmlNode).Name;
		}

		protected override string ReadAttribute(string ea)
		{
			// Attribute names are matched as given, with case, unlike element names.
			XmlAttribute attr = this.currentNode.Attributes[ea];
			return attr == null ? null : attr.Value;
		}

		#region IEnumerable Members

		protected override IEnumerable GetChildren()
		{
			return new XmlNodeEnumerator(this.currentNode);
		}

		#endregion

		protected override void ReleaseObject(Object node)
		{
		}

		#endregion
	}
	#endregion

	#region XmlPersistor

	/// <summary>
	/// Writes XML by hand to a UTF-8 stream writer, rather than through an XmlWriter. The buffer
	/// holds opening tags not yet committed, and numIndent gives the tab depth of each line.
	/// </summary>
	internal sealed class XmlPersistWriter : IPersistBase
	{
		private TextWriter output;
		private PersFlags flags;
		int fileContents;
		private String attrPrefix;
		private StringBuilder buffer;
		int numIndent;
		int fileVersion;
		private CultureInfo culture;
		private String elementCommonName;
		/// <summary>
		/// Stack of elements opened and not yet closed, so closeElement knows which tag and opening
		/// text to finish.
		/// </summary>
		private XmlPersistWriter.ElementStack operation;
		// The element name each object was first written under.
		private Hashtable writtenNames = new Hashtable();

		public XmlPersistWriter(Stream output, CultureInfo culture, PersFlags flags)
		{
			this.output = new StreamWriter(output, Encoding.UTF8);
			this.flags = PersFlags.Xml | flags;
			this.buffer = new StringBuilder(256);
			this.culture = (culture == null) ? CultureInfo.CurrentCulture : culture;
			this.operation = new XmlPersistWriter.ElementStack();
		}

		#region Start

		public bool Start(Object after, String name, PersFlags flags)
		{
			this.elementCommonName = name;

			// Output document header
			output.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			// The root element keeps the name's case as given, unlike the nested elements, which
			// are upper-cased.
			output.WriteLine("<{0}>", this.elementCommonName);
			++this.numIndent;
			this.operation.Clear();
			return true;
		}

		#endregion

		#region writeLine

		/// <summary>
		/// Every written line gets one tab per indent level; the format arguments are then written
		/// after the tabs.
		/// </summary>
		private void writeLine(string format, params Object[] parms)
		{
			StringBuilder line = new StringBuilder();
			line.Append('\t', this.numIndent);
			output.Write(line);
			output.WriteLine(format, parms);
		}

		#endregion

		#region serialize

		private bool serialize(string name, Object value, object forDefault)
		{
			// A null value writes nothing and returns false, whether or not a name is given.
			if (null == value)
				return false;
			// A named value equal to its default is skipped, so it is never written. Callers rely
			// on the false return to know this. Unnamed values are read back in the order they
			// were written, one line each, so none is left out.
			if (name != null && value.Equals(forDefault))
				return false;
			// Writing any value commits the pending opening tags of the elements enclosing it, so
			// they come out before it in order.
			this.persistBufferFlush();
			if (name == null)
				this.writeLine("{0}", SecurityElement.Escape(Convert.ToString(value, this.culture)));
			else
				this.writeLine("<{2}{0}>{1}</{2}{0}>", name.ToUpper(this.culture), SecurityElement.Escape(Convert.ToString(value, this.culture)), this.attrPrefix);
			return true;
		}

		private void persistBufferFlush()
		{
			if (this.buffer.Length != 0)
			{
				this.output.Write(this.buffer);
				this.buffer.Length = 0;
			}
		}

		#endregion

		#region IPersistor Members

		public bool Serialize(string s, ref bool y, bool y0)
		{
			return this.serialize(s, y, y0);
		}

		bool IPersistBase.Serialize(string s, ref int y, int y0)
		{
			return this.serialize(s, y, y0);
		}

		bool IPersistBase.Serialize(string s, ref short y, short y0)
		{
			return this.serialize(s, y, y0);
		}

		bool IPersistBase.Serialize(string s, ref double y, double y0)
		{
			return this.serialize(s, y, y0);
		}

		bool IPersistBase.Serialize(string s, ref float y, float y0)
		{
			return this.serialize(s, y, y0);
		}

		public bool Serialize(string s, ref String value)
		{
			return this.serialize(s, value, null);
		}

		bool IPersistBase.Serialize(String s, ref Color clr)
		{
			// An empty color writes nothing. A color with no known name is written as "#" followed
			// by its ARGB hex name.
			if (clr.IsEmpty)
				return false;
			if (!clr.IsNamedColor)
				return this.serialize(s, "#" + clr.Name, null);
			return this.serialize(s, clr.Name, null);
		}

		bool IPersistBase.Serialize(string s, ref Point pt)
		{
			if (pt.IsEmpty)
				return false;
			// A point at the origin counts as empty and is not written; others use Point's own
			// text form.
			return this.serialize(s, pt.ToString(), null);
		}

		bool IPersistBase.Serialize(string s, ref Image img)
		{
			return false;
		}

		bool IPersistBase.Serialize(string s, ref Font fnt)
		{
			if (fnt == null)
				return false;
			// The font's element tag goes into the buffer, not the output, so it can be dropped if
			// every property equals its default.
			int saveBufferLen = buffer.Length;
			buffer.Append('\t', this.numIndent++);
			String name = s.ToUpper(this.culture);
			this.buffer.Append(string.Format(this.culture, "<{0}>\r\n", name));
			String Name = fnt.Name;
			double Size = fnt.Size;
			bool Bold = fnt.Bold;
			bool Italic = fnt.Italic;
			bool Underline = fnt.Underline;
			bool Strikeout = fnt.Strikeout;
			this.serialize("Name", Name, "Arial");
			this.serialize("Size", Size, 8.0);
			this.serialize("Bold", Bold, false);
			this.serialize("Italic", Italic, false);
			this.serialize("Underline", Underline, false);
			this.serialize("Strikeout", Strikeout, false);
			--this.numIndent;
			// Each property written flushes the buffer, so a buffer that is still non-empty here
			// means nothing was written. The tag is then cut back off and the font is left out,
			// though the method still returns true.
			if (this.buffer.Length != 0)
			{
				this.buffer.Length = saveBufferLen;
				return true;
			}
			this.writeLine("</{0}>", name);

			return true;
		}

		public Enum SerializeEnum(String s, Enum e, Enum e0)
		{
			// The enum is written only when it differs from e0; the value passed in is returned
			// either way.
			this.serialize(s, e, e0);
			return e;
		}

		Enum IPersistBase.Serialize(String s, Enum e, Enum e0)
		{
			return this.SerializeEnum(s, e, e0);
		}

		public object Serialize(String s, object obj, String tp, ObjFlags oflags)
		{
			return this.elementNamed(s, obj, tp, null, oflags);
		}

		PersFlags IPersistBase.Flags
		{
			get
			{
				return this.flags;
			}
			set
			{
				this.flags = value;
			}
		}

		int IPersistBase.FileContents
		{
			get
			{
				return this.fileContents;
			}
			set
			{
				this.fileContents = value;
			}
		}

		int IPersistBase.FileVersion
		{
			get
			{
				return this.fileVersion;
			}
			set
			{
				this.fileVersion = value;
			}
		}

		CultureInfo IPersistBase.Culture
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

		#endregion

		public void Dispose()
		{
			--this.numIndent;
			output.WriteLine("</{0}>", this.elementCommonName);
			output.Flush();
		}

		public bool CanSerialize(string name)
		{
			return true;
		}

		System.EventHandler IPersistBase.CreateObjectDelegate
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool OpenElement(string element)
		{
			return this.openElement(element, string.Empty);
		}

		/// <summary>
		/// Appends the indent and the opening tag to the buffer and raises the indent. Nothing
		/// reaches the output until some content flushes the buffer or closeElement decides.
		/// </summary>
		private bool openElement(string element, string attribs)
		{
			if (attribs == null)
				attribs = string.Empty;
			element = element.ToUpper();
			int l = this.buffer.Length;
			this.buffer.Append('\t', this.numIndent++); // indent
			string openTag = string.Format(this.culture, "<{0}{1}>\r\n", element, attribs);
			this.buffer.Append(openTag);
			// Content keeps the opening tag text without its indent, so closeElement can measure
			// it to remove it.
			this.operation.Push(new XmlPersistWriter.ElementEntry(element, openTag));
			return true;
		}

		public void CloseElement()
		{
			this.closeElement(true);
		}

		/// <summary>
		/// Pops the innermost open element. Returns false only when the element had no content and
		/// was dropped; otherwise it returns true.
		/// </summary>
		private bool closeElement(bool empty)
		{
			XmlPersistWriter.ElementEntry op = this.operation.Pop();
			--this.numIndent;
			// A non-empty buffer means no content was flushed since this element opened, so its
			// opening tag is still the last thing buffered.
			if (this.buffer.Length != 0)
			{
				if (empty)
				{
					// numIndent has already been lowered to the tab count this tag was indented
					// with, so the tag and its tabs are removed together.
					this.buffer.Length -= op.Content.Length + this.numIndent;
					return false;
				}
				// Turns the buffered "<NAME attrs>\r\n" into "<NAME attrs/>\r\n" by putting '/'
				// before the last three characters, then writes it out.
				this.buffer.Insert(this.buffer.Length - (1 + 2), '/');
				this.persistBufferFlush();
				return true;
			}
			this.writeLine("</{0}>", op.ElementName);
			return true;
		}

		/// <summary>
		/// Writes one object as an element and returns it. It may instead write a reference to an
		/// earlier element, write the members with no element of their own (Inline or NoElement),
		/// or write list items under it.
		/// </summary>
		private object elementNamed(String element, object value, String typ, String attribs, DravoTec.WinForms.Internal.ObjFlags oflags)
		{
			if (null == value)
				return null;

			bool opened = false;
			if (element != null)
				element = element.ToUpper(this.culture);

			// An object a frame holds that was written before under its own name (a chart's bars)
			// is written as a reference to that name, so that it is read back as the same object.
			string written = (string)this.writtenNames[value];
			// A reference is written only when the caller passes ObjFlags.Contents; otherwise the
			// object is written again in full.
			if (written != null && (oflags & ObjFlags.Contents) != 0)
			{
				this.openElement(element, string.Format(this.culture, " ref=\"{0}\"", written));
				// Passing false keeps the element even though it has no content, so it is written
				// as a self-closing tag that carries the ref attribute.
				this.closeElement(false);
				return value;
			}

			if ((element != null) && ((oflags & (ObjFlags.Inline | ObjFlags.NoElement)) == 0))
			{
				string allAttribs = (attribs == null) ? string.Empty : attribs;
				if ((typ == null) && ((oflags & ObjFlags.NoType) == 0))
				{
					Type type = value.GetType();
					typ = type.ToString();
					Assembly assembly = type.Assembly;

					// The assembly is named only for FullType objects whose type is defined
					// outside this library.
					if (((oflags & ObjFlags.FullType) != 0) && (assembly != GetType().Assembly))
						allAttribs += string.Format(this.culture, " type=\"{0}\" assembly=\"{1}\"", typ, this.assemblyName(assembly));
					else
						allAttribs += string.Format(this.culture, " type=\"{0}\"", typ);
				}
				this.openElement(element, allAttribs);
				opened = true;
			}

			IPersistable persistable = value as IPersistable;
			if (null != persistable)
			{
				string savePrefix = null;
				// Inline objects get no element of their own. Their element name is added to the
				// prefix so their members come out as prefixed siblings, and the prefix is
				// restored afterwards.
				if ((oflags & ObjFlags.Inline) != 0)
				{
					savePrefix = this.attrPrefix;
					if (this.attrPrefix == null)
						this.attrPrefix = element;
					else
						this.attrPrefix += element;
				}
				persistable.Serialize(true, this);
				if ((oflags & ObjFlags.Inline) != 0)
					this.attrPrefix = savePrefix;
			}

			// An array of simple values (an attached object's logical position) is written as an
			// indexed list, as the reader reads arrays back. An array of objects is left out: its
			// items would go without their types and its empty entries, so not its length.
			if (value is Array && SerializationUtils.IsSimpleSerializableType(value.GetType().GetElementType()))
				oflags |= ObjFlags.IndexedList;
			if ((oflags & (ObjFlags.List | ObjFlags.IndexedList)) != 0)
				this.writeIndexedList(value, oflags);

			// An element with no content is dropped unless FullType was asked for or attributes
			// were passed in, since a type attribute alone does not keep it. Only an IPersistable
			// that was kept and not yet recorded has its name recorded, so its first element name
			// is the one later references point to.
			if (opened && this.closeElement(((oflags & ObjFlags.FullType) == 0) && string.IsNullOrEmpty(attribs)) && written == null && persistable != null)
				this.writtenNames[value] = element;

			return value;
		}

		private void writeIndexedList(object value, DravoTec.WinForms.Internal.ObjFlags oflags)
		{
			IEnumerable list = value as IEnumerable;
			IListPersist indexer = value as IListPersist;
			// List items carry no type attribute unless ItemTypes is set.
			DravoTec.WinForms.Internal.ObjFlags aFlags = ((oflags & ObjFlags.ItemTypes) == 0) ? ObjFlags.NoType : default(ObjFlags);
			if (list == null)
				return;
			Object item;
			string[] attrNames = null;
			int lcnt = 0;
			int nb = indexer == null ? 0 : indexer.GetIndexes(out attrNames);
			int[] keys;
			int ki;
			foreach (Object _item in list)
			{
				// Null items write nothing but still advance the count, so for [a, null, b] the
				// indexes written are 0 and 2.
				if (_item == null)
				{
					lcnt++;
					continue;
				}
				item = _item;
				Type type = item.GetType();
				StringBuilder attribs = new StringBuilder();
				if (indexer != null)
				{
					// An IListPersist maps each enumerated entry to its keys and the object to
					// write. A null key array makes every index attribute take the running
					// position instead.
					indexer.EnumeratedItemToIndex(_item, out keys, out item);
					for (ki = 0; ki < nb; ki++)
					{
						int key = (keys != null) ? keys[ki] : lcnt;
						attribs.Append(string.Format(this.culture, " {0}=\"{1}\"", attrNames[ki], key));
					}
					this.elementNamed("ITEM", item, null, attribs.ToString(), aFlags);
					lcnt++;
					continue;
				}
				if ((oflags & ObjFlags.IndexedList) != 0)
					attribs.Append(string.Format(this.culture, " index=\"{0}\"", lcnt));
				if (SerializationUtils.IsSimpleSerializableType(type))
				{
					TypeConverter converter = TypeDescriptor.GetConverter(type);
					this.openElement("ITEM", attribs.ToString());
					// A simple item is converted to text with the writer's culture and written as
					// the unnamed text line of its ITEM element, which is how the reader reads
					// unnamed values back.
					this.serialize(null, converter.ConvertTo(null, this.culture, item, typeof(string)), null);
					this.closeElement(false);
				}
				else
				{
					this.elementNamed("ITEM", item, null, attribs.ToString(), aFlags);
				}
				lcnt++;
			}
		}

		private string assemblyName(Assembly assembly)
		{
			// The VersionIndependent flag decides whether the assembly name is written with or
			// without version details.
			return SerializationUtils.GetAssemblyName(assembly, ((this.flags & PersFlags.VersionIndependent) != 0));
		}
		private class ElementEntry
		{
			public string ElementName;
			public string Content;
			public ElementEntry(string tagName, string openTag)
			{
				this.ElementName = tagName;
				this.Content = openTag;
			}
		}
		private class ElementStack
		{
			private Stack opts;
			public ElementStack()
			{
				this.opts = new Stack();
			}
			public void Push(XmlPersistWriter.ElementEntry operation)
			{
				this.opts.Push(operation);
			}
			public XmlPersistWriter.ElementEntry Pop()
			{
				return (XmlPersistWriter.ElementEntry)this.opts.Pop();
			}
			public void Clear()
			{
				this.opts.Clear();
			}
		}
	}
	#endregion

	#region RegistryPersistor

	/// <summary>
	/// Reads settings from the registry through the base class's hooks: an object is a subkey name,
	/// a value is a registry value, and the open key is the current scope.
	/// </summary>
	internal sealed class RegistryPersister : PersistenceBase2
	{
		private Microsoft.Win32.RegistryKey current;

		public RegistryPersister(Microsoft.Win32.RegistryKey root, string path)
		{
			// Leaves current null if the key is absent, and Start then returns false.
			this.current = root.OpenSubKey(path);
		}

		#region PersistenceBase2 implementation

		protected override Object LookupObject(string e)
		{
			// The name itself stands for the object, since a subkey is only opened when
			// ResolveObject is called.
			return e;
		}

		protected override string ReadValue(string name)
		{
			object v = this.current.GetValue(name);
			return (v == null) ? null : v.ToString();
		}

		protected override Object ResolveObject(Object node)
		{
			// A missing subkey returns null, and the current key stays as it was.
			Microsoft.Win32.RegistryKey key = this.current.OpenSubKey((string)node);
			if (key == null)
				return null;
			Microsoft.Win32.RegistryKey saveCurrent = this.current;
			this.current = key;
			return saveCurrent;
		}

		protected override void FinishObject(Object savedNode)
		{
			// Closes the subkey that ResolveObject opened before making the saved parent key
			// current again.
			this.current.Close();
			this.current = (Microsoft.Win32.RegistryKey)savedNode;
		}

		protected override string GetItemName(Object node)
		{
			return (string)node;
		}

		protected override string ReadAttribute(string ea)
		{
			// The registry has no attributes, so an attribute is read as a value of the same name
			// in the current key.
			return this.ReadValue(ea);
		}

		#region IEnumerable Members

		protected override IEnumerable GetChildren()
		{
			// Children are the names of the current key's subkeys, which are opened one at a time
			// through ResolveObject.
			return this.current.GetSubKeyNames();
		}

		#endregion

		protected override void ReleaseObject(Object node)
		{
			Microsoft.Win32.RegistryKey k = node as Microsoft.Win32.RegistryKey;
			if (k != null)
				k.Close();
		}

		public override void ReleaseAll()
		{
			base.ReleaseAll();
			// Closes the key that is current when release is asked for, after the base class has
			// released its own objects.
			this.current.Close();
		}

		public override bool Start(Object after, string name, PersFlags flags)
		{
			if (this.current == null)
				return false;
			return base.Start(after, name, flags);
		}

		#endregion
	}
	#endregion

}
