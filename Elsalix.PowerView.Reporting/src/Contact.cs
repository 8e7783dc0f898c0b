/*
 * Address-book entry whose string properties raise PropertyChanged only when a setter receives a
 * different value. Each new instance gets a fresh GUID string as Id. Two contacts are equal only
 * when all seven properties match, so a shared Id alone does not make them equal. Clone returns a
 * memberwise copy.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting
{
    public class Contact : INotifyPropertyChanged, IEquatable<Contact>
    {
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id == value)
                    return;

                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Every constructed contact starts with a distinct Id until the setter replaces it.
        /// </summary>
        string _id = Guid.NewGuid().ToString();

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
        string _name;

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
        string _company;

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
        string _address;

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
        string _phone;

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
        string _email;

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
        string _logoPath;

        public Contact Clone()
        {
            // MemberwiseClone also copies the PropertyChanged backing field, so handlers
            // subscribed to the original at that moment are raised by the clone's setters too.
            return (Contact) MemberwiseClone();
        }

        #region INotifyPropertyChanged

        [Description("Raised when PropertyChanged.")]
        public event PropertyChangedEventHandler PropertyChanged;

        [DebuggerStepThrough]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler that unsubscribes on another thread
            // between the check and the call cannot cause a null invocation.
            var onPc = PropertyChanged;
            if (onPc != null)
                onPc(this, new PropertyChangedEventArgs(propertyName));
        }

        [DebuggerStepThrough]
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var onPc = PropertyChanged;
            if (onPc != null)
                onPc(this, e);
        }

        #endregion //INotifyPropertyChanged

        #region IEquatable

        public bool Equals(Contact other)
        {
            // Contact does not overload ==, so this is a reference check against null.
            if (other == null)
                return false;

            // Ordinal string equality across all seven properties; contacts with equal Ids but
            // different names are not equal.
            return Id == other.Id &&
                   Name == other.Name &&
                   Company == other.Company &&
                   Phone == other.Phone &&
                   Address == other.Address &&
                   EMail == other.EMail &&
                   LogoPath == other.LogoPath;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Contact);
        }

        public override int GetHashCode()
        {
            // Only Id, Name, Company and Address feed the hash; since Equals demands those be
            // equal too, equal contacts always hash alike. Each step multiplies the running value
            // by 7 and adds the next field's hash.
            return (((31 * 7 + Id.Coalesce(n => n.GetHashCode())) * 7 +
                      Name.Coalesce(n => n.GetHashCode())) * 7 +
                      Company.Coalesce(n => n.GetHashCode())) * 7 +
                      Address.Coalesce(n => n.GetHashCode());
        }

        #endregion //IEquatable
    }
}
