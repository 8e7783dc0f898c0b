/*
 * Saves and loads a CustomCriteriaList as XML in one fixed file inside the user's report-criteria
 * folder, using a cached XmlSerializer. On save the folder is created if missing; a serialization
 * failure is logged and the method returns without opening the file. On load, any failure,
 * including a missing or malformed file, is logged and an empty list is returned instead.
 */
using Elsalix.PowerView.Common;
using System.IO;
using System;

namespace Elsalix.PowerView.Analyzer
{
    public class SerializedCriteriaRepository
    {
        /// <summary>
        /// Computed once when the type is initialised, so the folder path is fixed for the life of
        /// the process.
        /// </summary>
        private static readonly string DefaultPath = $"{UserFolders.GetReportCriteriaFolder()}\\ReportCriteria.xml";

        public void SaveCriteria(CustomCriteriaList criteriaList)
        {
            if (!Directory.Exists(UserFolders.GetReportCriteriaFolder()))
            {
                Directory.CreateDirectory(UserFolders.GetReportCriteriaFolder());
            }
            // FileMode.Create truncates the existing file before writing, so the list is
            // serialized in memory first and a failed serialization leaves the file untouched.
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    XmlSerializerCache<CustomCriteriaList>.GetInstance().Serialize(ms, criteriaList);
                }
                catch (Exception e)
                {
                    Log.WriteLine($"Error saving tariff file {e}");
                    return;
                }
                // Errors while opening or writing the file are not caught here and reach the
                // caller.
                using (FileStream fs = new FileStream(DefaultPath, FileMode.Create))
                {
                    ms.WriteTo(fs);
                }
            }
        }

        public CustomCriteriaList LoadCriteria()
        {
            CustomCriteriaList LimitedCriteriaList = null;
            try
            {
                // Use a FileStream object to open a report criteria file.
                using (FileStream fs = new FileStream(DefaultPath, FileMode.Open))
                {
                    LimitedCriteriaList = (CustomCriteriaList)XmlSerializerCache<CustomCriteriaList>.GetInstance().Deserialize(fs);
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                Log.WriteLine($"Error opening file {DefaultPath} - {e}");
                // Callers get an empty list on error as well as on an empty file, so the log is
                // the only trace of a failure.
                LimitedCriteriaList = new CustomCriteriaList();
            }
            return LimitedCriteriaList;
        }
    }
}
