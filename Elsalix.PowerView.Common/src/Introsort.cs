/*
 * Sorts an IList<T> in place. Every public overload turns its ordering into an IComparer<T> and
 * ends in Sort(list, comparer), which sets a depth budget; IntroSort then partitions long ranges
 * with Partition, hands a range to HeapSort once the budget is spent and finishes short ranges
 * with InsertionSort.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Sorts a list or array in place: quicksort with a median-of-three pivot, heapsort once the
    /// recursion gets too deep, insertion sort for short runs. The sort is not stable.
    /// </summary>
    public static class Introsort
    {
        /// <summary>
        /// A range with hi - lo of 16 or more (17 or more elements) is partitioned; a shorter one
        /// goes to InsertionSort.
        /// </summary>
        private const int InsertionSortLimit = 16;

        public static void Sort<T>(IList<T> list)
        {
            Sort(list, Comparer<T>.Default);
        }

        public static void Sort<T, TKey>(this IList<T> list, Func<T, TKey> projection)
        {
            Sort(list, ExtendedComparer<T>.CompareBy(projection));
        }

        public static void Sort<T>(IList<T> list, Comparison<T> comparison)
        {
            Sort(list, new ComparisonComparer<T>(comparison));
        }

        public static void Sort<T>(IList<T> list, IComparer<T> comparer)
        {
            // Lists of 0 or 1 element return here, so the logarithm is only taken of counts of 2
            // or more; 1000 elements give floor(log2 1000) = 9 and a depth limit of 18.
            if (list.Count < 2)
                return;
            int depthLimit = 2 * (int)Math.Floor(Math.Log(list.Count, 2));
            IntroSort(list, 0, list.Count - 1, depthLimit, comparer);
        }

        private static void IntroSort<T>(IList<T> a, int lo, int hi, int depthLimit, IComparer<T> comparer)
        {
            while (hi - lo >= InsertionSortLimit)
            {
                if (depthLimit == 0)
                {
                    HeapSort(a, lo, hi, comparer);
                    return;
                }
                depthLimit--;
                int pivot = Partition(a, lo, hi, comparer);
                // The right part is sorted by recursion and the loop goes on with the left part,
                // both with the budget left after this level.
                IntroSort(a, pivot + 1, hi, depthLimit, comparer);
                hi = pivot - 1;
            }
            InsertionSort(a, lo, hi, comparer);
        }

        /// <summary>
        /// After the median of three, a[lo] &lt;= pivot &lt;= a[hi] stop both scans.
        /// </summary>
        private static int Partition<T>(IList<T> a, int lo, int hi, IComparer<T> comparer)
        {
            // Puts the smallest of a[lo], a[mid] and a[hi] at lo, the largest at hi and the median
            // at hi - 1 as the pivot; needs at least three elements, which IntroSort ensures.
            int mid = lo + (hi - lo) / 2;
            SwapIfGreater(a, lo, mid, comparer);
            SwapIfGreater(a, lo, hi, comparer);
            SwapIfGreater(a, mid, hi, comparer);
            Swap(a, mid, hi - 1);
            T pivot = a[hi - 1];
            int i = lo, j = hi - 1;
            while (true)
            {
                // Elements equal to the pivot stop both scans and get swapped, so long runs of
                // equal keys split evenly.
                while (comparer.Compare(a[++i], pivot) < 0) { }
                while (comparer.Compare(pivot, a[--j]) < 0) { }
                if (i >= j)
                    break;
                Swap(a, i, j);
            }
            // Puts the pivot where the scans met: left of i nothing compares greater than it,
            // right of i nothing compares less.
            Swap(a, i, hi - 1);
            return i;
        }

        private static void HeapSort<T>(IList<T> a, int lo, int hi, IComparer<T> comparer)
        {
            // A 1-based max-heap over the range, heap position i at a[lo + i - 1]; it is built
            // from the last parent n / 2 down, then each round swaps the largest to the end of the
            // shrinking heap.
            int n = hi - lo + 1;
            for (int i = n / 2; i >= 1; i--)
                DownHeap(a, i, n, lo, comparer);
            for (int i = n; i > 1; i--)
            {
                Swap(a, lo, lo + i - 1);
                DownHeap(a, 1, i - 1, lo, comparer);
            }
        }

        private static void DownHeap<T>(IList<T> a, int i, int n, int lo, IComparer<T> comparer)
        {
            T item = a[lo + i - 1];
            while (i <= n / 2)
            {
                int child = 2 * i;
                // child < n means a right child 2i + 1 exists, and the larger of the two children
                // is taken.
                if (child < n && comparer.Compare(a[lo + child - 1], a[lo + child]) < 0)
                    child++;
                if (comparer.Compare(item, a[lo + child - 1]) >= 0)
                    break;
                a[lo + i - 1] = a[lo + child - 1];
                i = child;
            }
            a[lo + i - 1] = item;
        }

        private static void InsertionSort<T>(IList<T> a, int lo, int hi, IComparer<T> comparer)
        {
            for (int i = lo + 1; i <= hi; i++)
            {
                T item = a[i];
                int j = i - 1;
                while (j >= lo && comparer.Compare(a[j], item) > 0)
                {
                    a[j + 1] = a[j];
                    j--;
                }
                a[j + 1] = item;
            }
        }

        private static void SwapIfGreater<T>(IList<T> a, int i, int j, IComparer<T> comparer)
        {
            if (comparer.Compare(a[i], a[j]) > 0)
                Swap(a, i, j);
        }

        private static void Swap<T>(IList<T> a, int i, int j)
        {
            T item = a[i];
            a[i] = a[j];
            a[j] = item;
        }
    }
}
