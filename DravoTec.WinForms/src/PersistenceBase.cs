/*
 * Holds the settings a persister carries between calls: flags, file contents, file version,
 * culture and an object-creation handler. It also lets derived classes map a TypeCode to its
 * runtime type. The properties are thin wrappers over protected fields, so subclasses may use
 * either.
 */
using System;
using System.Globalization;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal class PersistenceBase
	{
		
		public CultureInfo Culture
		{
			get
			{
				return this.cultureInfoValue;
			}
			set
			{
			}
		}
		public PersFlags Flags
		{
			get
			{
				return this.persistFlagsValue;
			}
			set
			{
				this.persistFlagsValue = value;
			}
		}
		public int FileContents
		{
			get
			{
				return this.contentsKind;
			}
			set
			{
				this.contentsKind = value;
			}
		}
		public int FileVersion
		{
			get
			{
				return this.versionNumber;
			}
			set
			{
				this.versionNumber = value;
			}
		}
		public EventHandler CreateObjectDelegate
		{
			get
			{
				return this.createObjectHandler;
			}
			set
			{
				this.createObjectHandler = value;
			}
		}
		/// <summary>
		/// Reports success and keeps no nesting state, so CloseElement does not have to pair with
		/// it.
		/// </summary>
		public bool OpenElement(string name)
		{
			return true;
		}
		
		public void CloseElement()
		{
		}
		public PersistenceBase()
		{
			// Culture starts as the invariant culture; the setter stores nothing, so only a
			// subclass writing the protected field can change it.
			this.cultureInfoValue = CultureInfo.InvariantCulture;
		}
		
		/// <summary>
		/// Only Boolean, Char, Byte, Int16, Int32, Int64, Double, Decimal and DateTime map to a
		/// type. SByte, the unsigned codes and Single break out of the switch to the final null,
		/// the same result as any other code such as String. For example, Int32 gives typeof(int)
		/// and Single gives null.
		/// </summary>
		protected static Type GetPrimitiveType(TypeCode typeCode)
		{
			switch (typeCode)
			{
			case TypeCode.Boolean:
				return typeof(bool);
			case TypeCode.Char:
				return typeof(char);
			case TypeCode.SByte:
			case TypeCode.UInt16:
			case TypeCode.UInt32:
			case TypeCode.UInt64:
			case TypeCode.Single:
				break;
			case TypeCode.Byte:
				return typeof(byte);
			case TypeCode.Int16:
				return typeof(short);
			case TypeCode.Int32:
				return typeof(int);
			case TypeCode.Int64:
				return typeof(long);
			case TypeCode.Double:
				return typeof(double);
			case TypeCode.Decimal:
				return typeof(decimal);
			case TypeCode.DateTime:
				return typeof(DateTime);
			default:
				return null;
			}
			return null;
		}
		
		protected const long DefaultLongValue = 0L;
		protected const byte PrimaryKindOne = 1;
		protected const byte PrimaryKindZero = 0;
		protected const byte SecondaryKindZero = 0;
		protected const byte SecondaryKindOne = 1;
		protected const byte SecondaryKindTwo = 2;
		protected const byte SecondaryKindThree = 3;
		protected const byte TertiaryKindZero = 0;
		protected const byte TertiaryKindOne = 1;
		protected const byte TertiaryKindTwo = 2;
		protected const byte TertiaryKindThree = 3;
		protected const byte TertiaryKindFour = 4;
		protected const byte TertiaryKindFive = 5;
		protected const byte QuaternaryKindZero = 0;
		protected const byte QuaternaryKindOne = 1;
		protected const byte QuaternaryKindFour = 4;
		protected PersFlags persistFlagsValue;
		protected int contentsKind;
		protected int versionNumber;
		protected CultureInfo cultureInfoValue;
		protected EventHandler createObjectHandler;
	}
}
