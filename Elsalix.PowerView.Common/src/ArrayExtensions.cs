using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Data extension, initializes array like this: new int[2].Populate(10); will result in int[2] with elements set to 10
        /// </summary>
        /// <param name="arr">Array</param>
        /// <param name="value">Value to populate</param>
        public static void Populate<T>(this T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
        }

        /// <summary>
        /// Rotates the array in place so that the part after index comes first: a[index + 1..] followed by a[0..index].
        /// Puts a wrapped circular buffer in order when index is the position of its newest item.
        /// </summary>
        public static void SwapArrayParts<T>(this T[] array, int index)
        {
            if (array == null || index < 0 || index >= array.Length - 1)
                return;

            T[] copy = (T[])array.Clone();
            int tail = array.Length - index - 1;
            Array.Copy(copy, index + 1, array, 0, tail);
            Array.Copy(copy, 0, array, tail, index + 1);
        }

        /// <summary>
        /// An empty source returns an empty array whatever index and length are; otherwise
        /// Array.Copy throws when index + length exceeds data.Length.
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            if (data.Length == 0)
                return Array.Empty<T>();

            T[] result = new T[length];   
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Gets max value with index from an array including NAN values.
        /// </summary>
        public static (float, int) MaxFiniteWithIndex(this IEnumerable<float> sequence)
        {
            // Only values passing IsFinite are taken, and the maxIndex == -1 test lets the first
            // of them seed the result even when below 0. Ties keep the first. {NaN, -3, 5, 5}
            // gives (5, 2); no such value gives (0, -1).
            int maxIndex = -1; 
            float maxValue = 0; 
            int currentIndex = 0;

            foreach (var currentValue in sequence)
            {
                if (currentValue.CompareTo(maxValue) > 0 || maxIndex == -1)
                {
                    if (currentValue.IsFinite())
                    {
                        maxValue = currentValue;
                        maxIndex = currentIndex;
                    }
                }

                currentIndex++;
            }
            return (maxValue, maxIndex);
        }

        /// <summary>
        /// Gets min value with index from an array including NAN values.
        /// </summary>
        public static (float, int) MinFiniteWithIndex(this IEnumerable<float> sequence)
        {
            // Mirror of MaxFiniteWithIndex: {NaN, 4, -2} gives (-2, 2), and no value passing
            // IsFinite gives (0, -1).
            int minIndex = -1; 
            float minValue = 0; 
            int currentIndex = 0; 

            foreach (var currentValue in sequence)
            {
                if (minValue.CompareTo(currentValue) > 0 || minIndex == -1)
                {
                    if (currentValue.IsFinite())
                    {
                        minIndex = currentIndex;
                        minValue = currentValue;
                    }
                }
                currentIndex++;
            }
            return (minValue, minIndex);
        }

        /// <summary>
        /// Gets max value from an array including NAN values.
        /// </summary>
        public static float MaxFinite(this IEnumerable<float> source)
        {
            // Returns NaN when nothing passes IsFinite, unlike the index variants, which return 0.
            // The source is enumerated twice.
            var filtered = source.Where(x => x.IsFinite());
            if (!filtered.Any())
            {
                // If the array is empty or contains only NaN, return NaN
                return float.NaN;
            }
            return filtered.Max();
        }

        /// <summary>
        /// Gets min value from an array including NAN values.
        /// </summary>
        public static float MinFinite(this IEnumerable<float> source)
        {
            var filtered = source.Where(x => x.IsFinite());
            if (!filtered.Any())
            {
                // If the array is empty or contains only NaN, return NaN
                return float.NaN;
            }
            return filtered.Min();
        }

        /// <summary>
        /// Sum of the finite values; NaN and infinite values are skipped, so none gives 0.
        /// </summary>
        public static float SumFinite(this IEnumerable<float> source)
        {
            return source.Where(x => x.IsFinite()).Sum();
        }
    }
}
