using System;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    public class ArrayIndexFinder
    {
        /// <summary>
        /// Requires an ascending array for BinarySearch. Values at or below the first element give
        /// 0 and values at or above the last give Length - 1. Otherwise the result is the largest
        /// element not above fraction: {0, 10, 20} with 15 gives 1.
        /// </summary>
        public int GetLowerIndex<T>(T[] array, T fraction) where T : IComparable
        {

            if (array == null || array.Length < 1)
            {
                return -1;
            }
            else if (fraction.CompareTo(array[0]) <= 0)
            {
                return 0;
            }
            else if (fraction.CompareTo(array.LastOrDefault()) >= 0)
            {
                return array.Length - 1;
            }

            int index = Array.BinarySearch(array, fraction);
            if (index < 0)
            {
                // If BinarySearch returns a negative value, it indicates where the fraction would fit if the array were to be kept sorted.
                // To find the lower index (or the first index of an array that is greater than the fraction), 
                // we calculate the ones complement of the returned index, and then subtract 1.
                index = ~index;
                index--;

                if (index < 0)
                {
                    index = 0;
                }
            }

            return index;
        }
    }
}
