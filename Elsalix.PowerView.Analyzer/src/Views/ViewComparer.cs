using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Orders views as their tabs appear: by SortOrder, ascending.
    /// </summary>
    public class ViewComparer : IComparer<View>
    {
        public int Compare(View x, View y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            return x.SortOrder.CompareTo(y.SortOrder);
        }
    }
}
