/*
 * Container for the contact list and the Ids of the last chosen company and client contacts;
 * ContactsManager writes it to and reads it from XML. The list object is created once and only
 * filled, never replaced, and the second constructor adds the given contacts to it.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting
{
    public class ContactSettings
    {
        public List<Contact> Contacts
        {
            get { return _contacts; }
        }

        public string LastCompanyContactId { get; set; }
        public string LastClientContactId { get; set; }

        private readonly List<Contact> _contacts = new List<Contact>();

        public ContactSettings()
        {
        }

        public ContactSettings(IEnumerable<Contact> contacts)
        {
            _contacts.AddRange(contacts);
        }
    }
}
