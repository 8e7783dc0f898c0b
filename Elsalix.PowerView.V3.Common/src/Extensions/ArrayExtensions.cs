using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Extensions
{
    /// <summary>
    /// Blocks of an array or list: the averaging algorithms (Logic/*ProcessAlgorithm) overwrite each
    /// block of a measurement in place with one value computed from it; the record lists are shown
    /// page by page.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>The consecutive blocks of size items (the last one may be shorter).</summary>
        public static IEnumerable<ArraySegment<float>> GetSubArrays(this float[] data, int size)
        {
            for (var start = 0; start < data.Length; start += size)
                yield return new ArraySegment<float>(data, start, Math.Min(size, data.Length - start));
        }

        /// <summary>A copy of the items of one block of data.</summary>
        public static float[] CopySubArray(this float[] data, ArraySegment<float> subArray)
        {
            var copy = new float[subArray.Count];
            Array.Copy(data, subArray.Offset, copy, 0, subArray.Count);
            return copy;
        }

        /// <summary>Writes value into every item of the block.</summary>
        public static void PutValue(this ArraySegment<float> subArray, float value)
        {
            for (var i = subArray.Offset; i < subArray.Offset + subArray.Count; i++)
                subArray.Array[i] = value;
        }

        /// <summary>The root mean square of the values; NaN (no value) for none.</summary>
        public static double RootMeanSquare(this float[] values)
        {
            return values.Length == 0 ? double.NaN : Math.Sqrt(values.Average(v => (double)v * v));
        }

        /// <summary>
        /// The items in pages of size items, in order (the last page may be shorter); the pages are
        /// lists, so a binding source can page through them.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Slice<T>(this IEnumerable<T> items, int size)
        {
            return items.Select((item, index) => new { item, index })
                .GroupBy(x => x.index / size)
                .Select(g => g.Select(x => x.item).ToList())
                .ToList();
        }
    }
}
