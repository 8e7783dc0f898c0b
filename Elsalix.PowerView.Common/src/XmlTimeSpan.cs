using System;
using System.Xml;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{

    /// <summary>
    /// A XML Serializable class that supports the standard
    /// TimeSpan struture. It is an alternative to overloading
    /// the TimeSpan class.
    /// </summary>
    public class XmlTimeSpan
    {
        //internal value
        private TimeSpan _mInternal;

        public XmlTimeSpan()
            : this(TimeSpan.Zero) { }

        public XmlTimeSpan(TimeSpan input)
        {
            _mInternal = input;
        }

        /// <summary>
        /// Appears unused in Visual Studio,
        /// actually used when Serializing/Deserializing
        /// </summary>
        [XmlText]
        public string Value
        {
            // XmlConvert writes ISO 8601 durations, e.g. 90 minutes becomes PT1H30M.
            get { return XmlConvert.ToString(_mInternal); }
            // A string that is not a valid duration makes XmlConvert throw, and the stored value
            // is left unchanged.
            set { _mInternal = XmlConvert.ToTimeSpan(value); }
        }

        public static implicit operator TimeSpan(XmlTimeSpan input)
        {
            // A null instance converts to TimeSpan.Zero instead of throwing.
            if (input != null) return input._mInternal;
            else return TimeSpan.Zero;
        }

        public TimeSpan ToTimeSpan()
        {
            return _mInternal;
        }

        public static implicit operator XmlTimeSpan(TimeSpan input)
        {
            return new XmlTimeSpan(input);
        }

        public void FromTimeSpan(TimeSpan input)
        {
            _mInternal = input;
        }
    }
}
