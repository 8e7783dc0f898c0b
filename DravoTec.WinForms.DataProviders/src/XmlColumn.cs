namespace DravoTec.WinForms.DataProviders
{
    using System;
    using System.Collections;

    using DravoTec.WinForms;
    using DravoTec.WinForms.Internal;

    /// <summary>
	/// Represents a column in the XML element describing one .
	/// </summary>
	public class XmlColumn
	{
        string _n;
        string _description;
        Type _type;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
		public string Name
		{
            get { return _n; }
            set { _n = value; }
        }

        /// <summary>
        /// Gets or sets the data description.
        /// </summary>
        /// <value>The data description.</value>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets the column type.
        /// </summary>
        /// <value>The column type.</value>
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlColumn"/> class.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <param name="type">The column type.</param>
		public XmlColumn(string name, Type type)
		{
			// Description stays null with this overload, so a display name built from this column
			// falls back to the name.
			_n = name;
			_type = type;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlColumn"/> class.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <param name="type">The column type.</param>
        /// <param name="description">The column description.</param>
        public XmlColumn(string name, Type type, string description)
        {
            _n = name;
            _type = type;
            _description = description;
        }
    } // class XmlColumn

    /// <summary>
    /// Represents a collection of columns in the XML element describing one .
    /// </summary>
    public sealed class XmlColumnCollection : ICollection
    {
        /// <summary>
        /// Columns are kept in the order they were added or inserted, and that order is the one the
        /// indexer and enumerator return. Nothing checks for duplicate names or null entries.
        /// </summary>
        ArrayList list;

        /// <summary>
        /// Only code inside the assembly can create the collection; other callers reach it through
        /// whatever exposes an instance.
        /// </summary>
        internal XmlColumnCollection()
        {
            list = new ArrayList();
        }

        /// <summary>
        /// Gets the <see cref="XmlColumn"/> at the specified index.
        /// </summary>
        public XmlColumn this[int n]
        {
            // The cast means every entry must be an XmlColumn; Add and Insert only accept that
            // type, so the cast cannot fail on entries added through them.
            get { return (XmlColumn)list[n]; }
        }

        /// <summary>
        /// Inserts the specified column at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="xmlColumn">The column.</param>
        public void Insert(int index, XmlColumn xmlColumn)
        {
            // An index below zero or above Count makes the underlying list throw
            // ArgumentOutOfRangeException; an index equal to Count appends.
            list.Insert(index, xmlColumn);
        }

        /// <summary>
        /// Adds a column to the collection.
        /// </summary>
        /// <param name="xmlColumn">The column.</param>
        public void Add(XmlColumn xmlColumn)
        {
            list.Add(xmlColumn);
        }

        #region ICollection Members

        public bool IsSynchronized
        {
            get { return list.IsSynchronized; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// Copying into an array whose element type cannot hold XmlColumn references makes the
        /// underlying list throw.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            list.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return list.SyncRoot; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion

    } // XmlColumnCollection

} // DravoTec.WinForms.DataProviders
