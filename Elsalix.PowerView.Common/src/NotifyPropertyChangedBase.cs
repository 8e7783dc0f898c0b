using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Base for data objects that tell bindings about changed properties.
    /// </summary>
    [Serializable]
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Without an argument the calling property's name is used.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and tells of the change when it differs from the field; true when it changed.
        /// </summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Passes on a change inside a member object as "member.property".
        /// </summary>
        protected void OnPropertyChanged(string memberName, string innerPropertyName)
        {
            OnPropertyChanged(memberName + "." + innerPropertyName);
        }
    }
}
