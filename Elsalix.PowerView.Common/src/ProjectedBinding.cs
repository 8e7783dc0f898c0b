/*
 * Extends a WinForms Binding so values are projected between the data-source property type and the
 * control property type through a pair of delegates. Delegates that are not supplied come from
 * defaults chosen by the type pair: identity when the types match, parsing or formatting when one
 * side is string, and a trip through string otherwise, all using the converter table in __dict.
 * OnFormat and OnParse first raise this class's cancellable events, then apply the delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common
{
    public class ProjectedBinding<TDataProp, TControlProp> : Binding
    {
        private readonly Func<TDataProp, TControlProp> _dataToControl;

        private readonly Func<TControlProp, TDataProp> _controlToData;

        private static Func<TDataProp, TControlProp> __defaultDataToControl;

        private static Func<TControlProp, TDataProp> __defaultControlToData;


        /// <summary>
        /// Passing only dataToControl forces DataSourceUpdateMode.Never, which makes the binding
        /// one-way; formatting is always enabled on the base Binding.
        /// </summary>
        public ProjectedBinding
        (
            string propertyName,
            IBindableComponent component,
            object dataSource,
            string dataMember,
            Func<TDataProp, TControlProp> dataToControl,
            Func<TControlProp, TDataProp> controlToData,
            DataSourceUpdateMode updateMode
        )
            : base(propertyName, dataSource, dataMember, true, dataToControl != null && controlToData == null ? DataSourceUpdateMode.Never : updateMode)
        {
            // The default is requested whenever dataToControl is null. For an unsupported pair
            // such as bool data with a string control, this throws NotImplementedException from
            // the constructor.
            this._dataToControl = dataToControl ?? DefaultDataToControlConversion;
            this._controlToData = controlToData;
            // The default control-to-data delegate is added only when both delegates are missing.
            // Passing just controlToData keeps it alongside the default data-to-control delegate.
            if (dataToControl == null && controlToData == null)
            {
                this._controlToData = DefaultControlToDataConversion;
            }
        }

        protected override void OnParse(ConvertEventArgs cevent)
        {
            // Parse handlers run before the projection, and setting Cancel skips it. base.OnParse
            // is not called, so handlers on Binding's own Parse event are not raised from here.
            CancellableConvertEventArgs cancellableConvertEventArgs = new CancellableConvertEventArgs(cevent);
            Parse?.Invoke(this, cancellableConvertEventArgs);
            if (cancellableConvertEventArgs.Cancel)
            {
                return;
            }
            // Null only when the binding was built with just dataToControl.
            if (this._controlToData == null)
            {
                return;
            }
            // Projects when the desired type is TDataProp or assignable from it (for example
            // object), or when the value's runtime type is exactly TControlProp; otherwise the
            // value is left unchanged.
            if (!(cevent.DesiredType != typeof(TDataProp))
                || cevent.DesiredType.IsAssignableFrom(typeof(TDataProp))
                || !(cevent.Value.GetType() != typeof(TControlProp)))
            {
                // The value must be a TControlProp; any other type makes this cast throw
                // InvalidCastException.
                object value = this._controlToData((TControlProp)cevent.Value);
                cevent.Value = value;
            }
        }

        protected override void OnFormat(ConvertEventArgs cevent)
        {
            CancellableConvertEventArgs cancellableConvertEventArgs = new CancellableConvertEventArgs(cevent);
            // As in OnParse, Format handlers run first and can cancel the projection.
            Format?.Invoke(this, cancellableConvertEventArgs);
            if (cancellableConvertEventArgs.Cancel)
            {
                return;
            }
            if (this._dataToControl == null)
            {
                return;
            }
            // Projects when the desired type is TControlProp or assignable from it, or when the
            // value's runtime type is TControlProp; the value is then cast to TDataProp.
            if (!(cevent.DesiredType != typeof(TControlProp))
                || cevent.DesiredType.IsAssignableFrom(typeof(TControlProp))
                || !(cevent.Value.GetType() != typeof(TControlProp)))
            {
                object value = this._dataToControl((TDataProp)cevent.Value);
                cevent.Value = value;
            }
        }


        /// <summary>
        /// These share names with Binding's own Parse and Format events. Code that holds the object
        /// as a plain Binding attaches to the base events, which the overrides here do not raise.
        /// </summary>
        public event EventHandler<CancellableConvertEventArgs> Parse;

        public event EventHandler<CancellableConvertEventArgs> Format;

        public static Func<TDataProp, TControlProp> DefaultDataToControlConversion
        {
            get
            {
                // Built on first read and stored in the static field, so each closed generic type
                // chooses its conversion once.
                ProjectedBinding<TDataProp, TControlProp>.__defaultDataToControl = 
                    ProjectedBinding<TDataProp, TControlProp>.__defaultDataToControl ?? ProjectedBinding<TDataProp, TControlProp>.GetDefDataToControl();
                return ProjectedBinding<TDataProp, TControlProp>.__defaultDataToControl;
            }
        }

        public static Func<TControlProp, TDataProp> DefaultControlToDataConversion
        {
            get
            {
                ProjectedBinding<TDataProp, TControlProp>.__defaultControlToData =
                    ProjectedBinding<TDataProp, TControlProp>.__defaultControlToData ?? ProjectedBinding<TDataProp, TControlProp>.GetDefControlToData();
                return ProjectedBinding<TDataProp, TControlProp>.__defaultControlToData;
            }
        }

        /// <summary>
        /// The checks run in order: same type gives identity, string data gives parsing, and string
        /// control gives formatting. For &lt;int, double&gt;, an int is formatted with
        /// Convert.ToString and parsed back with double.Parse.
        /// </summary>
        private static Func<TDataProp, TControlProp> GetDefDataToControl()
        {
            if (typeof(TDataProp) == typeof(TControlProp))
            {
                return ProjectedBinding<TDataProp, TControlProp>.NullTransform<TDataProp, TControlProp>;
            }
            if (typeof(TDataProp) == typeof(string))
            {
                return ProjectedBinding<TDataProp, TControlProp>.GetStringToT<TDataProp, TControlProp>();
            }
            if (typeof(TControlProp) == typeof(string))
            {
                return ProjectedBinding<TDataProp, TControlProp>.GetTToString<TDataProp, TControlProp>();
            }
            return ProjectedBinding<TDataProp, TControlProp>.GetThroughString<TDataProp, TControlProp>();
        }

        /// <summary>
        /// Mirrors GetDefDataToControl with the roles swapped: for &lt;int, string&gt;, text from
        /// the control is parsed with int.Parse.
        /// </summary>
        private static Func<TControlProp, TDataProp> GetDefControlToData()
        {
            if (typeof(TDataProp) == typeof(TControlProp))
            {
                return ProjectedBinding<TDataProp, TControlProp>.NullTransform<TControlProp, TDataProp>;
            }
            if (typeof(TControlProp) == typeof(string))
            {
                return ProjectedBinding<TDataProp, TControlProp>.GetStringToT<TControlProp, TDataProp>();
            }
            if (typeof(TDataProp) == typeof(string))
            {
                return ProjectedBinding<TDataProp, TControlProp>.GetTToString<TControlProp, TDataProp>();
            }
            return ProjectedBinding<TDataProp, TControlProp>.GetThroughString<TControlProp, TDataProp>();
        }

        private static Func<Tstring, T> GetStringToT<Tstring, T>()
        {
            Converter<T> converter = ProjectedBinding<TDataProp, TControlProp>.GetConverter<T>();
            // The cast through object succeeds only because callers pass string as Tstring.
            return (Tstring input) => converter.StringToT((string)((object)input));
        }

        private static Func<T, Tstring> GetTToString<T, Tstring>()
        {
            Converter<T> converter = ProjectedBinding<TDataProp, TControlProp>.GetConverter<T>();
            return delegate (T input)
            {
                return (Tstring)((object)converter.TToString(input));
            };
        }

        private static Func<Tfrom, Tto> GetThroughString<Tfrom, Tto>()
        {
            Converter<Tfrom> converterFrom = ProjectedBinding<TDataProp, TControlProp>.GetConverter<Tfrom>();
            Converter<Tto> converterTo = ProjectedBinding<TDataProp, TControlProp>.GetConverter<Tto>();
            return delegate (Tfrom input)
            {
                // Both steps use the current culture, so the text round-trips on the same thread
                // culture; text that cannot be parsed throws FormatException.
                string input2 = converterFrom.TToString(input);
                return converterTo.StringToT(input2);
            };
        }

        private static Converter<T> GetConverter<T>()
        {
            object obj = null;
            // Only string and the ten numeric types listed in CreateDict are present; sbyte, bool,
            // DateTime and nullable types throw here.
            if (!ProjectedBinding<TDataProp, TControlProp>.__dict.TryGetValue(typeof(T), out obj))
            {
                throw new NotImplementedException("Unable to create default projection");
            }
            return (Converter<T>)obj;
        }

        private static Dictionary<Type, object> CreateDict()
        {
            Dictionary<Type, object> dictionary = new Dictionary<Type, object>();
            dictionary[typeof(string)] = new Converter<string>(new Func<string, string>(NullTransform), new Func<string, string>(NullTransform));
            dictionary[typeof(byte)] = new Converter<byte>(new Func<byte, string>(Convert.ToString), new Func<string, byte>(byte.Parse));
            dictionary[typeof(short)] = new Converter<short>(new Func<short, string>(Convert.ToString), new Func<string, short>(short.Parse));
            dictionary[typeof(int)] = new Converter<int>(new Func<int, string>(Convert.ToString), new Func<string, int>(int.Parse));
            dictionary[typeof(long)] = new Converter<long>(new Func<long, string>(Convert.ToString), new Func<string, long>(long.Parse));
            dictionary[typeof(ushort)] = new Converter<ushort>(new Func<ushort, string>(Convert.ToString), new Func<string, ushort>(ushort.Parse));
            dictionary[typeof(uint)] = new Converter<uint>(new Func<uint, string>(Convert.ToString), new Func<string, uint>(uint.Parse));
            dictionary[typeof(ulong)] = new Converter<ulong>(new Func<ulong, string>(Convert.ToString), new Func<string, ulong>(ulong.Parse));
            dictionary[typeof(float)] = new Converter<float>(new Func<float, string>(Convert.ToString), new Func<string, float>(float.Parse));
            dictionary[typeof(double)] = new Converter<double>(new Func<double, string>(Convert.ToString), new Func<string, double>(double.Parse));
            dictionary[typeof(decimal)] = new Converter<decimal>(new Func<decimal, string>(Convert.ToString), new Func<string, decimal>(decimal.Parse));
            return dictionary;
        }

        private static Tto NullTransform<Tfrom, Tto>(Tfrom val)
        {
            // Boxes and casts back; it is used only when both type arguments are the same type.
            return (Tto)((object)val);
        }

        private static string NullTransform(string val)
        {
            return val;
        }

        /// <summary>
        /// Built once for each closed generic type when that type is initialized.
        /// </summary>
        private static readonly Dictionary<Type, object> __dict = ProjectedBinding<TDataProp, TControlProp>.CreateDict();

        private class Converter<T>
        {
            public Func<string, T> StringToT
            {
                get
                {
                    return _stringToT;
                }
            }

            public Func<T, string> TToString
            {
                get
                {
                    return _tTostring;
                }
            }

            public Converter(Func<T, string> tToString, Func<string, T> stringToT)
            {
                this._stringToT = stringToT;
                this._tTostring = tToString;
            }

            private readonly Func<string, T> _stringToT;

            private readonly Func<T, string> _tTostring;
        }
    }
}
