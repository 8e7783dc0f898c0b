/*
 * Writes an object graph to a stream in a compact binary form, acting as the IPersistBase sink
 * that persistable objects call back into for each of their members. Start writes the header and
 * sets mainAssembly, so it has to run before any object or type is written. Objects, types and
 * assemblies all get ids from one ObjectIDGenerator, so a repeated reference is written as its id
 * alone. StreamClass picks a record kind by a tag byte and sends lists, arrays and IPersistable
 * objects to their writers, while SerializeValue writes single values by TypeCode. Member names
 * passed to the value overloads are not written, and default values are ignored.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms {
	internal sealed class BinarySerializer : PersistenceBase, IPersistBase {
		readonly System.IO.BinaryWriter binaryWriter;
		/// <summary>
		/// Shared by objects, types and assemblies, so ids from all three come from one sequence,
		/// and a second GetId on the same instance returns the same id with firstTime false.
		/// </summary>
		readonly ObjectIDGenerator idGenerator;

		/// <summary>
		/// Set by Start from the root object's type; type records from this assembly write an empty
		/// string in place of the assembly name.
		/// </summary>
		Assembly mainAssembly;

		//---------------------------------------------------------------
		public BinarySerializer(Stream s) {
			this.binaryWriter = new System.IO.BinaryWriter(s);
			this.idGenerator = new ObjectIDGenerator();

			//let us use short names so load is less likely to fail even if versions differs
			this.persistFlagsValue |= PersFlags.UseShortAssemblyName;
		}

		//---------------------------------------------------------------
		string GetTypeName(Assembly asm) {
			// The constructor sets UseShortAssemblyName, so this yields the short form unless the
			// flag is cleared later.
			return SerializationUtils.GetAssemblyName(asm, (this.persistFlagsValue & PersFlags.UseShortAssemblyName) != 0);
		}

		#region Primitive Types Serialization

		public bool Serialize(string name, ref bool v, bool defaultValue) {
			binaryWriter.Write(v); //no defaults for vars stored globally
			return true;
		}

		bool IPersistBase.Serialize(string name, ref int v, int defaultValue) {
			binaryWriter.Write(v); //no defaults for vars stored globally
			return true;
		}

		bool IPersistBase.Serialize(string name, ref short v, short defaultValue) {
			binaryWriter.Write(v); //no defaults for vars stored globally
			return true;
		}

		bool IPersistBase.Serialize(string name, ref double v, double defaultValue) {
			binaryWriter.Write(v); //no defaults for vars stored globally
			return true;
		}

		bool IPersistBase.Serialize(string name, ref float v, float defaultValue) {
			binaryWriter.Write(v); //no defaults for vars stored globally
			return true;
		}

		//---------------------------------------------------------------
		public bool Serialize(string name, ref string v) {
			// The marker byte lets null be told apart from an empty string; BinaryWriter cannot
			// write a null string itself.
			const byte NULL = 0, NOT_NULL = 1;

			if (v == null) {
				binaryWriter.Write(NULL);
				return true;
			}

			binaryWriter.Write(NOT_NULL);
			binaryWriter.Write(v);
			return true;
		}

		//---------------------------------------------------------------
		bool IPersistBase.Serialize(string name, ref Color v) {
			//no default value provided, always write
			binaryWriter.Write((byte)1);
			// After two bytes of 1 comes a short code: -2 for empty, -1 followed by A, R, G, B
			// bytes, otherwise the KnownColor value. For example, FromArgb(255,10,20,30) writes 1,
			// 1, then -1, then 255, 10, 20, 30, eight bytes in all.
			binaryWriter.Write((byte)1);

			if (v.IsEmpty) {
				binaryWriter.Write((short)-2);
			} else if (v.IsSystemColor) {
				// Only system colors take this path; named non-system colors such as Red go
				// through the ARGB branch below.
				binaryWriter.Write((short)(int)v.ToKnownColor()); //single 2byte word denotes the named color
			} else {
				binaryWriter.Write((short)-1); //stream the color in argb form
				binaryWriter.Write(v.A);
				binaryWriter.Write(v.R);
				binaryWriter.Write(v.G);
				binaryWriter.Write(v.B);
			}
			return true;
		}
		#endregion

		#region System.Drawing.Point
		//---------------------------------------------------------------
		bool IPersistBase.Serialize(string name, ref Point v) {
			binaryWriter.Write(v.X);
			binaryWriter.Write(v.Y);
			return true;
		}
		#endregion

		#region Image Serialization
		//---------------------------------------------------------------
		bool IPersistBase.Serialize(string name, ref Image image) {
			if (image == null) {
				// A length of 0 marks a null image; otherwise the length is followed by that many
				// encoded bytes.
				binaryWriter.Write(0);
				return true;
			}

			MemoryStream mem = new MemoryStream();
			try {
				// Saving in the image's own format can fail, for example when that format has no
				// encoder; either caught exception falls back to PNG.
				image.Save(mem, image.RawFormat);
			} catch (ArgumentException) {
				image.Save(mem, ImageFormat.Png);
			} catch (System.Runtime.InteropServices.COMException) {
				image.Save(mem, ImageFormat.Png);
			}

			byte[] b = mem.ToArray();

			binaryWriter.Write(b.Length);
			binaryWriter.Write(b);
			return true;
		}
		#endregion

		#region System.Drawing.Font Serialization
		bool IPersistBase.Serialize(string name, ref Font font) {
			FontStyle style;
			string fontName;
			int version;
			float size;

			// Writes the font's id first; null writes 0 and a font already seen writes only its
			// id, and in both cases no body follows.
			if (!CanSerializeObject(font))
				return true;

			style = font.Style;
			fontName = font.Name;
			// The version number is written first in the font body, ahead of name, size in points
			// and style.
			version = 1;
			size = font.SizeInPoints;

			((IPersistBase)this).Serialize(name, ref version, 1);
			Serialize(name, ref fontName);
			((IPersistBase)this).Serialize(name, ref size, 8f);

			SerializeEnum(name, style, FontStyle.Regular);
			return true;
		}

		#endregion

		#region Enum Serialization
		/// <summary>
		/// An enum backed by int is written as 4 bytes; any other underlying type is widened to an
		/// 8-byte long. The default value is not used.
		/// </summary>
		public Enum SerializeEnum(string name, Enum v, Enum defaultValue) {
			//store an absolute value of enum
			if (Enum.GetUnderlyingType(v.GetType()) == typeof(int))
				binaryWriter.Write(Convert.ToInt32(v, this.cultureInfoValue));
			else
				binaryWriter.Write(Convert.ToInt64(v, this.cultureInfoValue));

			return v;
		}

		Enum IPersistBase.Serialize(string name, Enum v, Enum defaultValue) {
			return SerializeEnum(name, v, defaultValue);
		}
		#endregion

		#region Serialization of Objects

		//---------------------------------------------------------------
		public object Serialize(string name, object obj, string typeName, ObjFlags objectFlags) {
			// The type name is not written; a non-null one only adds InargsList, which makes
			// SerializeTypeName skip the assembly, namespace and name parts.
			if (CanSerializeObject(obj)) {
				if (typeName != null)
					objectFlags |= ObjFlags.InargsList;

				StreamClass(obj, objectFlags);
			}
			return obj;
		}
		#endregion

		#region Class/Struct Definition
		/// <summary>
		/// Header layout: the name's characters with no length prefix, a 2-byte zero terminator, 4
		/// reserved zero bytes, then the main assembly name and the namespace as length-prefixed
		/// strings.
		/// </summary>
		public bool Start(object obj, string name, PersFlags flags) {
			Type t;
			ushort term = 0;
			int reserved = 0;
			string parent;

			//write persisting root class member name
			binaryWriter.Write(name.ToCharArray());
			binaryWriter.Write(term);
			binaryWriter.Write(reserved);

			t = obj.GetType();
			mainAssembly = t.Assembly;

			binaryWriter.Write(GetTypeName(mainAssembly));

			parent = t.Namespace;
			if (parent == null)
				parent = string.Empty;

			binaryWriter.Write(parent);
			return true;
		}

		/// <summary>
		/// Flushes without closing, so the caller keeps ownership of the stream passed to the
		/// constructor.
		/// </summary>
		public void Dispose() {
			//flush data, do not close stream
			binaryWriter.Flush();
		}

		public bool CanSerialize(string name) {
			return true;
		}

		#endregion

		//---------------------------------------------------------------
		bool CanSerializeObject(object obj) {
			// Returns true only the first time an object is seen, telling the caller to write its
			// body. Writing the same Font twice gives, for example, id 1 plus body, then just 1.
			if (obj == null) {
				binaryWriter.Write((long)0);
				return false;
			} else {
				bool bWrite;
				long id;

				id = this.idGenerator.GetId(obj, out bWrite);
				binaryWriter.Write(id);

				return bWrite;
			}
		}

		//---------------------------------------------------------------
		bool SerializeTypeName(Type t, out long id, ObjFlags flags) {
			bool firstTime;
			bool serialize3TypeParts;
			bool writeAsm;

			Assembly classAsm;

			id = this.idGenerator.GetId(t, out firstTime);
			binaryWriter.Write(id);

			if (id == 0L)
				return true;

			// With InargsList set, only the id and a false flag are written, even for a type seen
			// for the first time.
			serialize3TypeParts = (flags & ObjFlags.InargsList) == 0;
			binaryWriter.Write(serialize3TypeParts);

			// For a type already written, the id and flag are enough to refer back to it.
			if (!firstTime || !serialize3TypeParts)
				return firstTime;

			classAsm = t.Assembly;
			// The assembly id is always written after the flag, but its name only on first sight.
			long idAsm = this.idGenerator.GetId(classAsm, out writeAsm);
			binaryWriter.Write(idAsm);

			if (writeAsm) {
				if (classAsm != this.mainAssembly)
					binaryWriter.Write(this.GetTypeName(classAsm));
				else
					binaryWriter.Write(string.Empty); //mark main assembly
			}

			string parent = t.Namespace;
			if (parent == null)
				parent = string.Empty;
			binaryWriter.Write(parent);
			// Cuts the namespace off the full name but keeps the separating dot; "A.B.Outer+Inner"
			// in namespace "A.B" is written as ".Outer+Inner".
			string typeName = t.FullName.Substring(parent.Length);
			binaryWriter.Write(typeName);

			return firstTime;
		}

		//---------------------------------------------------------------
		bool SerializeTypeNameToStream(Type t) {
			long id;
			return this.SerializeTypeName(t, out id, 0);
		}

		//serialize list of unknown type, not array
		void SerializeList(Type t, object list) {
			System.Collections.IEnumerable e = list as System.Collections.IEnumerable;
			IListPersist ilp = list as IListPersist;

			// A value that is not enumerable writes nothing, not even the type code header.
			if (e == null)
				return;

			Type itemType;
			TypeCode indexType;

			// The item type comes from an int indexer: a List<int> writes the Int32 type code.
			// Without one, Object is written and each item's runtime type is used.
			PropertyInfo indexer = t.GetProperty("Item", new Type[] {typeof(int)});
			if (indexer != null) {
				itemType = indexer.PropertyType;
				indexType = Type.GetTypeCode(itemType);
			} else {
				itemType = null;
				indexType = TypeCode.Object;
			}

			binaryWriter.Write((short)indexType);

			IEnumerator enumerator = e.GetEnumerator();
			try {
				while (enumerator.MoveNext()) {
					object item = enumerator.Current;
					// Each item is preceded by byte 1, and the list ends with byte 0, so a reader
					// loops until it sees 0.
					binaryWriter.Write((byte)1);

					object itemValue = item;
					bool next = true;

					if (ilp != null) {
						int[] dims;
						// IListPersist turns each enumerated item into index dims and a value; the
						// dims are written as an array record, and null dims means no value
						// follows.
						ilp.EnumeratedItemToIndex(item, out dims, out itemValue);
						Serialize(null, dims, null, ObjFlags.FromArray);
						if (dims == null)
							next = false;
					}

					if (next)
						SerializeValue(itemValue, itemType, null, false);
				}
			} finally {
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}

			binaryWriter.Write((byte)0); //indicate no next item
		}

		//serialize array
		void SerializeArray(Type t, object obj) {
			Array arr = (Array)obj;
			bool hasElementType = t.HasElementType;
			binaryWriter.Write(hasElementType);

			Type tElem;
			TypeCode eType;

			if (hasElementType) {
				tElem = t.GetElementType();
				eType = Type.GetTypeCode(tElem);
				binaryWriter.Write((short)eType);

				if (eType == TypeCode.Object)
					SerializeTypeNameToStream(tElem);
			} else {
				tElem = null;
				eType = TypeCode.Object;
			}

			// Written as one dimension with the length of dimension 0.
			int sum = 1;
			binaryWriter.Write(sum);
			sum = arr.GetLength(0);
			binaryWriter.Write(sum);

			// Int32 and Double arrays are written as raw values with no per-element type codes or
			// tags.
			if (eType == TypeCode.Int32) {
				int[] intPts = (int[])obj;
				for (int index = 0; index < sum; index++)
					binaryWriter.Write(intPts[index]);
				return;
			}

			if (eType == TypeCode.Double) {
				double[] doublePts = (double[])obj;
				for (int index = 0; index < sum; index++)
					binaryWriter.Write(doublePts[index]);
				return;
			}

			// A type code precedes each element only when the array declares an element type.
			foreach (object item in arr)
				SerializeValue(item, tElem, null, hasElementType);
		}

		//serialize persistable object, list, array or class instance
		void StreamClass(object obj, ObjFlags objectFlags) {
			// Tags: 2 list with its type name and items, 4 array, 0 IPersistable with type name,
			// and 3 or 5 when nothing else matched. After a list the method goes on, so a
			// persistable list gets tag 0 without a second type name.
			long id;
			bool typeWritten = false;
			Type t = obj.GetType();
			IPersistable ip;

			if ((objectFlags & ObjFlags.OmitAssemblyInfo) != 0) {
				binaryWriter.Write((byte)2);
				SerializeTypeName(t, out id, objectFlags);
				typeWritten = true;
				SerializeList(t, obj);
			}

			if ((objectFlags & ObjFlags.FromArray) != 0 || obj is Array) {
				binaryWriter.Write((byte)4);
				SerializeArray(t, obj);
				return;
			}

			ip = obj as IPersistable;
			if (ip != null) {
				binaryWriter.Write((byte)0);
				if (!typeWritten)
					SerializeTypeName(t, out id, objectFlags);
				// Hands this writer to the object, which writes its own members through the
				// IPersistBase overloads.
				ip.Serialize(true, this);
				return;
			}

			if ((objectFlags & ObjFlags.OmitAssemblyInfo) != 0)
				binaryWriter.Write((byte)3);
			else
				binaryWriter.Write((byte)5);
		}

		//---------------------------------------------------------------
		void SerializeValue(object obj, Type t, string name, bool writeTypeCode) {
			TypeCode tc;

			if (obj == null) {
				// For null only the Empty type code is written, and only when writeTypeCode is
				// set; otherwise nothing at all.
				tc = TypeCode.Empty;
			} else {
				if (t == null)
					t = obj.GetType();
				tc = Type.GetTypeCode(t);
			}

			if (writeTypeCode)
				binaryWriter.Write((short)tc);

			if (tc == TypeCode.Object) {
				if (t.IsEnum) {
					binaryWriter.Write((byte)0);
					SerializeTypeNameToStream(t);
					SerializeValue(obj, Enum.GetUnderlyingType(t), name, writeTypeCode);
					return;
				}

				if (t.IsValueType) {
					// Color and other structs both get tag 1; Point gets tag 4 and its X and Y as
					// raw ints.
					if (obj is Color) {
						Color c = (Color)obj;
						binaryWriter.Write((byte)1);
						((IPersistBase)this).Serialize(name, ref c);
						return;
					}

					if (obj is Point) {
						Point p = (Point)obj;
						binaryWriter.Write((byte)4);
						binaryWriter.Write(p.X);
						binaryWriter.Write(p.Y);
						return;
					}

					binaryWriter.Write((byte)1);
					StreamClass(obj, 0);
					return;
				}

				if (t.IsArray) {
					binaryWriter.Write((byte)3);
					SerializeArray(t, obj);
					return;
				}

				// Reference objects go through Serialize, so they get an id and a repeated one is
				// written only as that id.
				binaryWriter.Write((byte)2);
				Serialize(name, obj, null, 0);
				return;
			}

			switch (tc) {
				case TypeCode.Boolean:
					binaryWriter.Write((bool)obj);
					return;
				case TypeCode.Char:
					binaryWriter.Write((char)obj);
					return;
				case TypeCode.SByte:
					binaryWriter.Write((sbyte)obj);
					return;
				case TypeCode.Byte:
					binaryWriter.Write((byte)obj);
					return;
				case TypeCode.Int16:
					binaryWriter.Write((short)obj);
					return;
				case TypeCode.UInt16:
					binaryWriter.Write((ushort)obj);
					return;
				case TypeCode.Int32:
					binaryWriter.Write((int)obj);
					return;
				case TypeCode.UInt32:
					binaryWriter.Write((uint)obj);
					return;
				case TypeCode.Int64:
					binaryWriter.Write((long)obj);
					return;
				case TypeCode.UInt64:
					binaryWriter.Write((ulong)obj);
					return;
				case TypeCode.Single:
					binaryWriter.Write((float)obj);
					return;
				case TypeCode.Double:
					binaryWriter.Write((double)obj);
					return;
				case TypeCode.Decimal:
					binaryWriter.Write((decimal)obj);
					return;
				case TypeCode.DateTime:
					DateTime d = (DateTime)obj;
					binaryWriter.Write(PersistenceHelper.DateToDouble(d));
					return;
				case TypeCode.String:
					binaryWriter.Write((string)obj);
					return;
				// Empty and DBNull values write nothing beyond the optional type code.
				default:
					return;
			}
		}
	}
}
