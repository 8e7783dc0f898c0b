/*
 * Instrument properties for the VoltScanner, extending PQ92InstrumentProperties with calibration
 * constants and a header checksum supplied by the caller. It reports that it cannot contain
 * multiple records, and it creates a VoltScannerParser bound to itself for a given port.
 */
using System;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class VoltScannerInstrumentProperties : PQ92InstrumentProperties
    {
        #region Fields

        private readonly IVoltScannerCalibConstants _calibConstants;
        private readonly byte _headerChecksum;

        #endregion

        #region Constructor

        public VoltScannerInstrumentProperties(IVoltScannerCalibConstants consts, byte headerChecksum)
        {
            _calibConstants = consts;
            _headerChecksum = headerChecksum;
            // The definition is built here with the VoltageScanner family and fixed identification
            // strings. LastConnected records the moment this object was constructed.
            PQInstrumentDefinition = new PQInstrument() { Family = Family.VoltageScanner, Company = "Elsalix", Model = "MI2130", Name = "VoltScanner", LastConnected = DateTime.Now };
        }

        #endregion

        #region Public Properties

        public IVoltScannerCalibConstants CalibConstants
        {
            get { return _calibConstants; }
        }

        public byte HeaderChecksum
        {
            get { return _headerChecksum; }
        }

        public override bool CanContainMultipleRecords
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Public Methods

        public override IParser GetParser(PortWrapper portWrapper)
        {
            // Returns a new parser on every call, each given this properties object.
            return new VoltScannerParser(this, portWrapper);
        }

        #endregion
    }
}
