/*
 * Exposes twelve settings for the IInstrumentProperties contract: a block size, a name, three
 * TypeCode length types and seven boolean flags, each readable publicly but writable only inside
 * the class.
 */
using System;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument.Instruments.PowerPA
{
    /// <summary>
    /// No constructor or member in the class assigns these properties, so every instance reports
    /// the defaults: 0, null, TypeCode.Empty and false.
    /// </summary>
    public class PAInstrumentProperties : IInstrumentProperties
    {
        public uint BlockSize
        {
            get;
            private set;
        }

        public string FriendlyName
        {
            get;
            private set;
        }

        /// <summary>
        /// TypeCode is the System enum, so each of the three length-type properties holds a type
        /// code rather than a length value.
        /// </summary>
        public TypeCode RecordBlockDataLengthType
        {
            get;
            private set;
        }

        public TypeCode RecordDataLengthType
        {
            get;
            private set;
        }

        public TypeCode RecordListDataLengthType
        {
            get;
            private set;
        }

        /// <summary>
        /// This and the six flags below follow the same private-set pattern and default to false.
        /// </summary>
        public bool ReturnsCommandEcho
        {
            get;
            private set;
        }

        public bool CanContainMultipleRecords
        {
            get;
            private set;
        }

        public bool SupportsPartialBlockDownload
        {
            get;
            private set;
        }

        public bool SupportsVoltageEventGroups
        {
            get;
            private set;
        }

        public bool SupportsOnlineSnapshot
        {
            get;
            private set;
        }

        public bool SupportsStopRequest
        {
            get;
            private set;
        }

        public bool SupportsRemoteConfiguration
        {
            get;
            private set;
        }
    }
}
