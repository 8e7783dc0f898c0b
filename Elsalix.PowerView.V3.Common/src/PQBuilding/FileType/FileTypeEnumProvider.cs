/*
 * Translates a raw file-type code into a FileTypeEquivalent. The file version is normalized, and
 * its instrument id picks one of two code tables. Ids 4 and 5 use the longer table; every other id
 * uses the shorter one.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.FileType
{
    public class FileTypeEnumProvider : IFileTypeProvider
    {
        private readonly IFileVersionNormalizer _fileVersionNormalizer;

        /// <summary>
        /// Covers codes 0 to 12; here 5 means TransientRecorderBasic and 12 means Lim.
        /// </summary>
        private readonly IDictionary<int, FileTypeEquivalent> _fileTypeBeforeFv50 = new Dictionary<int, FileTypeEquivalent>
        {
            {0, FileTypeEquivalent.Unknown},
            {1, FileTypeEquivalent.GeneralRecorder},
            {2, FileTypeEquivalent.WaveformRecorder},
            {3, FileTypeEquivalent.InrushRecorder},
            {4, FileTypeEquivalent.Params},
            {5, FileTypeEquivalent.TransientRecorderBasic},
            {6, FileTypeEquivalent.Snapshot},
            {7, FileTypeEquivalent.Alarms},
            {8, FileTypeEquivalent.Events},
            {9, FileTypeEquivalent.Signalling},
            {10, FileTypeEquivalent.Rvc},
            {11, FileTypeEquivalent.Avg},
            {12, FileTypeEquivalent.Lim}
        };
            
        /// <summary>
        /// Covers codes 0 to 17; here 5 means TransientRecorderXt, 12 TransientList, 16 Lim and 17
        /// TransientRecorderBasic.
        /// </summary>
        private readonly IDictionary<int, FileTypeEquivalent> _filetTypeFv50 = new Dictionary<int, FileTypeEquivalent>
        {
            {0, FileTypeEquivalent.Unknown},
            {1, FileTypeEquivalent.GeneralRecorder},
            {2, FileTypeEquivalent.WaveformRecorder},
            {3, FileTypeEquivalent.InrushRecorder},
            {4, FileTypeEquivalent.Params},
            {5, FileTypeEquivalent.TransientRecorderXt},
            {6, FileTypeEquivalent.Snapshot},
            {7, FileTypeEquivalent.Alarms},
            {8, FileTypeEquivalent.Events},
            {9, FileTypeEquivalent.Signalling},
            {10, FileTypeEquivalent.Rvc},
            {11, FileTypeEquivalent.Avg},
            {12, FileTypeEquivalent.TransientList},
            {13, FileTypeEquivalent.InrushList},
            {14, FileTypeEquivalent.InrushI},
            {15, FileTypeEquivalent.Spy},
            {16, FileTypeEquivalent.Lim},
            {17, FileTypeEquivalent.TransientRecorderBasic}
        };

        public FileTypeEnumProvider(IFileVersionNormalizer fileVersionNormalizer)
        {
            _fileVersionNormalizer = fileVersionNormalizer;
        }

        /// <summary>
        /// For example, code 12 gives TransientList for instrument id 4 but Lim for id 1. A code
        /// missing from the chosen table makes the Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public FileTypeEquivalent GetFileType(int fileVersion, int originalFileType)
        {
            var normalized = _fileVersionNormalizer.Normalize(fileVersion);
            if(normalized.InstrumentId == 4 || normalized.InstrumentId == 5)
            {
                return _filetTypeFv50[originalFileType];
            }
            return _fileTypeBeforeFv50[originalFileType];
        }
    }
}
