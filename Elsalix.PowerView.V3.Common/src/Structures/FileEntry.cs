/*
 * Holds the metadata of one instrument file and derives from its FileName the names of related
 * record files. For each of twenty file-name specifications, it joins the file's directory, a
 * record base and the specification's FileType. The base is the first five characters of the name,
 * or "R0000" for running records. GetAllPossibleFileEntries stores the supplied list in
 * _usableFileEntries before building any name, because the running-record path reads that list. It
 * then returns, for each derived name, the first listed entry whose FileName starts with it. The
 * static helpers read a record number from a file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Structures
{
    public class FileEntry
    {
        public string FileName { get; set; }

        public long FileSize { get; set; }

        public DateTime? Start { get; set; }

        public DateTime? Stop { get; set; }

        public int IntervalSeconds { get; set; }

        public int EntryNumber { get; set; }

        public RecordType RecordType { get; set; }

        public string VirtualFileName { get; set; }

        private readonly RunningRecordSpecification _runningRecordSpecification = new RunningRecordSpecification();
        /// <summary>
        /// Set only by GetAllPossibleFileEntries. When a Get*FileEntryName method is called
        /// directly before that, the field is null, and a running record falls back to the empty
        /// base.
        /// </summary>
        private IList<FileEntry> _usableFileEntries;

        /// <summary>
        /// Running record example: name "REC" gives the candidate dir + "R0000" + FileType. The
        /// candidate is used only when exactly one usable entry starts with it. With no match, or
        /// with a null list, the result is dir + FileType. Other names keep their first five
        /// characters, so "A0012x" gives dir + "A0012" + FileType.
        /// </summary>
        private string BuildFileEntryNameFrom(IFileNameSpecification specification)
        {
            string baseExpression = @"{0}" + specification.FileType;

            string name = Path.GetFileNameWithoutExtension(FileName);
            string path = Path.GetDirectoryName(FileName);

            if (_runningRecordSpecification.IsSatisfiedBy(name))
            {
                var result = BuildPartialFileEntryName(path, baseExpression, "R0000");

                // SingleOrDefault throws InvalidOperationException when two or more usable entries
                // start with the candidate.
                if (_usableFileEntries?.SingleOrDefault(x => x.FileName.StartsWith(result)) != null)
                {
                    return result;
                }
            }
            else
            {
                // Names shorter than five characters make Substring throw
                // ArgumentOutOfRangeException.
                var subName = name.Substring(0, 5);

                return BuildPartialFileEntryName(path, baseExpression, subName);
            }

            return BuildPartialFileEntryName(path, baseExpression, String.Empty);
        }

        /// <summary>
        /// A separator is added only when the path is non-empty and lacks one. "data" becomes
        /// "data" + separator + name, a path that already ends in a separator is not doubled, and
        /// an empty path leaves the name bare.
        /// </summary>
        private static string BuildPartialFileEntryName(string path, string template, string recordNameBase)
        {
            if (path != string.Empty && !path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

            return path + string.Format(template, recordNameBase);
        }

        /// <summary>
        /// Because this is an iterator, nothing runs until enumeration starts, and that includes
        /// storing the list. The results follow the order of GetAllPossibleFileEntryNames. The same
        /// entry can be returned for several names, for example when more than one specification
        /// falls back to an empty base.
        /// </summary>
        public IEnumerable<FileEntry> GetAllPossibleFileEntries(IList<FileEntry> usableFileEntries)
        {
            _usableFileEntries = usableFileEntries;

            var names = GetAllPossibleFileEntryNames();

            foreach (var name in names)
            {
                if (name != null)
                {
                    // This is a prefix match on the full path, so the directory part of the
                    // candidate has to match the listed FileName exactly.
                    var usableName = usableFileEntries.FirstOrDefault(x => x.FileName.StartsWith(name));

                    if (usableName != null)
                    {
                        yield return usableName;
                    }
                }
            }
        }


        /// <summary>
        /// The order of these twenty names fixes the order of results in GetAllPossibleFileEntries.
        /// Each name is computed lazily, when the enumerator reaches it.
        /// </summary>
        public IEnumerable<string> GetAllPossibleFileEntryNames()
        {
            yield return GetSnapshotFileEntryName();
            yield return GetWaveformFileEntryName();
            yield return GetTransientFileEntryName();
            yield return GetGenFileEntryName();
            yield return GetRvcFileEntryName();
            yield return GetAlarmsFileEntryName();
            yield return GetEventsFileEntryName();
            yield return GetSignallingEventsEntryName();
            yield return GetParFileEntryName();
            yield return GetInrushFileEntryName();
            yield return GetSelFileEntryName();
            yield return GetInterharmonicsFileEntryName();
            yield return GetHarmonicsFileEntryName();
            yield return GetAvgFileEntryName();
            yield return GetTrlFileEntryName();
            yield return GetIncFileEntryName();
            yield return GetInlFileEntryName();
            yield return GetEmeFileEntryName();
            yield return GetGenLimFileEntryName();
            yield return GetBmpFileEntryName();
        }

        public string GetBmpFileEntryName()
        {
            return BuildFileEntryNameFrom(new SnapshotBmpRecordFileNameSpecification());
        }

        public string GetEmeFileEntryName()
        {
            return BuildFileEntryNameFrom(new EmeterFileNameSpecification());
        }

        public string GetWaveformFileEntryName()
        {
            return BuildFileEntryNameFrom(new WaveFormRecordFileNameSpecification());
        }

        public string GetSnapshotFileEntryName()
        {
            return BuildFileEntryNameFrom(new SnapshotRecordFileNameSpecification());
        }

        public string GetTransientFileEntryName()
        {
            return BuildFileEntryNameFrom(new TransientRecordFileNameSpecification());
        }

        public string GetGenLimFileEntryName()
        {
            return BuildFileEntryNameFrom(new ExtractedGeneralRecordFileNameSpecification());
        }

        public string GetGenFileEntryName()
        {
            return BuildFileEntryNameFrom(new GeneralRecordFileNameSpecification());
        }

        public string GetAvgFileEntryName()
        {
            return BuildFileEntryNameFrom(new AvgFileNameSpecification());
        }

        public string GetRvcFileEntryName()
        {
            return BuildFileEntryNameFrom(new RvcRecordFileNameSpecification());
        }

        public string GetAlarmsFileEntryName()
        {
            return BuildFileEntryNameFrom(new AlarmsFileNameSpecification());
        }

        public string GetEventsFileEntryName()
        {
            return BuildFileEntryNameFrom(new EventsFileNameSpecification());
        }

        public string GetSignallingEventsEntryName()
        {
            return BuildFileEntryNameFrom(new SignallingEventFileNameSpecification());
        }

        public string GetParFileEntryName()
        {
            return BuildFileEntryNameFrom(new ParFileNameSpecification());
        }

        public string GetTrlFileEntryName()
        {
            return BuildFileEntryNameFrom(new TrlFileNameSpecification());
        }

        public string GetIncFileEntryName()
        {
            return BuildFileEntryNameFrom(new InrushGeneralFileNameSpecification());
        }

        public string GetInlFileEntryName()
        {
            return BuildFileEntryNameFrom(new InrushGeneralListFileNameSpecification());
        }

        public string GetInrushFileEntryName()
        {
            return BuildFileEntryNameFrom(new InrushFileNameSpecification());
        }

        public string GetSelFileEntryName()
        {
            return BuildFileEntryNameFrom(new SelRecordFileNameSpecification());
        }

        public string GetInterharmonicsFileEntryName()
        {
            return BuildFileEntryNameFrom(new InterharmonicsFileNameSpecification());
        }

        public string GetHarmonicsFileEntryName()
        {
            return BuildFileEntryNameFrom(new HarmonicsFileNameSpecification());
        }

        /// <summary>
        /// Returns the 4-digit record number (i.e. "0001") based on the full file name.
        /// Certain types of record names will result with already extracted formats, where the true
        /// number will be located separately.
        /// Ex. CTRL_TRL_0001 -> "TRL_" (wrong)
        /// Ex. AVG_0001 -> "VG_0" (wrong)
        /// </summary>
        private static String GetEntryNumberStringFromFileName(String path)
        {
            // Only the file-name part is used, so folder names in the path do not affect the
            // result.
            var fileName = System.IO.Path.GetFileName(path);

            if (!string.IsNullOrEmpty(fileName))
            {
                // Skips the first character and takes the next four, so "R0012.GEN" gives "0012".
                // A file name shorter than five characters makes Substring throw.
                return fileName.Substring(1, 4);
            }

            return "0";
        }

        /// <summary>
        /// Retrieves the record number based on file name.
        /// </summary>
        public static String GetEntryNumberFromFileName(String fileName)
        {
            var number = GetEntryNumberStringFromFileName(fileName);

            // The text goes through an int, so leading zeros drop: "0012" yields "12" when the
            // parse succeeds.
            number.TryParseInt(out int result);

            return result.ToString();
        }
    }
}
