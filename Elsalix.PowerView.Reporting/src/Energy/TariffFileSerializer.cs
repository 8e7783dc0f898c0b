/*
 * Saves a TariffCollection as XML, by default to Tariff.trf in the user's tariff folder, and reads
 * it back. Saving writes a .tmp file beside the target and swaps it in only after serialization
 * succeeds. Errors are logged rather than thrown.
 */
using System;
using System.IO;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class TariffFileSerializer
    {
        private static readonly string DefaultPath = UserFolders.GetTariffFolder() + '\\' + "Tariff.trf";

        public void SaveTariffs(TariffCollection tariffs)
        {
            SaveTariffs(tariffs, DefaultPath);
        }

        public TariffCollection LoadTariffs()
        {
            return LoadTariffs(DefaultPath);
        }

        public void SaveTariffs(TariffCollection tariffs, string path)
        {

            // The default tariff folder is created whatever path is passed in.
            if (!Directory.Exists(UserFolders.GetTariffFolder()))
            {
                Directory.CreateDirectory(UserFolders.GetTariffFolder());
            }

            using (var file = new FileStream(path + ".tmp", FileMode.Create))
            {
                try
                {
                    XmlSerializerCache<TariffCollection>.GetInstance().Serialize(file, tariffs);
                }
                catch (Exception ex)
                {
                    Log.WriteLine("Error saving tariff file " + ex);
                    // Returning here skips the swap below, so a failed serialization leaves the
                    // existing file at path unchanged.
                    return;
                }
            }

            try
            {
                // The target is deleted first because File.Move throws when the destination
                // exists, while deleting a missing file does not. For example, Tariff.trf.tmp
                // replaces Tariff.trf.
                File.Delete(path);
                File.Move(path + ".tmp", path);
                File.Delete(path + ".tmp");
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error saving tariff file " + ex);
            }
        }

        public TariffCollection LoadTariffs(string path)
        {
            TariffCollection tariffs = null;

            try
            {
                using (var file = new FileStream(path, FileMode.Open))
                {
                    tariffs = (TariffCollection)XmlSerializerCache<TariffCollection>.GetInstance().Deserialize(file);
                    file.Close();
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is replaced on disk by an empty collection, which is then read
                // back.
                SaveTariffs(new TariffCollection(), path);
                return LoadTariffs(path);
            }
            catch (DirectoryNotFoundException)
            {
                // A missing folder gives an empty collection without touching the disk.
                Log.WriteLine("Creating Tariff direcotry and file");
                return new TariffCollection();
            }
            catch (Exception ex)
            {
                // Any other failure, such as malformed XML, is logged and null is returned.
                Log.WriteLine(string.Format("Error opening file {0} - {1}", path, ex));
            }

            return tariffs;
        }
    }
}
