/*
 * Keeps the user's contact list in one process-wide ContactsManager, which loads ContactSettings
 * from an XML file in the contacts folder and writes it back after every change. UpdateContacts
 * takes the complete edited list, copies new or changed logos into the logos folder, deletes logo
 * files that are no longer referenced, then replaces the settings object and saves it. Settings
 * returns whichever object is current, and each update swaps in a new one, so a reference taken
 * earlier keeps showing the old list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Common;


namespace Elsalix.PowerView.Presentation.Contacts
{
    public class ContactSettings
    {
        public string LastCompanyContactId { get; set; }
        public string LastClientContactId { get; set; }

        public List<Contact> Contacts { get; } = new List<Contact>();

        public ContactSettings()
        {
            
        }

        public ContactSettings(IEnumerable<Contact> contacts)
        {
            Contacts.AddRange(contacts);
        }
    }

    public class ContactsManager
    {
        /// <summary>
        /// Created on first use of the class, which runs the private constructor and so reads or
        /// creates the settings file at that moment.
        /// </summary>
        public static ContactsManager Instance { get; } = new ContactsManager();

        private readonly string _settingsPath;
        private readonly string _contactsLogoPath;

        private ContactSettings _settings;

        public ContactSettings Settings => _settings;

        /// <summary>
        /// A missing settings file is replaced by empty settings, which are written to disk at
        /// once; an unreadable one gives empty settings and is left on disk.
        /// </summary>
        private ContactsManager()
        {
            //Check if the settings file exists in the Contacts folder
            //If the file is not found, make a new one
            var settingsFolder = UserFolders.ContactsFolder;
            _contactsLogoPath = UserFolders.ContactsLogosFolder;
            // Folder paths are joined by plain concatenation, here and in CopyLogoToTargetFolder,
            // so they are expected to end with a directory separator.
            _settingsPath = settingsFolder + "ContactSettings.xml";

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

        public void SaveSettings()
        {
            XmlHelper<ContactSettings>.Serialize(_settings, _settingsPath);
        }

        /// <summary>
        /// changedContacts is the full new list, not a delta: any stored contact missing from it
        /// counts as removed. Copying runs before the obsolete list is filtered, so RemoveAll
        /// compares against the updated paths. For example, contact 7 has logos\7.png and picks
        /// C:\pics\a.png; the copy overwrites logos\7.png, the old path is queued, and RemoveAll
        /// drops it again because the new LogoPath is equal to it.
        /// </summary>
        public void UpdateContacts(IList<Contact> changedContacts)
        {
            var obsoleteFiles = new List<string>();
            foreach (var newContact in changedContacts)
            {
                var oldContact = _settings.Contacts.FirstOrDefault(c => c.Id == newContact.Id);
                // Queues the old logo only if it changed and sits directly in the logos folder,
                // compared case-insensitively with the folder's trailing backslash removed.
                if (oldContact != null && Uri.IsWellFormedUriString(oldContact.LogoPath, UriKind.Absolute) && oldContact.LogoPath != newContact.LogoPath && Path.GetDirectoryName(oldContact.LogoPath).ToLowerInvariant() == _contactsLogoPath.ToLowerInvariant().TrimEnd('\\'))
                {
                    obsoleteFiles.Add(oldContact.LogoPath);
                }
                if (oldContact == null || oldContact.LogoPath != newContact.LogoPath)
                {
                    CopyLogoToTargetFolder(newContact);
                }
            }

            foreach (var oldContact in _settings.Contacts)
            {
                // Contains relies on Contact equality; a contact left out of the list has its logo
                // queued for deletion when it lies directly in the logos folder.
                if (!changedContacts.Contains(oldContact) && !oldContact.LogoPath.IsNullOrEmpty() && string.Equals(Path.GetDirectoryName(oldContact.LogoPath), _contactsLogoPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    obsoleteFiles.Add(oldContact.LogoPath);
                }
            }

            obsoleteFiles.RemoveAll(file => changedContacts.Any(c => c.LogoPath == file));

            foreach (var file in obsoleteFiles)
            {
                try
                {
                    // A failed delete is logged and skipped; the other files are still tried and
                    // the settings are still saved.
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    Log.WriteException(this, e);
                }
            }

            // Only the contact list is carried over, so LastCompanyContactId and
            // LastClientContactId start unset on the new object.
            _settings = new ContactSettings(changedContacts);
            SaveSettings();
        }

        /// <summary>
        /// Rewrites newContact.LogoPath in place: null if the source file does not exist, otherwise
        /// the path of the copy. The copy is named from the Id plus the source extension and
        /// overwrites any existing file; if copying throws, the error is logged and the original
        /// path is kept.
        /// </summary>
        private void CopyLogoToTargetFolder(Contact newContact)
        {
            if (!newContact.LogoPath.IsNullOrEmpty())
            {
                if (!File.Exists(newContact.LogoPath))
                {
                    newContact.LogoPath = null;
                    return;
                }

                var ext = Path.GetExtension(newContact.LogoPath);
                var savedFile = _contactsLogoPath + newContact.Id + ext;

                try
                {
                    File.Copy(newContact.LogoPath, savedFile, true);
                    newContact.LogoPath = savedFile;
                }
                catch (Exception e)
                {
                    Log.WriteException(this, e);
                }
            }
        }

        /// <summary>
        /// Returns false with a null out value when deserialization throws; the parameter shadows
        /// the field, and the constructor passes that field in.
        /// </summary>
        private bool TryOpen(string settingsPath, out ContactSettings _settings)
        {
            _settings = null;
            try
            {
                _settings = XmlHelper<ContactSettings>.Deserialize(settingsPath);
                return true;
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
            }
            return false;
        }
    }
}
