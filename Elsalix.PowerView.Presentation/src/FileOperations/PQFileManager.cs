/*
 * Saves the PQ data to XML files, either at a chosen path or as a zipped temporary file. The data
 * is wrapped once in the constructor and serialized on every save. A normal save records the path
 * on the data. Temporary saves skip that step, so they leave the data's recorded file name
 * unchanged. Each zip path deletes the unzipped file once the zip exists.
 */
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.FileOperations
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

            if (updatePqDataFileName)
            {
                _pqDataFile.PQData.FileName = fileName;
            }
        }

        /// <summary>
        /// The temporary path comes from the user folders helper and uses the application's file
        /// extension.
        /// </summary>
        private string SaveToTempFile()
        {
            var tempFilePath = UserFolders.GetTemporaryPQDataFilePath("PQData", Localization.ApplicationFileTypeExtension);

            SaveToFile(tempFilePath, false);

            return tempFilePath;
        }

        private string SaveToTempFile(string tempFilePath)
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
            var tempFilePath = SaveToTempFile();

            return CreateZipFileAndDeleteOriginal(tempFilePath);
        }

        private string CreateZipFile(string tempFilePath)
        {
            // The zip is requested at the temp path with ".zip" appended, so "x.ext" becomes
            // "x.ext.zip". The caller uses the name returned here.
            return SimpleZip.CompressSingleFile(tempFilePath, tempFilePath + ".zip");
        }

        private string CreateZipFileAndDeleteOriginal(string tempFilePath)
        {
            var tempZipFileName = CreateZipFile(tempFilePath);

            // The unzipped file is deleted only once the zip exists. If the zip is missing, the
            // original stays and the zip name is still returned.
            if (File.Exists(tempZipFileName))
            {
                File.Delete(tempFilePath);
            }

             return tempZipFileName;
        }
    }
}
