using System;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.PQ
{
    public class PQDataFileTests : IDisposable
    {
        private readonly string _file = Path.GetTempFileName();

        public void Dispose() => File.Delete(_file);

        private static PQData CreateData()
        {
            var data = new PQData();
            data.PQDataProperties.Title = "Survey";
            data.PQDataProperties.Author = "Test";
            data.PQDataRecords.Add(PQTestRecords.Create(144, i => 230f + (i % 7), i => 50f + (i % 3) * 0.01f));
            return data;
        }

        /// <summary>
        /// The schema PQSerializer looks for where the program's setup puts it.
        /// </summary>
        private static void InstallSchema()
        {
            var folder = (UserFolders.GetCommonAppDataPath() + @"XmlSchema\v1.0").Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlSchema", "v1.0", "PQdata.xsd"), Path.Combine(folder, "PQdata.xsd"), true);
        }

        [Fact]
        public void SavedFileLoadsBackWhole()
        {
            var data = CreateData();

            new PQDataFileSerializer().XmlSerialize(_file, new PQDataFile(data));
            var loaded = new PQDataFileSerializer().XmlDeserialize(_file).PQData;

            // The file holds no PQData ID, so the loaded data is compared as a copy; its parts keep theirs.
            Assert.True(loaded.IsDeepCopyOf(data));
            var rec = loaded.PQDataRecords.Single();
            Assert.Equal(data.PQDataRecords[0], rec);
            Assert.Equal(data.PQSites[0], loaded.PQSites[0]);
            Assert.Equal(data.PQInstruments[0], loaded.PQInstruments[0]);
            Assert.Equal(data.PQRecordSettings[0], loaded.PQRecordSettings[0]);
            Assert.Equal(data.PQDataRecords[0].PQRecord.PQChannels[0].PQMeasurements[0].AsArray, rec.PQRecord.PQChannels[0].PQMeasurements[0].AsArray);
            Assert.Equal(data.PQDataRecords[0].PQTimeAxis.ActualDateTime, rec.PQTimeAxis.ActualDateTime);
            Assert.Equal("Feeder 2", loaded.PQSites.Single().PQSubSites.Single().Name);
            Assert.Equal(Family.PowerQ, rec.PQRecordProperties.ActualInstrumentUsed.Family);
            Assert.Contains("Compression=\"GZip\"", File.ReadAllText(_file));
        }

        [Fact]
        public void CopiedRecordWithAViewSnapshotIsADeepCopy()
        {
            var rec = PQTestRecords.Create(3, i => 230f, i => 50f);
            rec.ViewSnaphots.Add(new ViewSnapshot("Dips", rec) { Views = { new ViewInfo { Name = "Chart" } } });

            Assert.True(rec.GetUniqueDeepCopy().IsDeepCopyOf(rec));
        }

        [Fact]
        public void SchemaAcceptsSavedFileAndRejectsBrokenOne()
        {
            InstallSchema();
            new PQDataFileSerializer().XmlSerialize(_file, new PQDataFile(CreateData()));
            Assert.True(new PQDataFileSerializer().XmlValidated(_file, typeof(PQDataFile)));

            File.WriteAllText(_file, File.ReadAllText(_file).Replace("<NominalVoltage>230</NominalVoltage>", "<NominalVoltage>high</NominalVoltage>"));
            Assert.False(new PQDataFileSerializer().XmlValidated(_file, typeof(PQDataFile)));
        }
    }
}
