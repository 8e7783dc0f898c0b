using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public static class GroupByCriteria<T>
    {
        /// <summary>
        /// Puts each item into the first group whose first item matches it by the criteria, or
        /// into a new group; groups and items keep their order.
        /// </summary>
        public static List<List<T>> GroupItemsIntoLists(IEnumerable<T> items, Func<T, T, bool> belongTogether)
        {
            var groups = new List<List<T>>();
            foreach (var item in items)
            {
                var group = groups.Find(g => belongTogether(g[0], item));
                if (group == null)
                    groups.Add(new List<T> { item });
                else
                    group.Add(item);
            }
            return groups;
        }
    }
}
