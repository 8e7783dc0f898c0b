using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Container class for usefull IEnumerable operations
    /// </summary>
    public static class EnumerableHelper
    {
        /// <summary>
        /// Gets the IEnumerable that contains only one provided item
        /// </summary>
        /// <typeparam name="T">Type of item</typeparam>
        /// <param name="item">Item</param>
        /// <returns>IEnumerable object</returns>
        public static IEnumerable<T> FromSingleItem<T>(this T item)
        {
            // The item is produced lazily when the sequence is enumerated.
            yield return item;
        }

        /// <summary>
        /// Gets the IEnumerable that contains no items
        /// </summary>
        /// <typeparam name="T">Type of item</typeparam>
        /// <returns>IEnumerable object</returns>
        public static IEnumerable<T> NoItems<T>()
        {
            // The yield break makes this an iterator, so each call returns a new empty sequence.
            yield break;
        }

        /// <summary>
        /// Gets the empty IEnumerable -- <see cref="EnumerableHelper.NoItems()"/>
        /// </summary>
        /// <typeparam name="T">Type of item</typeparam>
        /// <returns>IEnumerable object</returns>
        public static IEnumerable<T> Empty<T>()
        {
            yield break;
        }

        /// <summary>
        /// Converts any IEnumerable forms into extended IEnumerable
        /// </summary>
        /// <typeparam name="T">Type of element</typeparam>
        /// <param name="items">Current enumerator</param>
        /// <returns>Extended enumerator</returns>
        public static EnumerableExt<T> From<T>(this IEnumerable<T> items)
        {
            return new EnumerableExt<T>(items);
        }

        /// <summary>
        /// Converts array into extended IEnumerable
        /// </summary>
        /// <typeparam name="T">Type of element</typeparam>
        /// <param name="items">Array of elements</param>
        /// <returns>Extended enumerator</returns>
        public static EnumerableExt<T> From<T>(params T[] items)
        {
            return new EnumerableExt<T>(items);
        }

        /// <summary>
        /// Checks whether any item matches the condition
        /// </summary>
        /// <typeparam name="T">Type of the item</typeparam>
        /// <param name="src">Source enumerator</param>
        /// <param name="match">Match function</param>
        /// <returns>True if at least one item matches</returns>
        public static bool Any<T>(IEnumerable<T> src, Predicate<T> match)
        {
            foreach (T item in src)
            {
                // The loop stops at the first match, so the predicate is not called for the
                // remaining items.
                if (match(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Casts enumerator of one type to enumerator of another type
        /// </summary>
        /// <typeparam name="TSource">Source (input) type</typeparam>
        /// <typeparam name="TTarget">Target (ouput) type</typeparam>
        /// <param name="src">Source (input) enumerator</param>
        /// <returns>Target (output) enumerator</returns>
        public static EnumerableExt<TTarget> Cast<TSource, TTarget>(IEnumerable<TSource> src)
            where TSource : TTarget
        {
            return new EnumerableExt<TTarget>(CastInternal<TSource, TTarget>(src));
        }

        private static IEnumerable<TTarget> CastInternal<TSource, TTarget>(IEnumerable<TSource> src)
            where TSource : TTarget
        {
            foreach (TSource item in src)
            {
                // The constraint TSource : TTarget makes each yield an implicit reference or
                // boxing conversion that cannot fail at run time.
                yield return item;
            }
        }

        /// <summary>
        /// Projects all items of one source type to a target type
        /// </summary>
        /// <typeparam name="TSource">Source (input) type</typeparam>
        /// <typeparam name="TTarget">Target (ouput) type</typeparam>
        /// <param name="src">Current (input) enumerator</param>
        /// <param name="func">Projection function</param>
        /// <returns>Target (output) enumerator</returns>
        public static EnumerableExt<TTarget> Project<TSource, TTarget>(IEnumerable<TSource> src, Func<TSource, TTarget> func)
        {
            // The projection is lazy: func runs only when the result is enumerated, and again on
            // every new enumeration.
            return new EnumerableExt<TTarget>(ProjectInternal<TSource, TTarget>(src, func));
        }

        private static IEnumerable<TTarget> ProjectInternal<TSource, TTarget>(IEnumerable<TSource> src, Func<TSource, TTarget> func)
        {
            foreach (TSource item in src)
            {
                yield return func(item);
            }
        }

        /// <summary>
        /// Filters the source enenrator according to condition and creates the target iterator that contains only the items that match the condition
        /// </summary>
        /// <typeparam name="T">Type of items in enumerators</typeparam>
        /// <param name="src">Current (input) enumerator</param>
        /// <param name="match">Filter function</param>
        /// <returns>Target (output) iterator with only items that match the condition</returns>
        public static EnumerableExt<T> Filter<T>(IEnumerable<T> src, Func<T, bool> match)
        {
            // Filtering is lazy, so match runs again each time the result is enumerated.
            return new EnumerableExt<T>(FilterInternal<T>(src, match));
        }

        private static IEnumerable<T> FilterInternal<T>(IEnumerable<T> src, Func<T, bool> match)
        {
            foreach (T item in src)
            {
                if (match(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns the firs matching item
        /// </summary>
        /// <typeparam name="T">Type of the item</typeparam>
        /// <param name="src">Source enumerator</param>
        /// <param name="match">Match function</param>
        /// <returns>First matching item, default(T) in case that no match have been found</returns>
        public static T Find<T>(EnumerableExt<T> src, Predicate<T> match)
        {
            foreach (T item in src)
            {
                if (match(item))
                {
                    // The first match wins. A missing match also returns default(T), so a matching
                    // default value cannot be told apart from no match.
                    return item;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Returns the first item in collection
        /// </summary>
        /// <typeparam name="T">Type of the item</typeparam>
        /// <param name="items">Input enumerator</param>
        /// <returns>First item, default(T) in case the enumerator has no items</returns>
        public static T FirstItem<T>(IEnumerable<T> items)
        {
            // Only the first element is read, and the enumerator is disposed right away, so an
            // endless sequence is fine.
            using (IEnumerator<T> enumerator = items.GetEnumerator())
            {
                // An empty sequence returns default(T). For value types this cannot be told apart
                // from a real first item equal to default.
                if (enumerator.MoveNext() == false)
                {
                    return default(T);
                }
                return enumerator.Current;
            }
        }

        /// <summary>
        /// Returns the maximum value by custom comparison method.
        /// </summary>
        /// <typeparam name="T">Items type</typeparam>
        /// <param name="list">Source items</param>
        /// <param name="comparer">Custom comparer</param>
        /// <returns>Maximum value</returns>
        public static T Max<T>(IEnumerable<T> list, IComparer<T> comparer)
        {
            T max = default(T);
            // Only the first item is read here to seed the result. Because the whole sequence is
            // walked again below, the source must give the same items on a second enumeration. An
            // empty sequence returns default(T).
            using (IEnumerator<T> enumerator = list.GetEnumerator())
            {
                if (enumerator.MoveNext() == false)
                {
                    return max;
                }

                max = enumerator.Current;
            }

            foreach (var item in list)
            {
                // Only a strictly greater item replaces max, so the first of several equal maxima
                // is returned.
                if (comparer.Compare(max, item) < 0)
                {
                    max = item;
                }
            }
            return max;
        }

        /// <summary>
        /// Calculates maximum value of the items collection.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="values">Collection of values</param>
        /// <returns>Maximum value</returns>
        public static T Max<T>(IEnumerable<T> values)
        {
            return Max<T>(values, Comparer<T>.Default);
        }

        /// <summary>
        /// Calculates maximum value of the items collection.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="values">Collection of values</param>
        /// <param name="projection">Projection function</param>
        /// <returns>Maximum value</returns>
        public static T Max<T, Ttarget>(IEnumerable<T> values, Func<T, Ttarget> projection)
        {
            // Items are ordered by their projected value, but the item itself is returned, not the
            // projection.
            return Max<T>(values, ExtendedComparer<T>.CompareBy(projection));
        }

        /// <summary>
        /// Returns the minimum value by custom comparison.
        /// </summary>
        /// <typeparam name="T">Items type</typeparam>
        /// <param name="list">Source items</param>
        /// <param name="comparer">Custom comparer</param>
        /// <returns>Minimum value</returns>
        public static T Min<T>(IEnumerable<T> list, IComparer<T> comparer)
        {
            T min = default(T);;
            // This seeds min the same way Max does, and an empty sequence returns default(T).
            using (IEnumerator<T> enumerator = list.GetEnumerator())
            {
                if (enumerator.MoveNext() == false)
                {
                    return min;
                }

                min = enumerator.Current;
            }

            foreach (var item in list)
            {
                // Only a strictly smaller item replaces min, so the first of several equal minima
                // is returned.
                if (comparer.Compare(min, item) > 0)
                {
                    min = item;
                }
            }
            return min;
        }

        /// <summary>
        /// Calculates the minimum value of the items collection.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="values">Collection of values</param>
        /// <returns>Minimum value</returns>
        public static T Min<T>(IEnumerable<T> values)
        {
            return Min<T>(values, Comparer<T>.Default);
        }

        /// <summary>
        /// Calculates the minimum value of the items collection.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="values">Collection of values</param>
        /// <param name="projection">Projection function</param>
        /// <returns>Minimum value</returns>
        public static T Min<T, Ttarget>(IEnumerable<T> values, Func<T, Ttarget> projection)
        {
            return Min<T>(values, ExtendedComparer<T>.CompareBy(projection));
        }

        /// <summary>
        /// Finds the minimum and maximum value in the provided list
        /// </summary>
        /// <typeparam name="T">Type of the values in the list</typeparam>
        /// <param name="list">List of values</param>
        /// <returns>Range of values</returns>
        public static Range<T> FindMinMax<T>(IEnumerable<T> list)
        {
            return FindMinMax<T>(list, Comparer<T>.Default);
        }


        /// <summary>
        /// Finds the minimum and maximum value for the provided projection on the items list
        /// </summary>
        /// <typeparam name="T">List items type</typeparam>
        /// <typeparam name="Ttarget">Projection target type</typeparam>
        /// <param name="list">List of items</param>
        /// <param name="projection">Projection function</param>
        /// <returns>Minimum/maximum range for the specified projection</returns>
        public static Range<Ttarget> FindMinMax<T, Ttarget>(IEnumerable<T> list, Func<T, Ttarget> projection)
        {
            var range = FindMinMax<T>(list, ExtendedComparer<T>.CompareBy(projection));
            // The projection runs again on the two items found, so the range holds projected
            // values rather than items. On an empty list both ends are projection(default(T)).
            return new Range<Ttarget>(projection(range.From), projection(range.To));
        }

        /// <summary>
        /// Finds the maximum and minimum values in the given series
        /// </summary>
        /// <typeparam name="T">Item type in the list</typeparam>
        /// <typeparam name="Ttarget">Type of the result</typeparam>
        /// <param name="list">Item series</param>
        /// <param name="minProjection">Min values projection function</param>
        /// <param name="maxProjection">Max values projection function</param>
        public static Range<Ttarget> FindMinMax<T, Ttarget>(IEnumerable<T> list, Func<T, Ttarget> minProjection, Func<T, Ttarget> maxProjection)
        {
            // Max and Min each enumerate the list twice, so the source is walked four times. The
            // lower end and the upper end may come from different items, because each end uses its
            // own projection.
            var max = Max(list, maxProjection);
            var min = Min(list, minProjection);

            return new Range<Ttarget>(minProjection(min), maxProjection(max));
        }

        /// <summary>
        /// Finds the minimum and maximum value in the provided list and custom comparer
        /// </summary>
        /// <typeparam name="T">Type of the values in the list</typeparam>
        /// <param name="list">List of values</param>
        /// <param name="comparer">Custom comparer</param>
        /// <returns>Range of values</returns>
        public static Range<T> FindMinMax<T>(IEnumerable<T> list, IComparer<T> comparer)
        {
            T max = default(T);
            T min = default(T);

            // Only the first item is read here to seed both ends. The full pass happens in the
            // foreach below.
            using (IEnumerator<T> enumerator = list.GetEnumerator())
            {
                if (enumerator.MoveNext() == false)
                {
                    // An empty source gives a range whose ends are both default(T).
                    return new Range<T>(max, min);
                }

                max = enumerator.Current;
                min = max;
            }

            // The first item is compared with itself here, which changes nothing. The source is
            // enumerated twice, so it must give the same items each time. The variable named max
            // keeps the item that sorts lowest and min keeps the one that sorts highest, so the
            // returned range runs from the smallest to the largest. For 5, 2, 9 it gives From = 2
            // and To = 9.
            foreach (var item in list)
            {
                if (comparer.Compare(max, item) > 0)
                {
                    max = item;
                }
                else if (comparer.Compare(min, item) < 0)
                {
                    min = item;
                }
            }
            return new Range<T>(max, min);
        }

        /// <summary>
        /// Finds first occurance of the maximum value index
        /// </summary>
        /// <typeparam name="T">Type of item in the list</typeparam>
        /// <param name="dt">Source list</param>
        /// <returns>Index of the first occurance of the maximum value</returns>
        public static int IndexOfMax<T>(IEnumerable<T> dt)
        {
            int index = 0;
            int indexOfMax = 0;

            var comparer = Comparer<T>.Default;
            using (IEnumerator<T> enumerator = dt.GetEnumerator())
            {
                if (enumerator.MoveNext() == false)
                {
                    // -1 marks an empty sequence, so callers can tell it apart from index 0.
                    return -1;
                }

                T max = enumerator.Current;

                while (enumerator.MoveNext())
                {
                    ++index;
                    var current = enumerator.Current;
                    // Only a strictly greater value replaces the current maximum, so on ties the
                    // first occurrence wins. For 3, 7, 7 the result is 1.
                    if (comparer.Compare(current, max) > 0)
                    {
                        max = current;
                        indexOfMax = index;
                    }
                }
            }

            return indexOfMax;
        }

        /// <summary>
        /// Groups the source according to group delegate
        /// </summary>
        /// <param name="items">Items to group</param>
        /// <param name="groupCriteria">The delegate that should evaluate to true if the following value belongs to the previously found value range</param>
        /// <returns>List of value ranges</returns>
        public static EnumerableExt<Range<T>> GroupAdjacentValues<T>(IEnumerable<T> items, Func<T, T, bool> groupCriteria)
        {
            List<Range<T>> ranges = new List<Range<T>>();
            List<T> tracesByIndex = new List<T>(items);

            if (tracesByIndex.Count == 0)
            {
                // An empty input gives no ranges rather than one range of defaults.
                return EnumerableExt<Range<T>>.Empty;
            }

            // Grouping depends on sorted order, so the input order does not matter. The items are
            // copied first, so the caller's sequence is not reordered.
            tracesByIndex.Sort();

            T firstElement = tracesByIndex[0];
            T lastElement = tracesByIndex[0];
            int lastGroupStart = 0;

            for (int i = 1; i < tracesByIndex.Count; ++i)
            {
                // The criterion gets the current item first and the previous item second. A false
                // result closes the open range at the previous item. With 1, 2, 3, 7, 8 and a
                // criterion of (a - b == 1), the ranges are [1..3] and [7..8].
                if (groupCriteria(tracesByIndex[i], lastElement) == false)
                {
                    ranges.Add(new Range<T>(firstElement, lastElement));
                    firstElement = tracesByIndex[i];
                    lastGroupStart = i;
                }
                lastElement = tracesByIndex[i];
            }

            if (lastGroupStart < tracesByIndex.Count)
            {
                // This adds the last open range, which has not been added inside the loop. A
                // single item gives one range whose ends are the same item.
                ranges.Add(new Range<T>(firstElement, lastElement));
            }

            return new EnumerableExt<Range<T>>(ranges);
        }

        public static T First<T>(IList<T> collection)
        {
            // An empty list returns default(T) rather than throwing.
            if (collection.Count == 0)
            {
                return default(T);
            }
            return collection[0];
        }

        public static T Last<T>(IList<T> collection)
        {
            if (collection.Count == 0)
            {
                return default(T);
            }
            return collection[collection.Count - 1];
        }

        public static double Average(IEnumerable<double> items)
        {
            double sum = 0;

            foreach (double d in items)
            {
                double value = d;

                sum += value;
            }
            // Count enumerates the items again unless they form an IList, so the source must be
            // able to be enumerated twice. An empty sequence gives 0/0, which is NaN for double.
            return sum / Count<double>(items);
        }

        public static float Min(float[] values)
        {
            if (values.Length == 0)
            {
                // An empty array returns 0, so 0 may also be a real minimum.
                return 0;
            }

            float f = values[0];

            for (int i = 1; i < values.Length; i++)
            {
                if (values[i] < f)
                {
                    f = values[i];
                }
            }
            return f;
        }

        public static float Max(float[] values)
        {
            if (values.Length == 0)
            {
                // An empty array returns 0, so 0 may also be a real maximum.
                return 0;
            }

            float f = values[0];

            for (int i = 1; i < values.Length; i++)
            {
                if (values[i] > f)
                {
                    f = values[i];
                }
            }
            return f;
        }

        /// <summary>
        /// Chains the series of enumerator
        /// </summary>
        /// <typeparam name="T">Type of items in colelctions</typeparam>
        /// <param name="lists">Enumerators</param>
        /// <returns>Chained items in one enumerator</returns>
        public static EnumerableExt<T> Chain<T>(params IEnumerable<T>[] lists)
        {
            return new EnumerableExt<T>(ChainInternal(lists));
        }

        private static IEnumerable<T> ChainInternal<T>(params IEnumerable<T>[] lists)
        {
            // The sequences are walked in the order given, one after another, and each one is
            // enumerated only when reached.
            foreach (var items in lists)
            {
                foreach (var item in items)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Sorts the series of the generic item type according to default comparer
        /// </summary>
        /// <typeparam name="T">Type of input items</typeparam>
        /// <param name="source">Enumerator of input items </param>
        /// <returns>Sorted enumerator</returns>
        public static IEnumerable<T> SortInternal<T>(IEnumerable<T> source)
        {
            List<T> list = new List<T>(source);
            // The items are copied into a new list, so the source is left unchanged and is read
            // only once, when this is called.
            list.Sort();
            return list;
        }

        public static IEnumerable<T> SortInternal<T>(IEnumerable<T> source, Comparison<T> comparison)
        {
            List<T> list = new List<T>(source);
            // The comparison is applied to a copy, so the caller's sequence keeps its order.
            Introsort.Sort(list, comparison);
            return list;
        }
        /// <summary>
        /// Sorts the series of the generic item type according to default comparer
        /// </summary>
        /// <typeparam name="T">Type of input items</typeparam>
        /// <param name="source">Enumerator of input items </param>
        /// <returns>Sorted enumerator</returns>
        public static EnumerableExt<T> Sort<T>(IEnumerable<T> source)
        {
            return new EnumerableExt<T>(SortInternal<T>(source));
        }

        public static EnumerableExt<T> Sort<T>(IEnumerable<T> source, Comparison<T> comparison)
        {
            return new EnumerableExt<T>(SortInternal<T>(source, comparison));
        }

        /// <summary>
        /// Gets the value at specific index.
        /// </summary>
        /// <typeparam name="T">Type of the value</typeparam>
        /// <param name="items">Values</param>
        /// <param name="index">Index of value</param>
        /// <returns>Value</returns>
        public static T AtIndex<T>(IEnumerable<T> items, int index)
        {
            // On an IList the indexer is used directly, so an index out of range throws from the
            // list. On other sequences an index out of range returns default(T).
            IList<T> list = items as IList<T>;
            if (list != null)
            {
                return list[index];
            }

            int cur = 0;
            foreach (var item in items)
            {
                if (cur == index)
                {
                    return item;
                }
                cur++;
            }
            // This is reached when the sequence has no item at the given index, including a
            // negative index.
            return default(T);
        }

        /// <summary>
        /// Returns the index of an item in sequence.
        /// </summary>
        /// <typeparam name="T">Type of items</typeparam>
        /// <param name="items">Sequence of items</param>
        /// <param name="item">Item that needs to be found</param>
        /// <returns></returns>
        public static int IndexOf<T>(IEnumerable<T> items, T item)
        {
            int i = 0;
            foreach (var index in items)
            {
                // Equality is tested from the searched item's side, so its own Equals override
                // decides the match.
                if (item.Equals(index))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Find first item which matches the predicate
        /// </summary>
        /// <typeparam name="T">Type of items</typeparam>
        /// <param name="items">Collection of items</param>
        /// <param name="match">Delegate used to match</param>
        /// <returns>Index of first matching item, -1 if no item was found</returns>
        public static int IndexOfFirst<T>(IEnumerable<T> items, Predicate<T> match)
        {
            int i = 0;
            foreach (var item in items)
            {
                if (match(item))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Return number of elements in collection
        /// </summary>
        /// <typeparam name="T">Type of items</typeparam>
        /// <param name="items">Collection of items</param>
        /// <returns>Number of elements in collection</returns>
        public static int Count<T>(IEnumerable<T> items)
        {
            // An IList reports its count without being enumerated. Any other sequence is walked in
            // full.
            IList<T> list = items as IList<T>;
            if (list != null)
            {
                return list.Count;
            }

            int count = 0;
            foreach (var item in items)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Checks is enumerator empty sequence
        /// </summary>
        /// <typeparam name="T">Type of items</typeparam>
        /// <param name="items">Collection of items</param>
        /// <returns>True if collection is empty</returns>
        public static bool IsEmpty<T>(IEnumerable<T> items)
        {
            // At most one element is read, so this works on endless or lazy sequences without
            // walking them in full.
            using (IEnumerator<T> enumerator = items.GetEnumerator())
            {
                if (enumerator.MoveNext() == false)
                {
                    return true;
                }
            }
            return false;
        }

        private static IEnumerable<T> DistinctInternal<T>(IEnumerable<T> source)
        {
            List<T> list = new List<T>();
            foreach (var item in source)
            {
                // Each item is checked against every item kept so far, using the default equality.
                // The first occurrence is kept and the source order is preserved. Results are
                // produced lazily as the caller enumerates.
                if (list.Contains(item))
                {
                    continue;
                }

                list.Add(item);
                yield return item;
            }

            yield break;
        }

        public static EnumerableExt<T> Distinct<T>(IEnumerable<T> source)
        {
            return new EnumerableExt<T>(DistinctInternal<T>(source));
        }

        private static IEnumerable<T> SkipInternal<T>(EnumerableExt<T> items, int numberOfItemsToSkip)
        {
            int current = 0;
            foreach (var item in items)
            {
                // The counter rises for every item, so a count of zero or a negative count skips
                // nothing. A count larger than the sequence yields nothing.
                if (current++ < numberOfItemsToSkip)
                {
                    continue;
                }

                yield return item;
            }
            yield break;
        }

        /// <summary>
        /// Skips and omits the first numberOfItemsToSkip of the provided items.
        /// </summary>
        /// <typeparam name="T">Type of item in series to jump</typeparam>
        /// <param name="items">Original series</param>
        /// <param name="numberOfItemsToSkip">Number of elements to skip</param>
        /// <returns>Series of items with first numberOfItemsToSkip omitted</returns>
        public static EnumerableExt<T> Skip<T>(EnumerableExt<T> items, int numberOfItemsToSkip)
        {
            return new EnumerableExt<T>(SkipInternal<T>(items, numberOfItemsToSkip));
        }
    }
}
