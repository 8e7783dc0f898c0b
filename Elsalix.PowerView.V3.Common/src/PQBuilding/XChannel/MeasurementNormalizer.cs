/*
 * Writes every measurement into a new, randomly named binary file under the given directory and
 * returns that file's path. The layout is measurement-major: each measurement owns a contiguous
 * block of one float per record, at byte offset (measurementIndex × totalRecords + recordIndex) ×
 * 4. The code first tries a memory-mapped file sized to exactly TotalMeasurements × 4 × record
 * count bytes. If creating the map or its view throws, it falls back to a random-access FileStream
 * and a BinaryWriter that seeks to the same offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class MeasurementNormalizer
    {
        private readonly IEnumerable<MeasurementInfo> _measurements;
        private readonly RecordAnalysisInfo _info;
        private string _binDir;

        public MeasurementNormalizer(IEnumerable<MeasurementInfo> measurements, RecordAnalysisInfo info, string binDir)
        {
            _measurements = measurements;
            _info = info;
            _binDir = binDir;
        }

        public string Normalize()
        {
            MemoryMappedFile mfile = null;
            MemoryMappedViewAccessor accessor = null;
            FileStream fs = null;
            BinaryWriter writer = null;
            // The record count comes from the analyzed time axis and must equal the number of
            // records that the measurements came from, or values land in the wrong block.
            var totalRecords = _info.TimeData.Count();

            // From here on, _binDir holds the output file path, which is the value Normalize
            // returns.
            _binDir = Path.Combine(_binDir, Path.GetRandomFileName());
            try
            {
                mfile = MemoryMappedFile.CreateFromFile(_binDir,
                                                         FileMode.Create,
                                                         "pqmap",
                                                         _info.TotalMeasurements * (long)sizeof(float) * totalRecords);
                accessor = mfile.CreateViewAccessor();
            }
            catch (Exception)
            {
                // Disposing the partly created map releases the file before File.Create recreates
                // it at the same path.
                mfile?.Dispose();
                fs = File.Create(_binDir, 4096, FileOptions.RandomAccess);
                writer = new BinaryWriter(fs);
            }

            if (fs != null)
            {
                foreach (var measurementInfo in _measurements)
                {
                    // Each value needs its own seek, because values arrive record by record while
                    // the layout groups them by measurement. For example, with 3 records,
                    // measurement 2 of record 1 goes to (2×3+1)×4 = 28.
                    fs.Position = (long)measurementInfo.MeasurementIndex * totalRecords * sizeof(float) + (long)measurementInfo.RecordIndex * sizeof(float);
                    writer.Write(measurementInfo.Value);
                }
                writer.Flush();
                writer.Close();
                fs.Close();
            }
            else
            {
                foreach (var measurementInfo in _measurements)
                {
                    // The same offset formula as the stream path, so both branches produce
                    // identical files.
                    accessor.Write((long)measurementInfo.MeasurementIndex * totalRecords * sizeof(float) + (long)measurementInfo.RecordIndex * sizeof(float), measurementInfo.Value);
                }
                accessor.Dispose();
                mfile.Dispose();
            }

            return _binDir;
        }
    }
}
