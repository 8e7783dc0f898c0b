/*
 * Process-wide holder of the contact list, loaded from and saved to ContactSettings.xml in the
 * user's contacts folder. UpdateContacts takes the whole edited list. It copies newly chosen logos
 * into the logos folder under each contact's Id and deletes logo files there that no contact uses
 * any more. It then replaces the list and writes it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting
{
    public class ContactsManager
    {
        private readonly string _settingsPath;
        private readonly string _contactsLogoPath;
        private ContactSettings _settings;

        #region Singleton
        private ContactsManager()
        {
            string contactsFolder = UserFolders.ContactsFolder;
            _contactsLogoPath = UserFolders.ContactsLogosFolder;
            // Plain concatenation, so the folder value must end with a path separator; the same
            // holds for logo target paths.
            _settingsPath = contactsFolder + "ContactSettings.xml";
            // A missing file is replaced at once by an empty, saved list; an unreadable file
            // gives an empty list in memory and is left on disk.
            if (!File.Exists(_settingsPath))
            {
                _settings = new ContactSettings();
                SaveSettings();
            }
            else if (!TryOpen(_settingsPath, out _settings))
            {
                _settings = new ContactSettings();
            }
        }

        /// <summary>
        /// Created during type initialization, so the first access reads or creates the settings
        /// file.
        /// </summary>
        public static ContactsManager Instance { get; } = new ContactsManager();
        #endregion //Singleton

        public ContactSettings Settings
        {
            get { return _settings; }
        }


        public void SaveSettings()
        {
            XmlHelper<ContactSettings>.Serialize(_settings, _settingsPath);
        }

        public void UpdateContacts(IList<Contact> changedContacts)
        {
            List<string> logosToBeDeleted = new List<string>();

            foreach (Contact newContact in changedContacts)
            {
                Contact existingContact = _settings.Contacts.FirstOrDefault(c => c.Id == newContact.Id);

                if (existingContact != null
                    && Uri.IsWellFormedUriString(existingContact.LogoPath, UriKind.Absolute) 
                    && existingContact.LogoPath != newContact.LogoPath
                    && Path.GetDirectoryName(existingContact.LogoPath).ToLowerInvariant() == _contactsLogoPath.ToLowerInvariant().TrimEnd('\\'))
                {
                    logosToBeDeleted.Add(existingContact.LogoPath);
                }

                if (existingContact == null || existingContact.LogoPath != newContact.LogoPath)
                {
                    // This may rewrite newContact.LogoPath to the copied file, which the RemoveAll
                    // below compares against.
                    CopyLogoToTargetFolder(newContact);
                }
            }

            foreach (var existingContact in _settings.Contacts)
            {
                // Contains uses Contact.Equals over all properties, so a removed contact and one
                // whose fields were edited both qualify here.
                if (!changedContacts.Contains(existingContact)
                    && !existingContact.LogoPath.IsNullOrEmpty()
                    && string.Equals(Path.GetDirectoryName(existingContact.LogoPath), _contactsLogoPath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                {
                    logosToBeDeleted.Add(existingContact.LogoPath);
                }
            }

            // Files still referenced by the new list are kept, e.g. a renamed contact keeping its
            // logo was listed above but is kept here.
            logosToBeDeleted.RemoveAll(file => changedContacts.Any(c => c.LogoPath == file));

            foreach (var deleted in logosToBeDeleted)
            {
                try
                {
                    File.Delete(deleted);
                }
                catch (Exception ex)
                {
                    // A failed delete is logged and the remaining deletes still run.
                    Log.WriteException(this, ex);
                }
            }

            _settings = new ContactSettings(changedContacts);
            SaveSettings();
        }

        private void CopyLogoToTargetFolder(Contact newContact)
        {
            if (newContact.LogoPath.IsNullOrEmpty()) return;

            if (!File.Exists(newContact.LogoPath))
            {
                // A logo path that no longer exists on disk is dropped from the contact.
                newContact.LogoPath = null;
                return;
            }

            var extension = Path.GetExtension(newContact.LogoPath);
            // Example: a source ending in .png gives the contact's Id plus .png in the logos
            // folder, overwriting any earlier file; if the copy fails the source path stays on the
            // contact.
            string targetPath = _contactsLogoPath + newContact.Id + extension;
            try
            {
                File.Copy(newContact.LogoPath, targetPath, true);
                newContact.LogoPath = targetPath;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
        }

        /// <summary>
        /// The parameters shadow the fields of the same names; the constructor passes its fields,
        /// so the result lands there. Any read or parse error is logged and reported as false.
        /// </summary>
        private bool TryOpen(string _settingsPath, out ContactSettings _settings)
        {
            _settings = null;
            try
            {
                _settings = XmlHelper<ContactSettings>.Deserialize(_settingsPath);
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
            return false;
        }
    }
}
