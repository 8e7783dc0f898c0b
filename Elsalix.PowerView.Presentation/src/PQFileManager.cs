/*
 * Wraps PQData in a PQDataFile once, at construction, and writes it as XML with
 * PQDataFileSerializer. Every temp and zip method goes through SaveToFile with
 * updatePqDataFileName set to false, so only a direct save records the path in PQData.FileName.
 * The zip methods compress into the same path plus ".zip", and delete the unzipped file only after
 * the zip is found on disk.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public class PQFileManager
    {
        private readonly IPQSerializer<PQDataFile> _serializer;
        private readonly PQDataFile _pqDataFile;

        public PQFileManager(PQData pqData)
        {
            _pqDataFile = new PQDataFile(pqData);
            _serializer = new PQDataFileSerializer();
        }

        public void SaveToFile(string fileName, bool updatePqDataFileName = true)
        {
            _serializer.XmlSerialize(fileName, _pqDataFile);
            // The file name is updated after serialization, so if XmlSerialize throws, FileName
            // keeps its previous value.
            if (updatePqDataFileName)
            {
                _pqDataFile.PQData.FileName = fileName;
            }
        }

        public string SaveToTempFile()
        {
            //generate temporary file path
            string tempFilePath = UserFolders.GetTemporaryPQDataFilePath("PQData",
                Localization.ApplicationFileTypeExtension);
            SaveToFile(tempFilePath, false);
            return tempFilePath;
        }

        public string SaveToTempFile(string tempFilePath)
        {
            SaveToFile(tempFilePath, false);
            return tempFilePath;
        }

        public string SaveToTempZipFile(string tempFilePath)
        {
            SaveToTempFile(tempFilePath);
            return CreateZipFileAndDeleteOriginal(tempFilePath);
        }

        public string SaveToTempZipFile()
        {
            string tempFilePath = SaveToTempFile();
            return CreateZipFileAndDeleteOriginal(tempFilePath);
        }

        public string CreateZipFile(string tempFilePath)
        {
            // For example, "data.pqd" is compressed to "data.pqd.zip". The returned path is the
            // one CompressSingleFile reports.
            String zippedFile = SimpleZip.CompressSingleFile(tempFilePath, tempFilePath + ".zip");
            return zippedFile;
        }

        public string CreateZipFileAndDeleteOriginal(string tempFilePath)
        {
            String zippedFile = CreateZipFile(tempFilePath);
            // If the zip is not found, the original file is kept, but the zip path is still
            // returned.
            if (File.Exists(zippedFile))
            {
                File.Delete(tempFilePath);
            }
            return zippedFile;
        }

    }
}
