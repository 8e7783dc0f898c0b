using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A BindingList that settings files can hold: XmlSerializer writes its items and fills it
    /// back through Add.
    /// </summary>
    [Serializable]
    public class SerializableBindingList<T> : BindingList<T>
    {
        public SerializableBindingList()
        {
        }

        public SerializableBindingList(IList<T> items) : base(new List<T>(items))
        {
        }
    }
}
