/*
 * Presents a computer's local folder as an instrument, so records stored there can go through the
 * same download path as a connected device. The constructor stores the folder, depth, scratch path
 * and mode flag, which are handed unchanged to a new FileSystemParser on each GetParser call. It
 * also builds the instrument definition from a fixed identification string with
 * PowerMasterInstrumentFactory. Voltage event groups are reported as supported, online snapshots
 * as not, and no record entry counts as a record system.
 */
using System;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Base
{
	public class FileSystemFakeInstrumentProperties : InstrumentProperties
    {
	    private readonly string _defaultRecordsFolder;
	    private readonly string _scratchFolderPath;
	    private readonly bool _isDeveloperMode;
		/// <summary>
		/// Number of sub-folder levels below the records folder that the parser is given; passed on
		/// as is.
		/// </summary>
		private readonly int _folderDepth;

        public FileSystemFakeInstrumentProperties(string defaultRecordsFolder, int folderDepth, string scratchFolderPath, bool isDeveloperMode = false)
        {
	        _defaultRecordsFolder = defaultRecordsFolder;
	        _scratchFolderPath = scratchFolderPath;
	        _isDeveloperMode = isDeveloperMode;
			_folderDepth = folderDepth;
			// The definition comes from a fixed identification string, so every instance reports
			// the same instrument definition whatever folder it reads.
			this.PQInstrumentDefinition = new PowerMasterInstrumentFactory().Create(@"MI 2892, ????????, 1.0.1104, 4.0, 1.126, -E");
        }

		public override string FriendlyName
		{
			// The name shown for this source is the local machine name, so it changes with the
			// computer running the program.
			get { return Environment.MachineName; }
		}

		public override IParser GetParser(PortWrapper port)
		{
			// A fresh parser is built on each call and the port argument is not used, since the
			// records are read from the folder.
			return new FileSystemParser(_defaultRecordsFolder, _folderDepth ,_scratchFolderPath, _isDeveloperMode);
		}

        public override uint BlockSize
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override TypeCode RecordBlockDataLengthType
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override TypeCode RecordDataLengthType
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override TypeCode RecordListDataLengthType
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override bool ReturnsCommandEcho
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override bool SupportsPartialBlockDownload
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override bool SupportsVoltageEventGroups
	    {
		    get { return true; }
	    }

        public override bool SupportsRemoteConfiguration
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override bool IsRecordSystem(IntermediateData recordEntry)
        {
	        // Every entry is treated as a normal record, never a record system.
	        return false;
        }

        public override bool IsRecordSystemValid(IntermediateData recordEntry)
        {
	        throw new NotImplementedException();
        }

        public override string GetDisplayRecordEntryNumber(IntermediateData recordEntry)
        {
	        // The display number is the entry number as plain text, with no prefix or padding.
	        return recordEntry.EntryNumber.ToString();
        }

        public override TypeCode GetLengthType(InstrumentCommand instrumentCommand)
        {
            throw new NotImplementedException();
        }

        public override ushort GetCommandCode(InstrumentCommand instrumentCommand)
        {
            throw new NotImplementedException();
        }

		
        public override bool SupportsOnlineSnapshot
	    {
		    get { return false; }
	    }

        public override bool SupportsStopRequest
	    {
		    get { throw new NotImplementedException(); }
	    }

        public override bool CanContainMultipleRecords
	    {
		    get { throw new NotImplementedException(); }
	    }
    }
}
