using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Common
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Represents an asynchronous operation that can be performed in parallel.
        /// </summary>
        /// <typeparam name="T">The type of the data held in the items of the enumerable.</typeparam>
        /// <param name="source">Enumerate collection of tasks or any other type of object.</param>
        /// <param name="dop">Number of parallel tasks.</param>
        /// <param name="body">Task to be executed in each collection item.</param>
        /// <returns>A System.Threading.Tasks.Task that represents all asynchronous operations.</returns>
        public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, int dop, Func<T,Task> body)
        {
            // The source is split into dop partitions, and each one awaits its items one after
            // another, so at most dop bodies run at once. The returned task completes when every
            // partition is done, and failures surface through WhenAll.
            return Task.WhenAll(
                Partitioner.Create(source).GetPartitions(dop).AsParallel()
                    .Select(async partition => {
                        using (partition)
                            while (partition.MoveNext())
                                await body(partition.Current);
                    }));
        }
    }
}
