using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A BindingList that the settings file can hold: XmlSerializer writes and reads its items
    /// like any list, and grids bound to it see each change.
    /// </summary>
    [Serializable]
    public class SerializableBindingList<T> : BindingList<T>
    {
        public SerializableBindingList()
        {
        }

        public SerializableBindingList(IList<T> list) : base(list)
        {
        }
    }
}
