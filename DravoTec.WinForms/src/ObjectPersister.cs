/*
 * Implements IPersistBase as a pass that reads no stored data: the value overloads overwrite the
 * caller's variable with the supplied default or an empty value and report success. The object
 * overload walks an object graph. It skips null, stops at instances already recorded in the map,
 * and can visit enumerable items first. It then records the object and lets an IPersistable object
 * serialize against this persister. Element, start and name checks succeed without doing anything.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal sealed class ObjectPersister : IPersistBase
	{
		public bool Serialize(string name, ref bool value, bool defaultValue)
		{
			value = defaultValue;
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref int value, int defaultValue)
		{
			value = defaultValue;
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref short value, short defaultValue)
		{
			value = defaultValue;
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref double value, double defaultValue)
		{
			value = defaultValue;
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref float value, float defaultValue)
		{
			value = defaultValue;
			return true;
		}
		
		public bool Serialize(string name, ref string value)
		{
			// Bit 1 of the flags given at construction decides strings: if it is clear the
			// caller's string becomes null, and if it is set the string is left as passed.
			if (((int)this.flags & 1) == 0)
			{
				value = null;
			}
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref Color value)
		{
			value = Color.Empty;
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref Point value)
		{
			value = Point.Empty;
			return true;
		}
		
		bool IPersistBase.Serialize(string name, ref Font value)
		{
			value = null;
			return true;
		}
		
		/// <summary>
		/// Unlike the other overloads, the caller's image is left untouched.
		/// </summary>
		bool IPersistBase.Serialize(string name, ref Image value)
		{
			return true;
		}
		
		public Enum SerializeEnum(string name, Enum value, Enum defaultValue)
		{
			return defaultValue;
		}
		
		Enum IPersistBase.Serialize(string name, Enum value, Enum defaultValue)
		{
			return this.SerializeEnum(name, value, defaultValue);
		}
		
		public object Serialize(string name, object value, string typeName, ObjFlags objFlags)
		{
			if (value == null)
			{
				return null;
			}
			// Visited objects are keyed by identity hash code, and only the same instance counts
			// as already visited.
			object visited = this.objectMap.GetObject(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(value));
			if (visited != null && object.ReferenceEquals(visited, value))
			{
				return visited;
			}
			
			// With bit 4 of objFlags set, each item of an enumerable is visited first with no type
			// name and zero flags, so a nested collection's own items are not walked.
			if (((int)objFlags & 4) != 0)
			{
				IEnumerable enumerable = value as IEnumerable;
				if (enumerable != null)
				{
					IEnumerator enumerator = enumerable.GetEnumerator();
					using (enumerator as IDisposable)
					{
						while (enumerator.MoveNext())
						{
							object item = enumerator.Current;
							this.Serialize(name, item, null, 0);
						}
					}
				}
			}
			// Recording the object before calling into it means a path that leads back to this
			// instance stops at the visited check instead of recursing.
			this.objectMap.SetObject(value, System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(value));
			IPersistable persistable = value as IPersistable;
			if (persistable != null)
			{
				// The persister passes itself, so any values the object routes through that
				// argument come back through the overloads above.
				persistable.Serialize(false, this);
			}
			return value;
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
			}
		}
		public bool Start(object obj, string id, PersFlags flags)
		{
			return true;
		}
		public void Dispose()
		{
		}
		public bool CanSerialize(string name)
		{
			return true;
		}
		EventHandler IPersistBase.CreateObjectDelegate
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		
		public bool OpenElement(string name)
		{
			return true;
		}
		
		public void CloseElement()
		{
		}
		internal ObjectPersister(PersFlags flags)
		{
			this.culture = CultureInfo.InvariantCulture;
			this.flags = flags;
			this.objectMap = new ObjectIdMap();
		}

		private PersFlags flags;
		private int fileContents;
		private int fileVersion;
		private CultureInfo culture;
		private ObjectIdMap objectMap;
	}
}
