/*
 * Builds the PQInstrument record for this instrument family from one of two sources: a
 * comma-separated info string, or the instrument and header data of a project file. The string
 * path starts from default field values and overrides them field by field, depending on how many
 * fields the string has. The project-file path copies the data fields directly and then passes the
 * parsed dealer through DealerRepair.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.Base
{
    // ReSharper disable once UnusedMember.Global
    public class PowerMasterInstrumentFactory : IInstrumentFactory
    {
        /// <summary>
        /// These five fields are the defaults used when the info string is too short to override
        /// them. The two version fields hold 0, because no constructor assigns them.
        /// </summary>
        private readonly string _model = "MI 2892";
        private readonly string _name = "Power Master";
        private readonly string _company = "Elsalix d.o.o.";
        private readonly int _fileVersion;
        private readonly int _protocolVersion;

        public PQInstrument Create(string info)
        {
            IDealer dealerDetection = new InstrumentDetectionDealer();
            // Each field is trimmed. For example, "A, B, C, D" gives four fields with an upper
            // bound of 3, so only the model is overridden (by "A"), and the dealer stays empty.
            var instrumentProperties = info.Split(',').Select(p => p.Trim()).ToArray();
            var model = _model;
            var company = _company;
            var fileVersion = _fileVersion;
            var name = _name;
            var protocolVersion = _protocolVersion;
            var dealer = "";
            // An upper bound of at least 1 means at least two fields. Each deeper check needs one
            // more field, so a given field is only read when every earlier optional field is
            // present.
            if (instrumentProperties.GetUpperBound(0) >= 1)
            {
                model = instrumentProperties[0];
                if (instrumentProperties.GetUpperBound(0) >= 6)
                {
                    dealer = instrumentProperties[6];
                    if (instrumentProperties.GetUpperBound(0) >= 7)
                    {
                        // A field 7 replaces the model taken from field 0.
                        model = instrumentProperties[7];
                        if (instrumentProperties.GetUpperBound(0) >= 8)
                        {
                            company = instrumentProperties[8];
                            if (instrumentProperties.GetUpperBound(0) >= 9)
                            {
                                name = instrumentProperties[9];
                                if ( instrumentProperties.GetUpperBound(0) >= 10 )
                                {
                                    // Int32.TryParse writes 0 on failure, so an unparsable field
                                    // sets the version to 0 rather than keeping the default.
                                    Int32.TryParse( instrumentProperties[10], out fileVersion );
                                    if ( instrumentProperties.GetUpperBound(0) >= 11 )
                                    {
                                        Int32.TryParse( instrumentProperties[11], out protocolVersion );
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Fields 1 to 3 are read without a bound check, so the info string needs at least four
            // fields or the indexing throws.
            var pqIdef = new PQInstrument
            {
                Name = name,
                Model = model,
                HardwareVersionExtended = instrumentProperties[3],
                FirmwareVersionExtended = instrumentProperties[2],
                Company = company,
                SerialNumber = instrumentProperties[1],
                Family = Family.PowerPV,
                FileVersion = fileVersion,
                ProtocolVersion = protocolVersion,
                Dealer = dealerDetection.GetDealer(dealer)
            };

            return pqIdef;
        }

        public PQInstrument Create( ProjectUIF_PARAMSINSTRUMENT_DATA instrumentData, IProjectFILE_HEADER header )
        {
            // The file version is parsed before the object is built, because DealerRepair reads
            // FileVersionNormalized from the finished object.
            header.FILE_VERSION.TryParseInt( out var fileVersion );
            instrumentData.ee_Dealer.TryParseInt( out var dealerId );
            var pqIdef = new PQInstrument
            {
                Name = instrumentData.instrument_name,
                Model = instrumentData.instrument_MI,
                HardwareVersionExtended = instrumentData.ee_HardwareVersion,
                FirmwareVersionExtended = instrumentData.ee_FirmwareVersion,
                Company = instrumentData.ee_FirmData,
                SerialNumber = instrumentData.ee_SerialNumber,
                Family = Family.PowerPV,
                CalibrationDate = instrumentData.ee_CalDate.ConvertTimeStructure(),
                FileVersion = fileVersion
            };
            // The dealer number is cast to Dealer and then may be replaced, depending on the
            // normalized file version.
            pqIdef.Dealer = this.DealerRepair( (Dealer)dealerId, pqIdef.FileVersionNormalized );
            return pqIdef;
        }

        /// <summary>
        /// Files with no dealer whose normalized file version has firmware id 10 and instrument id
        /// 3 are attributed to Quarovio; any other dealer value is returned unchanged.
        /// </summary>
        private Dealer DealerRepair( Dealer dealer, FileVersion fileVersion )
        {
            if ( ( dealer == Dealer.Unknown )
                    && ( fileVersion.FirmwareId == 10 )
                    && ( fileVersion.InstrumentId == 3 ) )
            {
                dealer = Dealer.Quarovio;
            }
            return dealer;
        }
    }
}
