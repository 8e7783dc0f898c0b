/*
 * Read-only list of grid column descriptions that works out at construction, from each column's
 * option flags, whether sorting is on and which column sorts by default. WithoutColumns builds a
 * filtered copy that works these out again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class DataGridInfo : ReadOnlyCollection<IDataColumnInfo>
    {
        private readonly IDataColumnInfo _defaultColumnForSorting;
        public IDataColumnInfo DefaultColumnForSorting
        {
            get
            {
                return _defaultColumnForSorting;
            }
        }

        private readonly bool _enableSorting;
        public bool EnableSorting
        {
            get
            {
                return _enableSorting;
            }
        }

        public DataGridInfo(params IDataColumnInfo[] list)
            : this( (IList<IDataColumnInfo>)list )
        {}


        /// <summary>
        /// Any scanned column with Sort turns sorting on, and from then on the first column becomes
        /// the default. A DefaultForSorting column replaces that default and ends the scan, so
        /// flags on later columns are never read. Example: A (none), B (Sort), C
        /// (DefaultForSorting) gives default C. An empty list leaves both values unset.
        /// </summary>
        public DataGridInfo(IList<IDataColumnInfo> list) : base(list)
        {
            foreach( IDataColumnInfo columnInfo in list )
            {
                if( (columnInfo.Options & ColumnInfoOptions.Sort) > 0 )
                {
                    _enableSorting = true;
                }
                if( (columnInfo.Options & ColumnInfoOptions.DefaultForSorting) > 0 )
                {
                    _defaultColumnForSorting = columnInfo;
                    break;
                }
                else if( _defaultColumnForSorting == null )
                {
                    if( _enableSorting )
                    {
                        _defaultColumnForSorting = list[0];
                    }
                }
            }
        }

        /// <summary>
        /// Removes every column whose PropertyName matches any given name; names that match nothing
        /// are ignored.
        /// </summary>
        public DataGridInfo WithoutColumns(params string[] columnNames)
        {
            List<IDataColumnInfo> list = new List<IDataColumnInfo>(this);
            foreach( string columnName in columnNames )
            {
                list.RemoveAll(item => item.PropertyName == columnName);
            }
            return new DataGridInfo(list);
        }

    }
}
