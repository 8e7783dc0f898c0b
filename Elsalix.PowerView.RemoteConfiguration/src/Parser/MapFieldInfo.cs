/*
 * Describes how one property of a target object is turned into a text field and back again, for
 * use as a token mapping in ParserRule. The base MapFieldInfo finds the property through a cached
 * accessor and converts it with a default converter chosen by type. The fluent methods
 * (FixedPoint, Flags, Using, Distinct, Bool, Hex, Project) wrap the same property name in a
 * subclass. That subclass overrides PropToString and StringToProp or, for nested rules,
 * GetProperty and SetProperty. GetProperty reads the value and formats it, and SetProperty parses
 * the text and writes it back; DefaultMappings supplies the converters for strings and the
 * built-in numeric types.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	public class MapFieldInfo : IParserMapping
	{
		/// <summary>
		/// Stores a decimal number as a whole number scaled by 10 to the power of the decimal
		/// places; for example, 1.25 with one place is written as "13".
		/// </summary>
		public class FixedPointMap : MapFieldInfo
		{
			readonly MapFieldInfo _info;
			readonly int _decimalPlaces;

			public FixedPointMap(MapFieldInfo info, int decimalPlaces) : base(info._prop)
			{
				_info = info;
				_decimalPlaces = decimalPlaces;
			}

			/// <summary>
			/// Accepts a boxed float or double, scales it as a double, rounds half away from zero,
			/// and requires the result to fit in an int.
			/// </summary>
			protected override string PropToString(object obj)
			{
				double val = 0.0D;

				if (obj is float)
				{
					val = ((float)obj);
				}
				else
				{
					val = (double)obj;
				}

				for (int i = _decimalPlaces; i > 0; i--)
				{
					val = val * 10;
				}

				return ((int)Math.Round(val, 0, MidpointRounding.AwayFromZero)).ToString();
			}

			/// <summary>
			/// Parses an integer and divides it by 10 once per decimal place, so "13" with one
			/// place yields 1.3; the result is always a boxed float.
			/// </summary>
			protected override object StringToProp(object obj, string str)
			{
				float res = Convert.ToInt32(str);

				for (int i = _decimalPlaces; i > 0; i--)
				{
					res = res / 10;
				}

				return res;
			}
		}

		/// <summary>
		/// This is the first half of Flags(...).To(...); it remembers the wire-side bit values
		/// until the property-side values are supplied.
		/// </summary>
		public class FlagsMapPartial
		{
			readonly MapFieldInfo _info;
			readonly uint[] _source;

			public FlagsMapPartial(MapFieldInfo info, params uint[] source)
			{
				_info = info;
				_source = source;
			}

			public FlagsMap<T> To<T>(params T[] dest) where T : struct, IConvertible
			{
				return new FlagsMap<T>(this, dest);
			}

			/// <summary>
			/// Translates between a property holding flag bits and a number on the wire, pairing
			/// the i-th source value with the i-th destination value.
			/// </summary>
			public class FlagsMap<T> : MapFieldInfo where T : struct, IConvertible
			{
				readonly uint[] _source;
				readonly T[] _dest;
				readonly System.Collections.Generic.List<IFlagMap<T>> _mappings;

				public FlagsMap(FlagsMapPartial parent, params T[] dest) : base(parent._info._prop)
				{
					_source = parent._source;
					_dest = dest;
					// Each source value needs exactly one destination value, so unequal counts are
					// rejected at construction.
					if (_source.Length != _dest.Length)
					{
						throw new ArgumentException("Number of distinct source and destination items must be equal");
					}

					_mappings = new System.Collections.Generic.List<IFlagMap<T>>();
					for (int i=0; i<_source.Length; ++i)
					{
						_mappings.Add(Fmap.Get<T>(_source[i], _dest[i]));
					}
				}

				/// <summary>
				/// Every mapping whose To bits are all set in the property value adds its From
				/// bits. For example, with mappings From 1/To 2 and From 4/To 8, a property value
				/// of 10 gives 1|4 = 5; a mapping whose To is zero always matches.
				/// </summary>
				protected override string PropToString(object obj)
				{
					uint result = 0;
					uint o = Convert.ToUInt32(obj);

					foreach(IFlagMap<T> map in _mappings)
					{
						uint d = Convert.ToUInt32(map.To);
						if ( (o & d) == d)
						{
							result |= map.From;
						}
					}

					return result.ToString();
				}

				/// <summary>
				/// Parses the text as an unsigned decimal number and hands it, together with the
				/// mapping list, to FlagsMapper.
				/// </summary>
				protected override object StringToProp(object obj, string str)
				{
					return FlagsMapper.Map<T>(Convert.ToUInt32(str), _mappings);
				}
			}
		}


		/// <summary>
		/// Maps a property whose value is itself an object described by another ParserRule,
		/// embedding that rule's text in the outer field.
		/// </summary>
		public class SubRuleMap<T> : MapFieldInfo where T : new()
		{
			readonly MapFieldInfo _info;
			readonly ParserRule<T> _rule;

			public SubRuleMap(MapFieldInfo info, ParserRule<T> rule) : base(info._prop)
			{
				_info = info;
				_rule = rule;
			}

			public override string GetProperty(object obj)
			{
				return _rule.Serialize((T) GetAccessor(obj.GetType()).Get(obj));
			}

			/// <summary>
			/// The nested rule deserializes into the current value, so a non-null current object is
			/// filled in place. For a read-only property, this in-place update is the only effect.
			/// </summary>
			public override void SetProperty(object obj, string value)
			{
				var accessor = GetAccessor(obj.GetType());
				var current = (T)accessor.Get(obj);

				var newObj = _rule.Deserialize(value, current);

				if (accessor is PropertyAccessor && !((PropertyAccessor) accessor).CanWrite)
				{
					// We're done.
					return;
				}

				accessor.Set(obj, newObj);
			}
		}


		/// <summary>
		/// Each fluent method below returns a new mapping for the same property name and leaves the
		/// mapping it is called on unchanged.
		/// </summary>
		public FixedPointMap FixedPoint(int decimalPlaces)
		{
			return new FixedPointMap(this, decimalPlaces);
		}

		public FlagsMapPartial Flags(params uint[] source)
		{
			return new FlagsMapPartial(this, source);
		}

		public MapFieldInfo Using<T>(ParserRule<T> subRule) where T : new()
		{
			return new SubRuleMap<T>(this, subRule);
		}

		public class DistinctMapPartial
		{
			readonly MapFieldInfo _info;
			readonly string[] _source;

			public DistinctMapPartial(MapFieldInfo info, params string[] source)
			{
				_info = info;
				_source = source;
			}

			public DistinctMap To(params object[] dest)
			{
				return new DistinctMap(this, dest);
			}

			/// <summary>
			/// Maps a fixed list of text codes to a fixed list of values by position; when a value
			/// or a code appears twice, the first position wins.
			/// </summary>
			public class DistinctMap : MapFieldInfo
			{
				readonly string[] _source;
				readonly object[] _dest;

				public DistinctMap(DistinctMapPartial parent, params object[] dest) : base(parent._info._prop)
				{
					_source = parent._source;
					_dest = dest;
					if (_source.Length != _dest.Length)
					{
						throw new ArgumentException("Number of distinct source and destination items must be equal");
					}
				}

				/// <summary>
				/// Comparison uses Equals on the boxed property value, so destination values must
				/// be boxed as the property's own type (an int 1 does not equal a byte 1). Values
				/// not in the list throw NotImplementedException.
				/// </summary>
				protected override string PropToString(object obj)
				{
					for(int i=0; i<_dest.Length; ++i)
					{
						if (obj.Equals(_dest[i]))
						{
							return _source[i];
						}
					}
					throw new NotImplementedException("Property mapping not implemented: " + obj.ToString());
				}

				/// <summary>
				/// Comparison is ordinal and case-sensitive, and text not in the source list throws
				/// NotImplementedException.
				/// </summary>
				protected override object StringToProp(object obj, string str)
				{
					for(int i=0; i<_source.Length; ++i)
					{
						if (str.Equals(_source[i]))
						{
							return _dest[i];
						}
					}
					throw new NotImplementedException("Property mapping not implemented: " + str);
				}
			}
		}

		public DistinctMapPartial Distinct(params string[] source)
		{
			return new DistinctMapPartial(this, source);
		}

		public MapFieldInfo Bool()
		{
			return Bool("0", "1");
		}

		/// <summary>
		/// Maps false to the first code and true to the second; Bool() uses "0" and "1".
		/// </summary>
		public MapFieldInfo Bool(string falseValue, string trueValue)
		{
			return new DistinctMapPartial(this, falseValue, trueValue).To(false, true);
		}

		/// <summary>
		/// Writes an integer as uppercase hexadecimal without padding, since ParserRule pads to the
		/// token width. For example, an int of -1 is written as "FFFFFFFF" and parsed back to -1.
		/// </summary>
		public class HexMap<T> : MapFieldInfo
		{
			/// <summary>
			/// Resolved once per closed type T. For a T outside the seven integer types the
			/// initializer throws, which surfaces as a TypeInitializationException on first use of
			/// that HexMap&lt;T&gt;.
			/// </summary>
			static readonly Func<string, object> _fromHex = GetFromHex();

			public HexMap(MapFieldInfo parent) : base(parent._prop)
			{
			}

			protected override string PropToString(object obj)
			{
				return string.Format("{0:X}", obj);
			}

			protected override object StringToProp(object obj, string str)
			{
				return _fromHex(str);
			}

			private static Func<string, object> GetFromHex()
			{
				if (typeof(T) == typeof(byte)) 			{ return (s) => Convert.ToByte(s, 16); }
				if (typeof(T) == typeof(short)) 		{ return (s) => Convert.ToInt16(s, 16); }
				if (typeof(T) == typeof(int)) 			{ return (s) => Convert.ToInt32(s, 16); }
				if (typeof(T) == typeof(long)) 			{ return (s) => Convert.ToInt64(s, 16); }
				if (typeof(T) == typeof(ushort)) 		{ return (s) => Convert.ToUInt16(s, 16); }
				if (typeof(T) == typeof(uint))			{ return (s) => Convert.ToUInt32(s, 16); }
				if (typeof(T) == typeof(ulong))			{ return (s) => Convert.ToUInt64(s, 16); }
				throw new NotImplementedException("Default hex conversion only implemented for integer types.");
			}
		}


		/// <summary>
		/// Parses back into an int, so it suits int properties.
		/// </summary>
		public HexMap<int> Hex()
		{
			return new HexMap<int>(this);
		}

		public HexMap<T> Hex<T>()
		{
			return new HexMap<T>(this);
		}

		/// <summary>
		/// Converts with caller-supplied delegates typed on T; the property value is cast to T, so
		/// a mismatched type throws InvalidCastException.
		/// </summary>
		public class ProjectMap<T> : MapFieldInfo
		{
			readonly Func<T, string> _toString;
			readonly Func<string, T> _fromString;

			public ProjectMap(MapFieldInfo parent, Func<T, string> toString, Func<string, T> fromString)
				: base(parent._prop)
			{
				_toString = toString;
				_fromString = fromString;
			}

			protected override string PropToString(object obj)
			{
				return _toString((T)obj);
			}

			protected override object StringToProp(object obj, string str)
			{
				return _fromString(str);
			}
		}

		public ProjectMap<T> Project<T>(Func<T, string> toString, Func<string, T> fromString)
		{
			return new ProjectMap<T>(this, toString, fromString);
		}

		/// <summary>
		/// Puts the supplied converter into the shared _converter field, which the base lookup
		/// methods would otherwise fill lazily.
		/// </summary>
		public class ProjectMap : MapFieldInfo
		{
			public ProjectMap(MapFieldInfo parent, IFieldConverter converter)
				: base(parent._prop)
			{
				_converter = converter;
			}

			protected override string PropToString(object obj)
			{
				return _converter.ToString(obj);
			}

			protected override object StringToProp(object obj, string str)
			{
				return _converter.FromString(str);
			}
		}

		public ProjectMap Project(Func<object, string> toString, Func<string, object> fromString)
		{
			return Project(new FieldConverter(toString, fromString));
		}

		public ProjectMap Project(IFieldConverter converter)
		{
			return new ProjectMap(this, converter);
		}



		/// <summary>
		/// _prop is the property name. _accessor and _converter are looked up on first use and then
		/// reused for the life of this mapping, whatever object type later calls pass.
		/// </summary>
		readonly string _prop;
		IPropertyAccessor _accessor;
		IFieldConverter _converter = null;

		public string PropertyName { get { return _prop; } }

		public MapFieldInfo(string prop)
		{
			_prop = prop;
		}

		IPropertyAccessor GetAccessor(Type objectType)
		{
			if (_accessor == null)
			{
				_accessor = PropertyAccessorCache.GetAccessor(objectType, _prop);
			}

			return _accessor;
		}

		/// <summary>
		/// Reads the declared type of the named property through reflection and takes its default
		/// converter; the name must be a public property of the object's type.
		/// </summary>
		IFieldConverter GetConverterFromObject(Type objectType)
		{
			if (_converter == null)
			{
				var propertyType = objectType.GetProperty(_prop).PropertyType;
				_converter = GetConverterFromProperty(propertyType);
			}
			return _converter;
		}

		/// <summary>
		/// Keyed on whatever type is passed in. Because _converter is shared with
		/// GetConverterFromObject, the first call of either method decides the converter for all
		/// later calls.
		/// </summary>
		IFieldConverter GetConverterFromProperty(Type propertyType)
		{
			if (_converter == null)
			{
				_converter = DefaultMappings.Get(propertyType);
			}
			return _converter;
		}

		/// <summary>
		/// Chooses the converter from the runtime type of the value read, not from the declared
		/// property type.
		/// </summary>
		protected virtual string PropToString(object property)
		{
			return GetConverterFromProperty(property.GetType()).ToString(property);
		}

		protected virtual object StringToProp(object obj, string str)
		{
			return GetConverterFromObject(obj.GetType()).FromString(str);
		}

		/// <summary>
		/// Reads the property through the accessor and formats it; subclasses change the formatting
		/// by overriding PropToString.
		/// </summary>
		public virtual string GetProperty(object obj)
		{
			return PropToString(GetAccessor(obj.GetType()).Get(obj));
		}

		/// <summary>
		/// Parses first and writes second, so a parse failure leaves the property unchanged.
		/// </summary>
		public virtual void SetProperty(object obj, string value)
		{
			GetAccessor(obj.GetType()).Set(obj, StringToProp(obj, value));
		}
	}


	/// <summary>
	/// Lookup table of converters for string and the built-in integer, floating-point and decimal
	/// types; any other type, including enums and nullable types, has no entry.
	/// </summary>
	internal class DefaultMappings
	{
		static readonly System.Collections.Generic.Dictionary<Type, IFieldConverter> _dict = CreateDict();

		private static System.Collections.Generic.Dictionary<Type, IFieldConverter> CreateDict()
		{
			// Numeric converters use Convert.ToString and Parse, which both follow the current
			// culture, so decimal separators depend on it.
			return new System.Collections.Generic.Dictionary<Type, IFieldConverter>()
			{
				// string
				{ typeof(string), new FieldConverter<string>(NullTransform, NullTransform) },

				// integers
				{ typeof(byte),  new FieldConverter<byte>(Convert.ToString, byte.Parse) },
				{ typeof(short), new FieldConverter<short>(Convert.ToString, short.Parse) },
				{ typeof(int),	 new FieldConverter<int>(Convert.ToString, int.Parse) },
				{ typeof(long),  new FieldConverter<long>(Convert.ToString, long.Parse) },

				// unsigned integers
				{ typeof(ushort), new FieldConverter<ushort>(Convert.ToString, ushort.Parse) },
				{ typeof(uint),   new FieldConverter<uint>(Convert.ToString, uint.Parse) },
				{ typeof(ulong),  new FieldConverter<ulong>(Convert.ToString, ulong.Parse) },

				// Floating point
				{ typeof(float),  new FieldConverter<float>(Convert.ToString, float.Parse) },
				{ typeof(double), new FieldConverter<double>(Convert.ToString, double.Parse) },
				{ typeof(decimal), new FieldConverter<decimal>(Convert.ToString, decimal.Parse) },
			};
		}

		static string NullTransform(string s)
		{
			return s;
		}

		/// <summary>
		/// Matches the exact type only and throws InvalidOperationException when that type has no
		/// entry.
		/// </summary>
		public static IFieldConverter Get(Type type)
		{
			IFieldConverter res = null;

			if (!_dict.TryGetValue(type, out res))
			{
				throw new InvalidOperationException("No default mapper for type " + type.Name);
			}

			return res;
		}
	}
}
