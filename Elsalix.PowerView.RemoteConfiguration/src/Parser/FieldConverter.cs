/*
 * Adapts a pair of delegates to IFieldConverter: one turns a value into text and the other turns
 * text back into a value. The generic form casts the incoming object to Tprop before calling its
 * delegate, so a boxed value of any other type throws InvalidCastException.
 */
using System;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	public class FieldConverter : IFieldConverter
	{
		Func<object, string> _to;
		Func<string, object> _from;

		public FieldConverter(Func<object, string> toString, Func<string, object> fromString)
		{
			_from = fromString;
			_to = toString;
		}

		public string ToString(object prop)
		{
			return _to(prop);
		}

		public object FromString(string str)
		{
			return _from(str);
		}
	}

	public class FieldConverter<Tprop> : IFieldConverter
	{
		Func<Tprop, string> _to;
		Func<string, Tprop> _from;

		public FieldConverter(Func<Tprop, string> toString, Func<string, Tprop> fromString)
		{
			_from = fromString;
			_to = toString;
		}

		public string ToString(object prop)
		{
			return _to((Tprop)prop);
		}

		public object FromString(string str)
		{
			return _from(str);
		}
	}
}
