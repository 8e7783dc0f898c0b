/*
 * Holds one contact's details as string properties. Each setter stores a new value and raises a
 * change notification named after the property, but does nothing when the value is unchanged. The
 * class also provides a field-by-field copy, equality over all seven properties, and a hash built
 * from four of them.
 */
using System;
using System.Runtime.CompilerServices;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.Contacts
{
    public class Contact : NotifyPropertyChangedBase, IEquatable<Contact>
    {
        /// <summary>
        /// Each new instance gets its own GUID text, so two freshly created contacts never compare
        /// equal even when every other property matches.
        /// </summary>
        string _id = System.Guid.NewGuid().ToString();
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Assigning an equal value returns early, so no change notification is raised for
                // a no-op assignment. String == compares content, and two nulls count as equal.
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        string _company;
        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                if (_company == value)
                    return;
                _company = value;
                OnPropertyChanged("Company");
            }
        }

        string _address;
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                if (_address == value)
                    return;
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        string _phone;
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                if (_phone == value)
                    return;
                _phone = value;
                OnPropertyChanged("Phone");
            }
        }

        string _email;
        public string EMail
        {
            get
            {
                return _email;
            }
            set
            {
                if (_email == value)
                    return;
                _email = value;
                OnPropertyChanged("EMail");
            }
        }  

        /// <summary>
        /// Unlike the other backing fields, this one starts as an empty string rather than null.
        /// </summary>
        string _logoPath = "";
        public string LogoPath
        {
            get
            {
                return _logoPath;
            }
            set
            {
                if (_logoPath == value)
                    return;
                _logoPath = value;
                OnPropertyChanged("LogoPath");
            }
        }


        public Contact Clone()
        {
            // Copies every field, including Id, so the copy equals the original until one of them
            // is edited. Strings are immutable, so sharing them between the two objects is
            // harmless.
            return (Contact)this.MemberwiseClone();
        }
        
        #region IEquatable

        /// <summary>
        /// All seven properties must match under string ==, so a null property matches only another
        /// null.
        /// </summary>
        public bool Equals(Contact other)
        {
            //Check whether the compared object is null. 
            if (Object.ReferenceEquals(other, null))
                return false;

            //Check whether the contact's properties are equal. 
            return Id == other.Id 
                && Name == other.Name 
                && Company == other.Company 
                && Phone == other.Phone 
                && Address == other.Address
                && EMail == other.EMail
                && LogoPath == other.LogoPath;
        }
        
       // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.        
        public override bool Equals(object obj)
        {
            // An argument that is not a Contact becomes null through as, and the typed overload
            // returns false for null.
            return this.Equals(obj as Contact);
        }

        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-and-add wrap around on overflow instead of
            // throwing.
            unchecked
            {
                // Only Id, Name, Company and Address feed the hash. Objects equal under Equals
                // agree on all four, so they get the same hash. With field hashes a, b, c and d,
                // the result is ((217+a)*7+b)*7+c)*7+d.
                int hash = 31 * 7;
                hash += CommonExtensions.Coalesce<string, int>(Id, n => n.GetHashCode());
                hash = hash * 7 + CommonExtensions.Coalesce<string, int>(Name, n => n.GetHashCode());
                hash = hash * 7 + CommonExtensions.Coalesce<string, int>(Company, n => n.GetHashCode());
                hash = hash * 7 + CommonExtensions.Coalesce<string, int>(Address, n => n.GetHashCode());
                return hash;
            }
        }
        #endregion
    }
}
