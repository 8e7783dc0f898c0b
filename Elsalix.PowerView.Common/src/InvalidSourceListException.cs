using System;
using System.Runtime.Serialization;

namespace Elsalix.PowerView.Common {
    /// <summary>
    /// Thrown when an invalid list is bound to a SortableBindingList
    /// </summary>
    [Serializable]
    public class InvalidSourceListException : Exception {
        public InvalidSourceListException() : base("InvalidSourceList") { }
        public InvalidSourceListException(string message) : base(message) { }
        #region Seriailzation implementation
        /// <summary>
        /// Needed so a [Serializable] exception can be rebuilt when it is deserialized.
        /// </summary>
        public InvalidSourceListException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }
        #endregion
    }
}
