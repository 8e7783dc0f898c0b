/*
 * Picks the e-meter value limits for an instrument from its FileVersion: the caller builds the
 * provider with the version and then calls Get. Only instrument id 5 is handled, and its firmware
 * id selects one of two nested range sets.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class EmeterConstantsProvider
    {
        private readonly FileVersion _fileVersion;

        public EmeterConstantsProvider(FileVersion fileVersion)
        {
            _fileVersion = fileVersion;
        }

        public IEmeterConstants Get()
        {
            // Any instrument id other than 5 throws NotImplementedException, so callers need an
            // id-5 instrument before calling Get.
            if (_fileVersion.InstrumentId != 5){ throw new NotImplementedException();}
            
            // For example, FirmwareId 1 gives the older set with pulses from 1 to 100000, and
            // FirmwareId 2 or higher gives the newer set with pulses from 1 to 40000.
            return _fileVersion.FirmwareId < 2 ? new EmeterConstantsPre52() : new EmeterConstantsPost52();
        }

        public class EmeterConstantsPre52 : IEmeterConstants
        {
            public Range<int> NumberOfPulses => new Range<int>(1, 100000);
            public Range<int> VtPrimary { get => throw new NotImplementedException(); }
            public Range<int> VtSecondary { get => throw new NotImplementedException(); }
            public Range<int> CtPrimary { get => throw new NotImplementedException(); }
            public Range<int> CtSecondary { get => throw new NotImplementedException(); }
        }

        /// <summary>
        /// In the newer set every range starts at 1, and the VT and CT primary and secondary limits
        /// can be read.
        /// </summary>
        public class EmeterConstantsPost52 : IEmeterConstants
        {
            public Range<int> NumberOfPulses => new Range<int>(1, 40000);
            public Range<int> VtPrimary => new Range<int>(1, 10000);
            public Range<int> VtSecondary => new Range<int>(1, 100);
            public Range<int> CtPrimary => new Range<int>(1, 10000);
            public Range<int> CtSecondary => new Range<int>(1, 100);
        }
    }
}
