/*
 * Reads a tree of stored elements and values back into objects. A derived class supplies the store
 * through the abstract hooks (ReadValue, LookupObject, ResolveObject, ReadAttribute, GetChildren,
 * FinishObject). The typed Serialize overloads each parse one named value with the stored culture.
 * OpenElement and CloseElement keep a stack of the elements entered. SerializeObject enters a
 * child element, creates or reuses the object and lets an IPersistable read its own members by
 * calling back into these overloads, and fills arrays and lists from ITEM children. Every object
 * it returns is appended to objs, so a later Reference value can name it by index; Start clears
 * that list for a new run.
 */
using System;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    internal abstract class PersistenceBase2 : IPersistBase
    {
        /// <summary>
        /// app_assembly is where type names are resolved and can be switched while one object is
        /// read. assembly stays the constructor object's assembly and is passed to object creation.
        /// </summary>
        Assembly app_assembly, assembly;
        /// <summary>
        /// The constructor object's namespace plus "." and the prefix for type names passed to
        /// SerializeObject. Namespace DravoTec.WinForms and type "Axis" give
        /// "DravoTec.WinForms.Axis"; with no constructor object, path is null and the type is used
        /// as given.
        /// </summary>
        string path;
        /// <summary>
        /// Holds the previous app_assembly while an assembly attribute is in force; each push is
        /// popped before the same SerializeObject call returns.
        /// </summary>
        Stack pathStack = new Stack();
        PersFlags flags;
        /// <summary>
        /// Only stored here and exposed through IPersistBase.FileContents.
        /// </summary>
        int fileContents;
        int fileVersion;
        /// <summary>
        /// Creation callback handed to SerializationUtils.CreateSerializedObject for every object
        /// built here.
        /// </summary>
        EventHandler create;

        // global serialization object
        ObjectPersister pg;

        /// <summary>
        /// Every number, enum and converter parse in this class uses this culture.
        /// </summary>
        CultureInfo culture;
        /// <summary>
        /// Name prefix grown while an AppendName object reads itself and restored afterwards;
        /// GetCurrentName returns it.
        /// </summary>
        string element;
        /// <summary>
        /// Element objects entered: OpenElement pushes, CloseElement pops, ReleaseAll walks
        /// whatever is left.
        /// </summary>
        Stack serializedObjs;
        /// <summary>
        /// Every object SerializeObject returns, in order; a Reference value is an index into this
        /// list.
        /// </summary>
        ArrayList objs;
        // The object read under each element name.
        Hashtable named = new Hashtable(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns null when name holds no value; the typed Serialize overloads treat null as
        /// missing.
        /// </summary>
        protected abstract string ReadValue(string name);
        protected abstract object ResolveObject(object obj);
        protected abstract void FinishObject(object obj);
        protected abstract string GetItemName(object obj);
        /// <summary>
        /// Null means there is no child by that name, and OpenElement then returns false.
        /// </summary>
        protected abstract object LookupObject(string name);
        protected abstract void ReleaseObject(object obj);
        protected abstract string ReadAttribute(string name);
        /// <summary>
        /// The children of the element now entered; the array and list readers walk them.
        /// </summary>
        protected abstract IEnumerable GetChildren();

        protected PersistenceBase2()
          : this(null, null)
        {
        }

        /// <summary>
        /// A null culture falls back to CurrentCulture. A null obj leaves path and both assemblies
        /// null.
        /// </summary>
        protected PersistenceBase2(object obj, CultureInfo culture)
        {
            culture = (culture == null) ? CultureInfo.CurrentCulture : culture;
            this.culture = culture;

            if (obj != null) {
                Type type = obj.GetType();
                path = type.Namespace;
                path += ".";
                app_assembly = type.Assembly;
                assembly = app_assembly;
                // Replaces the stack from the field initializer with a fresh empty one.
                pathStack = new Stack();
            }

            // Both bits start set. With Read set, a missing value makes Serialize return false and
            // leave the variable as it was, instead of writing the default.
            flags = PersFlags.Read | PersFlags.Write;

            this.serializedObjs = new Stack();
            this.objs = new ArrayList();
        }

        public virtual bool Start(object obj, string filename, PersFlags flags)
        {
            // Clears objs so Reference indexes count from the first object of this run; always
            // returns true.
            objs.Clear();
            return true;
        }

        public virtual void ReleaseAll()
        {
            // Stack enumeration runs top first and does not pop, so every element still entered is
            // released and stays on the stack.
            foreach (object o in serializedObjs) {
                if (o != null) {
                    ReleaseObject(o);
                }
            }
        }

        public void Dispose()
        {
            // pg exists only if an IPersistable was written through it in SerializeObject; it is
            // disposed only then.
            ReleaseAll();

            if (pg != null) {
                pg.Dispose();
            }
        }

        protected CultureInfo GetCulture()
        {
            return culture;
        }

        protected string GetCurrentName()
        {
            return element;
        }

        #region Serialization Methods

        /// <summary>
        /// Every value overload follows this pattern. A found value is parsed and the result is
        /// true. A missing value with Read set gives false and leaves v unchanged. A missing value
        /// with Read clear sets v = dv and gives true. For example, with the default flags and no
        /// stored "Bold", the result is false and bold keeps its value.
        /// </summary>
        public bool Serialize(string name, ref bool v, bool dv)
        {
            string s = ReadValue(name);
            if (s != null) {
                // v is taken from the out parameter; the helper's return value is not used.
                PersistenceHelper.ParseStringToBoolean(s, out v);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            v = dv;
            return true;
        }

        bool IPersistBase.Serialize(string name, ref int v, int dv)
        {
            string s = ReadValue(name);
            if (s != null) {
                // Int32.Parse with a format provider accepts only a plain integer; other text
                // throws FormatException, which is not caught here.
                v = Int32.Parse(s, culture);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            v = dv;
            return true;
        }

        bool IPersistBase.Serialize(string name, ref short v, short dv)
        {
            string s = ReadValue(name);
            if (s != null) {
                v = Int16.Parse(s, culture);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            v = dv;
            return true;
        }

        bool IPersistBase.Serialize(string name, ref double v, double dv)
        {
            string s = ReadValue(name);
            if (s != null) {
                // Parsed with the stored culture: under a culture whose decimal separator is a
                // comma, "1,5" reads as 1.5, while under the invariant culture the comma is a
                // group separator and it reads as 15.
                v = Double.Parse(s, culture);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            v = dv;
            return true;
        }

        bool IPersistBase.Serialize(string name, ref float v, float dv)
        {
            string s = ReadValue(name);
            if (s != null) {
                v = Single.Parse(s, culture);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            v = dv;
            return true;
        }

        public bool Serialize(string name, ref string v)
        {
            string s = ReadValue(name);
            if (s != null) {
                v = s;
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            // There is no default parameter: a missing string with Read clear becomes null.
            v = null;
            return true;
        }


        bool IPersistBase.Serialize(string name, ref Color v)
        {
            string s = ReadValue(name);
            if (s != null) {
                v = PersistenceHelper.ParseStringToColor(s);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            // A missing colour with Read clear becomes Color.Empty.
            v = Color.Empty;
            return true;
        }

        bool IPersistBase.Serialize(string name, ref Point v)
        {
            string s = ReadValue(name);
            if (s != null) {
                v = PersistenceHelper.ParseStringToPoint(s);
                return true;
            }
            if ((flags & PersFlags.Read) != 0) {
                return false;
            }
            v = Point.Empty;
            return true;
        }

        bool IPersistBase.Serialize(string name, ref Image v)
        {
            string s = null;
            // The stored value is a file path; the image previously held in v is disposed before
            // the one loaded from that file replaces it.
            if (Serialize(name, ref s)) {
                if (v != null) {
                    v.Dispose();
                }
                v = Image.FromFile(s);
            }
            return false;
        }

        bool IPersistBase.Serialize(string name, ref Font v)
        {
            // Defaults for a font: Arial, 8 points, no style.
            string fontName = "Arial";
            bool bold = false, italic = false, underline = false, strikeOut = false;
            float fontSize = 8;

            // A font is a child element with Name, Size, Bold, Italic, Underline and Strikeout
            // values; with no such element, v is left unchanged.
            if (OpenElement(name)) {
                // get font attributes
                if (v != null) {
                    fontName = v.Name;
                    bold = v.Bold;
                    italic = v.Italic;
                    underline = v.Underline;
                    strikeOut = v.Strikeout;
                    fontSize = v.Size;
                } else {
                    fontName = "Arial";
                }
                Serialize("Name", ref fontName);
                // A null name comes back only when the value is missing and Read is clear; Arial
                // is used then.
                if (fontName == null) {
                    fontName = "Arial";
                }

                ((IPersistBase)this).Serialize("Size", ref fontSize, 8f);
                Serialize("Bold", ref bold, false);
                Serialize("Italic", ref italic, false);
                Serialize("Underline", ref underline, false);
                Serialize("Strikeout", ref strikeOut, false);

                // Styles are ORed together: Bold and Underline both true give FontStyle.Bold |
                // FontStyle.Underline.
                FontStyle style = FontStyle.Regular;
                if (bold) {
                    style |= FontStyle.Bold;
                }
                if (italic) {
                    style |= FontStyle.Italic;
                }
                if (underline) {
                    style |= FontStyle.Underline;
                }
                if (strikeOut) {
                    style |= FontStyle.Strikeout;
                }

                // Always builds a new Font sized in points.
                v = new Font(fontName, fontSize, style, GraphicsUnit.Point);
                // Pops the element that OpenElement pushed above.
                CloseElement();
                return true;
            }
            return false;
        }

        public Enum SerializeEnum(string name, Enum v, Enum dv)
        {
            string s = ReadValue(name);
            if (s != null) {
                // Case-insensitive parse by name into v's own enum type, so v must not be null; a
                // name that is not in the enum throws ArgumentException.
                return (Enum)Enum.Parse(v.GetType(), s, true);
            }
            if ((flags & PersFlags.Read) != 0) {
                // There is no bool result here: a missing value with Read set returns v itself,
                // otherwise dv.
                return v;
            }
            return dv;
        }

        Enum IPersistBase.Serialize(string name, Enum v, Enum dv)
        {
            return SerializeEnum(name, v, dv);
        }

        public object Serialize(string name, object obj, string type, ObjFlags nFlags)
        {
            return SerializeObject(name, obj, type, nFlags);
        }

        PersFlags IPersistBase.Flags
        {
            get
            {
                return flags;
            }
            set
            {
                flags = value;
            }
        }

        int IPersistBase.FileContents
        {
            get
            {
                return fileContents;
            }
            set
            {
                fileContents = value;
            }
        }

        int IPersistBase.FileVersion
        {
            get
            {
                return fileVersion;
            }
            set
            {
                fileVersion = value;
            }
        }

        CultureInfo IPersistBase.Culture
        {
            get
            {
                return culture;
            }
            set
            {
                culture = value;
            }
        }

        public bool CanSerialize(string name)
        {
            // True only when ReadValue finds a value under name; the value itself is discarded.
            return ReadValue(name) != null;
        }

        EventHandler IPersistBase.CreateObjectDelegate
        {
            get
            {
                return create;
            }
            set
            {
                create = value;
            }
        }

        #endregion
        public bool OpenElement(string name)
        {
            // Both the lookup and the resolve must give non-null for the element to be pushed; on
            // false nothing is pushed, so the caller must not call CloseElement.
            object o = LookupObject(name);
            if (o != null) {
                object obj = ResolveObject(o);
                if (obj != null) {
                    serializedObjs.Push(obj);
                    return true;
                }
            }
            return false;
        }

        public void CloseElement()
        {
            // Must follow a successful OpenElement; Stack.Pop on an empty stack throws
            // InvalidOperationException.
            object o = serializedObjs.Pop();
            FinishObject(o);
        }

        private object SerializeArrayContent(object obj)
        {
            // for serializing arrays, create temporary list objects to put the object to
            int maxIndex = -1;

            Array array = obj as Array;
            if (array == null) {
                // Anything that is not an array is returned unchanged.
                return obj;
            }

            Type type = array.GetType().GetElementType();
            ArrayList values = new ArrayList();
            ArrayList indexes = new ArrayList();

            // Each child holds one element, and its index attribute names the slot it goes into.
            foreach (object o in GetChildren()) {
                object t = ResolveObject(o);
                int index_;
                try {
                    // A missing index (a null attribute makes Int32.Parse throw
                    // ArgumentNullException) or non-numeric text both send the child to slot 0, so
                    // several such children leave slot 0 with the last one read.
                    index_ = Int32.Parse(ReadAttribute("index"), culture);
                } catch (FormatException) {
                    index_ = 0;
                } catch (ArgumentNullException) {
                    index_ = 0;
                }

                // keep track of array boundaries
                if (index_ > maxIndex) {
                    maxIndex = index_;
                }
                indexes.Add(index_);

                // deserialize array elements
                object item = null;
                // Simple types convert the child's own value with a TypeConverter and the stored
                // culture; other types are read as objects.
                if (SerializationUtils.IsSimpleSerializableType(type)) {
                    TypeConverter to = TypeDescriptor.GetConverter(type);
                    string s = ReadValue(null);
                    item = to.ConvertFrom(null, culture, s);
                } else {
                    // An element already in the array at that slot is reused and filled in place;
                    // a new one is created only when the slot is empty or out of range.
                    if (index_ < array.Length) {
                        item = array.GetValue(index_);
                    }
                    if (item == null) {
                        item = SerializationUtils.CreateSerializedObject(type, create, assembly);
                    }
                    // NoElement because the child is already entered; SerializeObject then reads
                    // from it without opening another element.
                    item = SerializeObject(null, item, null, ObjFlags.NoElement);
                }

                values.Add(item);
                // Pairs with the ResolveObject at the top of the loop, once for each child.
                FinishObject(t);
            }

            // create a new array if it's not big enough
            if (maxIndex >= array.Length) {
                // Grows to maxIndex + 1 and keeps the old elements. Length 2 with indexes 0 and 4
                // gives length 5, with slots 2 and 3 left at their defaults. The caller must use
                // the returned object, since the array may be a new one.
                Array newArray = Array.CreateInstance(type, maxIndex + 1);
                array.CopyTo(newArray, 0);
                array = newArray;
                obj = array;
            }

            int i = 0;
            foreach (object o in values) {
                // values and indexes were appended in the same order, so position i pairs each
                // value with its slot.
                array.SetValue(o, (int)indexes[i]);
                ++i;
            }
            return obj;
        }

        object SerializeListContent(object obj, Type t, ObjFlags nFlags)
        {
            IListPersist list = obj as IListPersist;
            // Only the Objects bits are passed on to the reads of individual items.
            ObjFlags itemFlags = nFlags & ObjFlags.Objects;

            if (list != null) {
                string[] indexNames;
                // indexNames are the attribute names that together locate one item; indexCount is
                // how many of them must be present.
                int indexCount = list.GetIndexes(out indexNames);
                int[] indexes = new int[indexCount];
                foreach (object o in GetChildren()) {
                    // get the element type name
                    string name = GetItemName(o);

                    // try all objects that are listed as array elements
                    if (String.Compare(name, "ITEM", StringComparison.OrdinalIgnoreCase) != 0) {
                        continue;
                    }

                    object obj1 = ResolveObject(o);
                    int count = 0;
                    // Reads the index attributes in order and stops at the first missing one; the
                    // item is looked up and read only when all are present. With names {"series",
                    // "point"} and a child holding only series, count is 1 and the child is
                    // skipped but still finished.
                    foreach (string s in indexNames) {
                        string indexValue = ReadAttribute(s);
                        if (indexValue == null) {
                            break;
                        }
                        // The indexes array is reused for every child, and the count check above
                        // keeps stale entries from being used.
                        indexes[count++] = Int32.Parse(indexValue, culture);
                    }

                    // deserialize array elements
                    if (count == indexCount) {
                        object item = list.ItemFromIndex(indexes);
                        SerializeObject(null, item, null, itemFlags);
                    }
                    FinishObject(obj1);
                }
                return obj;
            }

            if (t == null) {
                // With no type given, the item type is looked up on the list's runtime type.
                t = obj.GetType();
            }

            Type itemType = null;
            if ((nFlags & ObjFlags.SkipTypeName) == 0) {
                // used for item types; a collection's own typed indexer hides its base's untyped one
                PropertyInfo pi = t.GetProperty("Item", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? t.GetProperty("Item");
                // A type with no Item property is returned untouched: the list is not cleared and
                // no children are read.
                if (pi == null) {
                    return obj;
                }
                itemType = pi.PropertyType;
            }

            // The list is cleared first, so afterwards it holds only the items read here. With
            // SkipTypeName, itemType stays null and each item's type must come from its own type
            // attribute.
            SerializationUtils.TryClearList(obj);
            foreach (object o in GetChildren()) {
                string name = GetItemName(o);
                if (String.Compare(name, "ITEM", StringComparison.OrdinalIgnoreCase) != 0) {
                    continue;
                }

                object obj1 = ResolveObject(o);
                object item = null;
                if (itemType != null && SerializationUtils.IsSimpleSerializableType(itemType)) {
                    TypeConverter to = TypeDescriptor.GetConverter(itemType);
                    string s = ReadValue(null);
                    item = to.ConvertFrom(null, culture, s);
                } else {
                    if (itemType != null) {
                        item = SerializationUtils.CreateSerializedObject(itemType, create, assembly);
                    }
                    // With no item type and no type attribute, SerializeObject returns null, and
                    // that item is not added.
                    item = SerializeObject(null, item, null, itemFlags);
                }

                if (item != null) {
                    SerializationUtils.TryAddToList(obj, item);
                }
                FinishObject(obj1);
            }
            return obj;
        }

        private object SerializeObject(string name, object obj, string type, ObjFlags nFlags)
        {
            IPersistable p;
            Type t = null;
            bool opened = false;
            bool assemblyPushed = false;

            // references to objects that were already serialized
            if ((nFlags & ObjFlags.Reference) != 0) {
                string s = ReadValue(name);
                int index = 0;
                if (!Int32.TryParse(s, out index) || index >= objs.Count) {
                    return obj;
                }
                return objs[index];
            }

            // NoElement and AppendName read from the element already entered; otherwise the child
            // named name is entered first.
            if ((nFlags & (ObjFlags.NoElement | ObjFlags.AppendName)) == 0) {
                // If the child is missing and Read is clear, an IPersistable obj is serialized
                // into pg. Either way obj still takes a slot in objs, so Reference numbers count
                // every call that gets this far.
                if (name != null && !OpenElement(name)) {
                    if (obj != null && (flags & PersFlags.Read) == 0) {
                        p = obj as IPersistable;
                        if (p != null) {
                            if (pg == null) {
                                pg = new ObjectPersister(0);
                            }
                            p.Serialize(false, pg);
                        }
                    }
                    objs.Add(obj);
                    return obj;
                }
                // True only when a name was given and its element was entered; a null name reads
                // from the element already entered.
                opened = name != null;
            }

            // An object written as a reference to the name it was first written under is the object read there.
            string reference = opened ? ReadAttribute("ref") : null;
            // The element is closed early and the object stored under that name is returned.
            // Lookup ignores case, an unknown name gives null, and nothing is added to objs on
            // this path.
            if (reference != null) {
                CloseElement();
                return named[reference];
            }

            if (type != null) {
                // A type name passed in is relative to path.
                type = path + type;
            } else {
                // Otherwise the type comes from attributes; when an assembly is named too, that
                // assembly resolves the type for this object only.
                type = ReadAttribute("type");
                string assemblyName = ReadAttribute("assembly");
                if (type != null && assemblyName != null) {
                    pathStack.Push(app_assembly);
                    app_assembly = SerializationUtils.LoadAssemblyByName(assemblyName, (flags & PersFlags.PartialName) != 0);
                    assemblyPushed = true;
                    // An existing obj whose full type name differs from the stored one is dropped,
                    // so a new object of the stored type is created.
                    if (obj != null && obj.GetType().FullName != type) {
                        obj = null;
                    }
                }
            }

            bool ready;
            // With Read set and an existing obj, the data is read into that obj and nothing is
            // created. With no obj and no type there is nothing to read. Otherwise the type is
            // resolved and a new object is created, replacing any obj given.
            if (obj != null && (flags & PersFlags.Read) != 0) {
                ready = true;
            } else if (type == null && obj == null) {
                ready = false;
            } else {
                t = SerializationUtils.ResolveType(app_assembly, type);
                if (t != null) {
                    obj = SerializationUtils.CreateSerializedObject(t, create, assembly);
                }
                ready = t != null && obj != null;
            }

            if (ready) {
                // handle arrays and itemized collections
                if ((nFlags & ObjFlags.ItemizedCollection) != 0) {
                    obj = SerializeListContent(obj, t, nFlags);
                } else if ((nFlags & ObjFlags.Array) != 0 || obj is Array) {
                    obj = SerializeArrayContent(obj);
                }

                p = obj as IPersistable;
                if (p != null) {
                    string savedElement = null;
                    // With AppendName, name is appended to the element prefix while the object
                    // reads itself and is restored afterwards; element "Axis" with name "Line"
                    // gives "AxisLine" through GetCurrentName.
                    if ((nFlags & ObjFlags.AppendName) != 0) {
                        savedElement = element;
                        element += name;
                    }

                    // The object reads its own members by calling the Serialize overloads of this
                    // class.
                    p.Serialize(false, this);

                    if ((nFlags & ObjFlags.AppendName) != 0) {
                        element = savedElement;
                    }
                }
            }

            if (opened) {
                // Pops the element entered above, before the assembly is restored, so each push is
                // undone in reverse order.
                CloseElement();
            }
            if (assemblyPushed) {
                // Puts back the assembly saved when the assembly attribute was read.
                app_assembly = (Assembly)pathStack.Pop();
            }

            // Only objects read under an entered element are remembered for later ref attributes;
            // a repeated name replaces the earlier entry.
            if (opened)
                named[name] = obj;
            // Every completed call records obj here, even null, keeping Reference indexes in step
            // with the order of reads.
            objs.Add(obj);
            return obj;
        }
    }
}
