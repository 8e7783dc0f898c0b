/*
 * Rebuilds an object graph from a binary stream, so every read must come in the same order as the
 * matching write. Start must run first: it checks the signature, reads the version and records the
 * stored assembly and namespace names. When its vers argument is non-null, Start also sets the
 * current assembly and namespace that type lookups resolve against. Objects, types and assemblies
 * are shared through 64-bit ids in objectMap, so a repeated id yields the instance already built.
 * ReadObject branches on a leading tag byte into color, point, array, list or IPersistable reads,
 * while ReadValue decodes primitives by TypeCode.
 */
using DravoTec.WinForms.Internal;
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DravoTec.WinForms {
	internal sealed class BinaryPersistReader:PersistenceBase, IPersistBase {
		BinaryReader reader;
		/// <summary>
		/// Maps stream ids to objects, types and assemblies already read; id 0 always stands for
		/// null and is never looked up.
		/// </summary>
		ObjectIdMap objectMap;
		string storedAssemblyName;
		string currentNamespace;
		string storedNamespace;
		Assembly currentAssembly;
		/// <summary>
		/// Set by Start when the low byte of the version is 1; it makes ReadType resolve through
		/// SerializationUtils.FindTypeInAssemblies instead of a direct assembly lookup.
		/// </summary>
		bool versionOne;
		public BinaryPersistReader(Stream stm) {
			reader=new BinaryReader(stm);
			objectMap=new ObjectIdMap();
		}
		/// <summary>
		/// Name and default are ignored: the value comes purely from the stream position, which is
		/// why call order must match the writer.
		/// </summary>
		public bool Serialize(string name, ref bool val, bool defval) {
			val=reader.ReadBoolean();
			return true;
		}
		bool IPersistBase.Serialize(string name, ref int val, int defval) {
			val=reader.ReadInt32();
			return true;
		}
		bool IPersistBase.Serialize(string name, ref short val, short defval) {
			val=reader.ReadInt16();
			return true;
		}
		bool IPersistBase.Serialize(string name, ref double val, double defval) {
			val=reader.ReadDouble();
			return true;
		}
		bool IPersistBase.Serialize(string name, ref float val, float defval) {
			val=reader.ReadSingle();
			return true;
		}
		/// <summary>
		/// A zero marker byte yields null without reading a string; any other value is followed by
		/// a length-prefixed string.
		/// </summary>
		public bool Serialize(string name, ref string val) {
			byte t=reader.ReadByte();
			if(t!=0)
				val=reader.ReadString();
			else
				val=null;
			return true;
		}
		/// <summary>
		/// Passing id 0 means the color is never registered in objectMap.
		/// </summary>
		bool IPersistBase.Serialize(string name, ref Color val) {
			val=(Color)ReadObject(val, "A", ObjFlags.None, 0);
			return true;
		}
		bool IPersistBase.Serialize(string name, ref Point val) {
			val.X=reader.ReadInt32();
			val.Y=reader.ReadInt32();
			return true;
		}
		/// <summary>
		/// Any previous image is disposed before the length is checked, so a stored length of 0
		/// leaves val null.
		/// </summary>
		bool IPersistBase.Serialize(string name, ref Image val) {
			var len=reader.ReadInt32();
			if(val!=null)
				val.Dispose();
			val=null;
			if(len==0)
				return true;
			var buf=new byte[len];
			reader.Read(buf, 0, len);
			var stm=new MemoryStream(buf);
			val=Image.FromStream(stm);
			return true;
		}
		/// <summary>
		/// Fonts are reference-tracked: a known id or id 0 returns false without reading font data.
		/// Otherwise it reads a name count, the names, the size and the style. Only names[0] is
		/// used, so with a count of 2 both strings are consumed but the second is dropped.
		/// </summary>
		bool IPersistBase.Serialize(string name, ref Font val) {
			long id;
			bool needsRead;
			var cachedObject=ReadReference(out needsRead, out id);
			if(!needsRead) {
				val=(Font)cachedObject;
				return false;
			}
			string[] names;
			var cnt=0;
			var size=8f;
			var style=FontStyle.Regular;
			((IPersistBase)this).Serialize(name, ref cnt, 1);
			names=new string[cnt];
			for(int i=0;i<cnt;++i) {
				string nm=null;
				Serialize(name, ref nm);
				names[i]=nm;
			}
			((IPersistBase)this).Serialize(name, ref size, 8f);
			style=(FontStyle)ReadEnum(name, style, FontStyle.Regular);
			val=new Font(names[0], size, style, GraphicsUnit.Point);
			objectMap.SetObject(val, id);
			return true;
		}
		/// <summary>
		/// An int-based enum reads 4 bytes; any other underlying type reads 8, and the raw value is
		/// then converted to the enum type of val.
		/// </summary>
		public Enum ReadEnum(string name, Enum val, Enum dflt) {
			ulong rawValue;
			if(Enum.GetUnderlyingType(val.GetType())==typeof(int))
				rawValue=reader.ReadUInt32();
			else
				rawValue=reader.ReadUInt64();
			return (Enum)Enum.ToObject(val.GetType(), rawValue);
		}
		Enum IPersistBase.Serialize(string name, Enum val, Enum defval) {
			return ReadEnum(name, val, defval);
		}
		/// <summary>
		/// A cached id returns the existing instance without reading further. A non-null type adds
		/// NoType before the object is read under the reference id.
		/// </summary>
		public object Serialize(string name, object val, string type, ObjFlags flags) {
			long id;
			bool needsRead;
			var cachedObject=ReadReference(out needsRead, out id);
			if(!needsRead)
				return cachedObject;
			if(type!=null)
				flags|=ObjFlags.NoType;
			return ReadObject(val, type, flags, id);
		}
		/// <summary>
		/// Each character of sig must match the stream, or false is returned. A version whose low
		/// byte is 1 (for example 0x0201) sets the File flag. The Int32 after the version is read
		/// only to advance the stream.
		/// </summary>
		public bool Start(object vers, string sig, PersFlags opt) {
			int len=sig.Length;
			char[] buf=reader.ReadChars(len);
			for(int i=0;i<len;++i) {
				if(buf[i]!=sig[i])
					return false;
			}
			if(vers!=null)
				SetContext(vers.GetType());
			ushort version=reader.ReadUInt16();
			reader.ReadInt32();
			if((version&255)==1) {
				persistFlagsValue|=PersFlags.File;
				versionOne=true;
			} else
				versionOne=false;
			storedAssemblyName=reader.ReadString();
			storedNamespace=reader.ReadString();
			return true;
		}
		bool SetContext(Type type) {
			if(type==null)
				return false;
			currentAssembly=type.Assembly;
			currentNamespace=type.Namespace;
			return true;
		}
		public void Dispose() {
		}
		public bool CanSerialize(string name) {
			return false;
		}
		/// <summary>
		/// Returns null with needsRead false for id 0, or the cached object for a known id. For an
		/// unknown id, needsRead is true and the caller must read the object and register it under
		/// that id.
		/// </summary>
		object ReadReference(out bool needsRead, out long id) {
			id=reader.ReadInt64();
			if(id==0) {
				needsRead=false;
				return null;
			}
			object cachedObject=objectMap.GetObject(id);
			if(cachedObject==null) {
				needsRead=true;
				return null;
			}
			needsRead=false;
			return cachedObject;
		}
		/// <summary>
		/// The hasAssembly flag is read even on a cache hit, so the stream stays aligned.
		/// </summary>
		Type ReadType(object obj, string type, out bool notCached, out long id) {
			notCached=true;
			id=reader.ReadInt64();
			if(id==0)
				return null;
			Type t=(Type)objectMap.GetObject(id);
			bool hasAssembly=reader.ReadBoolean();
			if(t!=null) {
				notCached=false;
				return t;
			}
			if(!hasAssembly) {
				// Relies on currentAssembly from SetContext, which Start sets only when given a
				// non-null vers.
				if(obj==null)
					t=currentAssembly.GetType(currentNamespace+"."+type);
				else
					t=obj.GetType();
				if(t==null)
					Trace.WriteLine(String.Format(CultureInfo.InvariantCulture, "Serializing: Type is null {0}.{1}", currentNamespace, type));
			} else {
				long asmId=reader.ReadInt64();
				Assembly asm=(Assembly)objectMap.GetObject(asmId);
				if(asm==null) {
					string asmName=reader.ReadString();
					// An empty name or the name recorded by Start maps to the running assembly
					// rather than loading one.
					if(asmName.Length==0||asmName==storedAssemblyName)
						asm=currentAssembly;
					else
						asm=SerializationUtils.LoadAssemblyByName(asmName, (persistFlagsValue&PersFlags.PartialName)!=0);
					objectMap.SetObject(asm, asmId);
				}
				string nsp=reader.ReadString();
				string nam=reader.ReadString();
				// Inside the current assembly, the stored root namespace is swapped for the
				// current one; foreign namespaces are normalized instead.
				if(asm!=currentAssembly)
					nsp=SerializationUtils.NormalizeTypeName(nsp);
				else
					nsp=nsp.Replace(storedNamespace, currentNamespace);
				if(versionOne)
					t=SerializationUtils.FindTypeInAssemblies(t, obj, asm, nam, nsp);
				else {
					// Namespace and name are joined with no separator added here.
					string fullName=nsp+nam;
					t=asm.GetType(fullName);
					if(t==null) {
						if(obj==null) {
							// Falls back to scanning every type's FullName when GetType fails and
							// there is no object whose type could be used.
							var ts=asm.GetTypes();
							for(int i=0;i<ts.Length;++i) {
								if(ts[i].FullName==fullName) {
									t=ts[i];
									break;
								}
							}
						} else
							t=obj.GetType();
					}
				}
				if(t==null)
					Trace.WriteLine(String.Format(CultureInfo.InvariantCulture, "Serializing: Type is null {0}{1}", nsp, nam));
			}
			// Only resolved types are cached under the id.
			if(t!=null)
				objectMap.SetObject(t, id);
			return t;
		}
		Type ReadType() {
			bool notCached;
			long id;
			return ReadType(null, null, out notCached, out id);
		}
		void ReadList(object list, ObjFlags flags) {
			// With Merge set, existing items are kept and updated instead of clearing the list
			// first.
			bool keep=(persistFlagsValue&PersFlags.Merge)!=0;
			PropertyInfo prop=null;
			TypeCode tyc=(TypeCode)reader.ReadInt16();
			ObjFlags lflags=(flags&ObjFlags.Symbol)!=0?ObjFlags.Symbol:ObjFlags.None;
			IListPersist vect=list as IListPersist;
			if(vect!=null) {
				int[] idxs;
				object tval;
				// A null probe returns idxs null when the list does not use index paths; vect is
				// then dropped and items are added plainly.
				vect.EnumeratedItemToIndex(null, out idxs, out tval);
				if(!keep)
					vect.Clear();
				if(idxs==null)
					vect=null;
			} else if(keep) {
				if(list!=null)
					prop=list.GetType().GetProperty("Item", new Type[]{typeof(int)});
			} else
				SerializationUtils.TryClearList(list);
			int idx=0;
			// Each item is preceded by a non-zero byte; a zero byte ends the list.
			while(reader.ReadByte()!=0) {
				object val=null;
				int[] xs=null;
				bool hasValue=true;
				try {
					if(vect!=null) {
						xs=(int[])Serialize(null, null, null, ObjFlags.Null);
						if(xs==null)
							hasValue=false;
						else if(keep)
							val=vect.ItemFromIndex(xs);
					} else if(keep&&prop!=null)
						val=prop.GetValue(list, new object[]{idx});
				} catch {
				}
				if(hasValue) {
					object nval=ReadValue(val, null, tyc, false, lflags);
					// In merge mode a found item is updated in place by ReadValue and is not added
					// again.
					if(!keep||val==null) {
						if(vect==null)
							SerializationUtils.TryAddToList(list, nval);
						else
							vect.SetItem(xs, nval);
					}
				}
				++idx;
			}
		}
		object ReadArray(Array array, ObjFlags flags) {
			ObjFlags lflags=(flags&ObjFlags.Symbol)!=0?ObjFlags.Symbol:ObjFlags.None;
			Type type;
			TypeCode tc;
			// The element type is optional; without it the elements are read as Object.
			if(reader.ReadBoolean()) {
				tc=(TypeCode)reader.ReadInt16();
				if(tc!=TypeCode.Object)
					type=PersistenceBase.GetPrimitiveType(tc);
				else {
					type=ReadType();
					tc=Type.GetTypeCode(type);
				}
			} else {
				type=null;
				tc=TypeCode.Object;
			}
			reader.ReadInt32();
			int len=reader.ReadInt32();
			Array a=array;
			// An existing array is reused only under Existing with equal length; stored length 5
			// against an array of 3 creates a new array of 5.
			if((flags&ObjFlags.Existing)==0||len!=array.Length)
				a=Array.CreateInstance(type, len);
			// Int32 and Double elements are read raw, with no per-element type code.
			if(tc==TypeCode.Int32) {
				int[] intarr=(int[])(object)a;
				for(int i=0;i<len;++i)
					intarr[i]=reader.ReadInt32();
			} else if(tc==TypeCode.Double) {
				double[] dblarr=(double[])(object)a;
				for(int i=0;i<len;++i)
					dblarr[i]=reader.ReadDouble();
			} else {
				for(int i=0;i<len;++i) {
					object val=null;
					if((persistFlagsValue&PersFlags.Merge)!=0&&array!=null&&i<array.Length)
						val=array.GetValue(i);
					a.SetValue(ReadValue(val, null, TypeCode.Empty, true, lflags), i);
				}
			}
			return a;
		}
		Color ReadColor() {
			// -2 yields Empty, and -1 is followed by ARGB bytes with alpha 0 mapped to
			// Transparent. Any other tag is cast to KnownColor.
			short tag=reader.ReadInt16();
			switch(tag) {
			case -2:
				return Color.Empty;
			case -1:
				byte alpha=reader.ReadByte();
				byte red=reader.ReadByte();
				byte green=reader.ReadByte();
				byte blue=reader.ReadByte();
				if(alpha==0)
					return Color.Transparent;
				return Color.FromArgb(alpha, red, green, blue);
			default:
				return Color.FromKnownColor((KnownColor)tag);
			}
		}
		Point ReadPoint() {
			int x=reader.ReadInt32();
			int y=reader.ReadInt32();
			return new Point(x, y);
		}
		object ReadObject(object obj, string name, ObjFlags flags, long id) {
			object orig=obj;
			// Without Merge or Existing the passed object is ignored; orig remains the fallback if
			// creation returns null.
			if((persistFlagsValue&PersFlags.Merge)==0&&(flags&ObjFlags.Existing)==0)
				obj=null;
			// Tag 5 returns the object unchanged. Tag 1 reads a sub-tag (1 color, 4 point, else
			// null), and tag 4 reads an array.
			byte enu=reader.ReadByte();
			if(enu==5)
				return obj;
			if(enu==1) {
				byte sub=reader.ReadByte();
				if(sub==1)
					return ReadColor();
				if(sub==4)
					return ReadPoint();
				return null;
			}
			if(enu==4)
				return ReadArray(obj as Array, flags);
			bool notCached;
			long typeId;
			Type t=ReadType(obj, name, out notCached, out typeId);
			if(t==null&&obj==null)
				return null;
			bool useHandler=(flags&ObjFlags.Symbol)!=0;
			object toret;
			// The passed object is reused when its type matches the stored one, or whenever
			// Existing is set.
			if(obj!=null&&(t==obj.GetType()||(flags&ObjFlags.Existing)!=0))
				toret=obj;
			else {
				toret=SerializationUtils.CreateSerializedObject(t, useHandler?createObjectHandler:null, currentAssembly);
				if(toret==null)
					toret=orig;
			}
			// Registered before members are read, so nested references to the same id resolve to
			// this instance.
			if(id!=0)
				objectMap.SetObject(toret, id);
			// Tag 2 reads list items first, then a second tag byte picks how the rest is read.
			if(enu==2) {
				ReadList(toret, flags);
				enu=reader.ReadByte();
			}
			switch(enu) {
			case 0: {
				IPersistable ipers=toret as IPersistable;
				if(ipers!=null)
					ipers.Serialize(false, this);
				break;
			}
			case 2: {
				int idx=0;
				while(reader.ReadByte()!=0) {
					// Items are named by index strings stepping by 2, giving "0", "2", "4"; this
					// branch returns without the deserialization callback.
					object item=Serialize(idx.ToString(cultureInfoValue), null, null, ObjFlags.None);
					SerializationUtils.TryAddToList(toret, item);
					idx+=2;
				}
				return toret;
			}
			}
			// Runs after all members are read, so the callback sees a filled object.
			IDeserializationCallback icall=toret as IDeserializationCallback;
			if(icall!=null)
				icall.OnDeserialization(null);
			return toret;
		}
		object ReadValue(object val, string name, TypeCode tc, bool impl, ObjFlags flags) {
			// When impl is true the TypeCode is read from the stream rather than taken from tc.
			if(impl)
				tc=(TypeCode)reader.ReadInt16();
			if(tc==TypeCode.Object) {
				byte avail=reader.ReadByte();
				// Sub-tag 0 is an enum, read as its type followed by a recursively read value that
				// is converted with Enum.ToObject.
				if(avail==0) {
					bool notCached;
					long id;
					Type t=ReadType(val, null, out notCached, out id);
					return Enum.ToObject(t, ReadValue(null, name, TypeCode.Empty, true, flags));
				}
				if(avail==1)
					return ReadObject(val, null, ObjFlags.None, 0);
				if(avail==3)
					return ReadArray(null, ObjFlags.None);
				if(avail==4)
					return ReadPoint();
				// Any other sub-tag goes through Serialize, which reads a reference id first.
				return Serialize(name, val, null, flags);
			}
			switch(tc) {
			case TypeCode.Empty:
				return null;
			case TypeCode.DBNull:
				return null;
			case TypeCode.Boolean:
				return reader.ReadBoolean();
			case TypeCode.Char:
				return reader.ReadChar();
			case TypeCode.SByte:
				return reader.ReadSByte();
			case TypeCode.Byte:
				return reader.ReadByte();
			case TypeCode.Int16:
				return reader.ReadInt16();
			case TypeCode.UInt16:
				return reader.ReadUInt16();
			case TypeCode.Int32:
				return reader.ReadInt32();
			case TypeCode.UInt32:
				return reader.ReadUInt32();
			case TypeCode.Int64:
				return reader.ReadInt64();
			case TypeCode.UInt64:
				return reader.ReadUInt64();
			case TypeCode.Single:
				return reader.ReadSingle();
			case TypeCode.Double:
				return reader.ReadDouble();
			case TypeCode.Decimal:
				return reader.ReadDecimal();
			case TypeCode.DateTime:
				// Dates are stored as a double and converted by PersistenceHelper.ToDateTime.
				double date=reader.ReadDouble();
				return PersistenceHelper.ToDateTime(date);
			case TypeCode.String:
				return reader.ReadString();
			default:
				return null;
			}
		}
	}
}
