/*
 * Sequence and list extensions: min and max search by comparer or projection, grouping of adjacent
 * items, index searches, byte prefix and suffix checks, and sorted insertion. The projection
 * overloads build a comparer through ExtendedComparer or ProjectionComparer and hand it to the
 * comparer overloads, which do the scanning. Several of these read the source more than once, so
 * it must yield the same items each time it is enumerated.
 */
using Elsalix.PowerView.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView
{

    public static class EnumerableHelper
    {
        /// <summary>
        /// Lazy iterator that yields the item again on each enumeration.
        /// </summary>
        public static IEnumerable<T> FromSingleItem<T>(T item)
        {
            yield return item;
        }

        public static IEnumerable<T> Empty<T>()
        {
            yield break;
        }

        public static void ForEach<T>(this IEnumerable<T> @this, Action<T> action)
        {
            foreach (T item in @this)
            {
                action(item);
            }
        }

        public static IEnumerable<T> From<T>(IEnumerable<T> items)
        {
            return items;
        }

        public static IEnumerable<T> From<T>(params T[] items)
        {
            return items;
        }

        /// <summary>
        /// Any stops at the first item, so a long sequence is not read through.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> @this)
        {
            return !@this.Any( );
        }

        public static string[] ToStringArray<T>(this IEnumerable<T> @this, Func<T, string> projection)
        {
            return @this.Select(projection).ToArray( );
        }

        /// <summary>
        /// The first enumerator only reads the first item as a seed. The foreach then enumerates
        /// the source again from the start, seed included. Only a strictly greater item replaces
        /// best, so ties keep the earlier one, and an empty source gives default(T).
        /// </summary>
        public static T MaxBy<T>(this IEnumerable<T> list, IComparer<T> comparer)
        {
            T best = default(T);
            using (var items = list.GetEnumerator( ))
            {
                if (!items.MoveNext( ))
                    return best;
                best = items.Current;
            }

            foreach (T item in list)
            {
                if (comparer.Compare(best, item) < 0)
                    best = item;
            }

            return best;
        }

        public static T MaxBy<T, Ttarget>(this IEnumerable<T> values, Func<T, Ttarget> projection)
        {
            return MaxBy(values, ExtendedComparer<T>.CompareBy(projection));
        }

        /// <summary>
        /// Same two-pass scheme as MaxBy. An item replaces the result only when strictly smaller,
        /// so the first of equal minima wins.
        /// </summary>
        public static T MinBy<T>(this IEnumerable<T> list, IComparer<T> comparer)
        {
            T result = default(T);
            using (IEnumerator<T> enumerator = list.GetEnumerator( ))
            {
                if (!enumerator.MoveNext( ))
                    return result;
                result = enumerator.Current;
            }

            foreach (T item in list)
            {
                if (comparer.Compare(result, item) > 0)
                    result = item;
            }

            return result;
        }

        /// <summary>
        /// Returns values that are distinct by the key extracted by [projection]
        /// </summary>
        public static IEnumerable<TSource> Distinct<TSource, Tcomparable>(this IEnumerable<TSource> source, Func<TSource, Tcomparable> projection)
        {
            return source.Distinct(new ProjectionEqualityComparer<TSource, Tcomparable>(projection));
        }

        public static T MinBy<T, Ttarget>(this IEnumerable<T> values, Func<T, Ttarget> projection)
        {
            return MinBy(values, ExtendedComparer<T>.CompareBy(projection));
        }

        public static Range<T> FindMinMax<T>(this IEnumerable<T> list)
        {
            return FindMinMax(list, Comparer<T>.Default);
        }

        /// <summary>
        /// Find min and max values accoording to property extracted by [projection]
        /// </summary>
        public static Range<Ttarget> FindMinMax<T, Ttarget>(this IEnumerable<T> list, Func<T, Ttarget> projection)
        {
            // The comparer scan returns the elements holding the extremes, which are then
            // projected; on an empty source the projection is called on default(T).
            var range = FindMinMax(list, ExtendedComparer<T>.CompareBy(projection));
            return new Range<Ttarget>(projection(range.From), projection(range.To));
        }

        /// <summary>
        /// Find min and max valued, using separate projections
        /// </summary>
        public static Range<Ttarget> FindMinMax<T, Ttarget>(this IEnumerable<T> list, Func<T, Ttarget> minProjection, Func<T, Ttarget> maxProjection)
        {
            // MaxBy and MinBy each read the list twice, so the source is enumerated four times,
            // and the min and max may come from different elements.
            T max = list.MaxBy(maxProjection);
            T min = list.MinBy(minProjection);
            return new Range<Ttarget>(minProjection(min), maxProjection(max));
        }

        public static Range<T> FindMinMax<T>(this IEnumerable<T> list, IComparer<T> comparer)
        {
            T min = default(T);
            T max = default(T);

            using (IEnumerator<T> enumerator = list.GetEnumerator( ))
            {
                if (!enumerator.MoveNext( ))
                    return new Range<T>(min, max);
                min = enumerator.Current;
                max = min;
            }

            foreach (T item in list)
            {
                // An item smaller than min cannot also be larger than max, so skipping the max
                // check in that case loses nothing. Example {3,1,5}: seed 3..3, then 1 lowers min
                // and 5 raises max, giving 1..5.
                if (comparer.Compare(min, item) > 0)
                    min = item;
                else if (comparer.Compare(max, item) < 0)
                    max = item;
            }
            return new Range<T>(min, max);
        }

        /// <summary>
        /// Groups adjacent values according to given criteria.
        /// </summary>
        public static List<AdjacentGroup<T>> GroupAdjacentValues<T>(this IEnumerable<T> items, Func<T, T, bool> groupCriteria)
        {
            List<AdjacentGroup<T>> groups = new List<AdjacentGroup<T>>( );
            List<T> list = new List<T>(items);
            if (list.Count == 0)
                return new List<AdjacentGroup<T>>( );

            T fromItem = list[0];
            T toItem = list[0];
            int fromItemIndex = 0;
            List<T> itemsPerGroup = new List<T>( ) { list[0] };
            for (int i = 1; i < list.Count; i++)
            {
                // The criterion compares the last item of the open group with the next one, not
                // the group's first item. Example with (a,b) => b - a == 1 on {1,2,3,5,6}: the
                // step from 3 to 5 fails, giving the groups 1..3 and 5..6.
                if (!groupCriteria(toItem, list[i]))
                {
                    groups.Add(new AdjacentGroup<T>(fromItem, toItem, itemsPerGroup));
                    fromItem = list[i];
                    fromItemIndex = i;
                    itemsPerGroup = new List<T>( );
                }

                itemsPerGroup.Add(list[i]);
                toItem = list[i];
            }
            // Adds the group still open after the loop; the list holds at least one item here.
            if (fromItemIndex < list.Count)
            {
                groups.Add(new AdjacentGroup<T>(fromItem, toItem, itemsPerGroup));
            }
            return groups;
        }

        /// <summary>
        /// Returns min value in the series.
        /// If the series is empty, 0 is returned.
        /// </summary>
        public static float Min(this float[] values)
        {
            // A NaN is never less than min, so NaN values are skipped unless values[0] is NaN, in
            // which case NaN is returned.
            if (values.Length == 0)
                return 0;

            var min = values[0];
            for (int i = 1; i < values.Length; i++)
                if (values[i] < min)
                    min = values[i];
            return min;
        }

        /// <summary>
        /// Returns max value in the series.
        /// If the series is empty, 0 is returned.
        /// </summary>
        public static float Max(this float[] values)
        {
            // Mirrors Min: NaN is skipped unless it is the first value.
            if (values.Length == 0)
                return 0;

            var max = values[0];
            for (int i = 1; i < values.Length; i++)
                if (values[i] > max)
                    max = values[i];
            return max;
        }

        /// <summary>
        /// Returns index of the max element.
        /// First max element is used if elements are multiple
        /// </summary>
        public static int IndexOfMax<T>(this IEnumerable<T> dt)
        {
            int index = 0;
            int maxIndex = 0;
            IComparer<T> comparer = Comparer<T>.Default;
            using (var enumerator = dt.GetEnumerator( ))
            {
                // An empty sequence gives -1, and maxIndex stays 0 when the first item is largest.
                // Example {2,7,7}: index 1 wins, because index 2 only ties.
                if (!enumerator.MoveNext( ))
                    return -1;

                T maxItem = enumerator.Current;
                while (enumerator.MoveNext( ))
                {
                    index++;
                    T newItem = enumerator.Current;
                    if (comparer.Compare(newItem, maxItem) > 0)
                    {
                        maxItem = newItem;
                        maxIndex = index;
                    }
                }
            }
            return maxIndex;
        }

        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            int i = 0;
            foreach (var e in items)
            {
                // Uses the default equality comparer, so an Equals override on T applies.
                if (EqualityComparer<T>.Default.Equals(e, item))
                    return i;
                i++;
            }
            return -1;
        }

        public static int IndexOfFirst<T>(this IEnumerable<T> items, Predicate<T> match)
        {
            int i = 0;
            foreach (var e in items)
            {
                if (match(e))
                    return i;
                i++;
            }
            return -1;
        }

        public static bool BeginsWith(this byte[] @this, byte[] match)
        {
            if (match == null)
                return false;

            if (@this.Length < match.Length)
                return false;

            // An empty match returns true at once. Once every byte of match has been compared, the
            // loop returns true without reading further. Example: {1,2,3} against {1,2} reaches i
            // = 2 with matchIndex 2 and returns true.
            int matchIndex = 0;
            for (int i = 0; i < @this.Length; i++)
            {
                if (matchIndex >= match.Length)
                    return true;

                if (!@this[i].Equals(match[matchIndex]))
                    return false;
                matchIndex++;
            }

            return true;
        }

        public static bool EndsWith(this byte[] @this, byte[] match)
        {
            if (match == null)
                return false;
            if (@this.Length < match.Length)
                return false;
            int matchIndex = 0;
            // Compares only the last match.Length bytes; an empty match makes end equal to the
            // length, so the loop is skipped and true is returned.
            var end = @this.Length - match.Length;
            for (int i = end; i < @this.Length; i++)
            {
                if (!@this[i].Equals(match[matchIndex]))
                    return false;
                matchIndex++;
            }
            return true;
        }

        public static bool HasSameItemsAs<T>(this IEnumerable<T> @this, IEnumerable<T> other)
        {
            // Only checks that each item of other occurs in this. Extra items in this and repeat
            // counts are ignored, so {1,2,3} against {1,1} gives true.
            var items = new HashSet<T>(@this);
            return other.All(i => items.Contains(i));
        }

        /// <summary>
        /// Lazy: the inner sequences are read in the order given, only when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<T> Chain<T>(params IEnumerable<T>[] enumerables)
        {
            foreach (IEnumerable<T> enumerable in enumerables)
                foreach (T item in enumerable)
                    yield return item;
        }

        public static void AddRange<T>(this IList<T> @this, IEnumerable<T> itemsToAdd)
        {
            foreach (T item in itemsToAdd)
            {
                @this.Add(item);
            }
        }

        /// <summary>
        /// Inserts new item by sorting criteria defined by [comparison]
        /// </summary>
        public static void InsertSorted<T>(this IList<T> @this, T item, IComparer<T> comparison)
        {
            @this.InsertSorted(item, new Comparison<T>(comparison.Compare));
        }

        /// <summary>
        /// Inserts new item by sorting criteria defined by [comparison]
        /// </summary>
        public static void InsertSorted<T>(this IList<T> @this, T item, Comparison<T> comparison)
        {
            int i = 0;
            // Linear scan to the first item not less than the new one, so the new item goes before
            // existing equal ones. Example: inserting 3 into [1,3,3] stops at index 1. The list
            // must already be sorted by the same comparison to stay sorted.
            while (i < @this.Count && comparison(@this[i], item) < 0)
                i++;
            @this.Insert(i, item);
        }

        /// <summary>
        /// Inserts new item by sorting criteria defined by [comparison]
        /// </summary>
        public static void InsertSorted<T>(this IList<T> @this, IEnumerable<T> items, IComparer<T> comparison)
        {
            @this.InsertSorted(items, new Comparison<T>(comparison.Compare));
        }

        /// <summary>
        /// Inserts new item by sorting criteria defined by [projection]
        /// </summary>
        public static void InsertSorted<T, Tproj>(this IList<T> @this, IEnumerable<T> items, Func<T, Tproj> projection)
        {
            @this.InsertSorted(items, ProjectionComparer.Create(projection));
        }


        /// <summary>
        /// Inserts new item by sorting criteria defined by [comparison]
        /// </summary>
        public static void InsertSorted<T>(this IList<T> @this, IEnumerable<T> items, Comparison<T> comparison)
        {
            // Each item is inserted on its own with a full scan, so m items into n cost about n·m
            // comparisons, and the list is sorted after every step.
            foreach (T item in items)
                @this.InsertSorted(item, comparison);
        }

        /// <summary>
        /// Removes all items satisfying a condition
        /// </summary>
        /// <param name="this">Items</param>
        /// <param name="predicate">Items expression to be satisfied</param>
        public static void RemoveAll<T>(this IList<T> @this, Func<T, bool> predicate)
        {
            // Walks from the end so that RemoveAt does not shift items not yet tested.
            for (int i = @this.Count - 1; i >= 0; i--)
            {
                if (predicate(@this[i]))
                {
                    @this.RemoveAt(i);
                }
            }
        }

        public class AdjacentGroup<T> : Range<T>
        {
            private readonly System.Collections.ObjectModel.ReadOnlyCollection<T> _items;

            public System.Collections.ObjectModel.ReadOnlyCollection<T> Items
            {
                get { return _items; }
            }

            public AdjacentGroup(T from, T to, IEnumerable<T> items) : base(from, to)
            {
                // The items are copied into a new list, so later changes to the passed sequence do
                // not alter the group.
                _items = new System.Collections.ObjectModel.ReadOnlyCollection<T>(items.ToList( ));
            }
        }
    }
}
