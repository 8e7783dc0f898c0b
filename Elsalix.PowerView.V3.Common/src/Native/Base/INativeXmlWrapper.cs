/*
 * Wraps native conversion of binary record files to XML. It reads record info and record counts,
 * and converts whole files or a record range with a progress callback. For in-RAM conversion,
 * PrepareConvertingGeneralInRam returns the StringBuilder that StartGeneralInRamConversion takes.
 */
using System;
using System.Text;

namespace Elsalix.PowerView.V3.Common.Native.Base
{
	public interface INativeXmlWrapper
	{
		string GetRecordInfo(string fileName);
		uint GetNumberOfRecords(string fileName);

		void ConvertPerPartes(string fileName, string destinationPathName,
			uint firstRecord, uint lastRecord, Func<float, int> signalProgressMethod);
        void Convert(string fileName, string destinationPathName, Func<float, int> signalProgressMethod);
        void Convert(string sourceFileName, string targetFileName);
        
        StringBuilder PrepareConvertingGeneralInRam(UInt32 firstRecordIndex);
        String StartGeneralInRamConversion(StringBuilder buffer, UInt32 numberOfRecords,
			String binaryFileName);
	}
}
