/*
 * Checks small general-purpose rules. Range<T> includes both of its ends, and Project maps both
 * ends through a function. The comparer chains a second key for ties. Introsort sorts arrays and
 * sorts lists by a key, while InsertionSort keeps equal items in their original order.
 * WatchdogTimer expires only when it is not reset and can be stopped. SingleProgramInstance claims
 * a name that other instances see until the holder releases it or its process ends. The timing
 * tests use sleeps sized well inside or outside the watchdog period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.Common;
using Xunit;

namespace PowerView.Tests.Common
{
    /// <summary>
    /// Ranges, comparers and sorting, the watchdog and the single-instance claim.
    /// </summary>
    public class CommonRulesTests
    {
        [Fact]
        public void RangeContainsBothEndsAndNothingWhenReversed()
        {
            var range = new Range<int>(2, 5);
            Assert.True(range.Contains(2));
            Assert.True(range.Contains(5));
            Assert.False(range.Contains(6));
            // Bounds given high-to-low contain nothing, not even 3, which lies between them.
            Assert.False(new Range<int>(5, 2).Contains(3));
            // Both ends pass through the function, 2 to 4.0 and 5 to 10.0, and the result is
            // compared by equality with Range<double>(4, 10).
            Assert.Equal(new Range<double>(4, 10), range.Project(v => v * 2.0));
        }

        [Fact]
        public void ComparersOrderByKeyThenBySecondKey()
        {
            var items = new List<Tuple<int, string>>
            {
                Tuple.Create(2, "b"), Tuple.Create(1, "z"), Tuple.Create(2, "a"), Tuple.Create(1, "y")
            };
            // Sorted by Item1 first, then by Item2 among equal Item1: (1,y), (1,z), (2,a), (2,b).
            items.Sort(ExtendedComparer<Tuple<int, string>>.CompareBy(t => t.Item1).ThenBy(t => t.Item2));
            Assert.Equal(new[] { "y", "z", "a", "b" }, items.Select(t => t.Item2));
        }

        [Fact]
        public void IntrosortSortsLongListsAndInsertionSortKeepsEqualItemsInOrder()
        {
            // A fixed seed gives the same input on every run; 2000 values drawn from 0 to 99
            // guarantee many duplicates.
            var random = new Random(5);
            var values = Enumerable.Range(0, 2000).Select(i => random.Next(100)).ToArray();
            var expected = values.OrderBy(v => v).ToArray();
            Introsort.Sort(values);
            Assert.Equal(expected, values);

            var descending = Enumerable.Range(0, 500).Reverse().ToList();
            // The key selector v => v sorts the list 499 down to 0 into 0 to 499 in place.
            Introsort.Sort(descending, v => v);
            Assert.Equal(Enumerable.Range(0, 500), descending);

            var pairs = new List<Tuple<int, int>> { Tuple.Create(1, 0), Tuple.Create(0, 1), Tuple.Create(1, 2), Tuple.Create(0, 3) };
            // Comparing only Item1, a stable sort keeps the two 0-keys in their input order (Item2
            // 1, then 3) ahead of the 1-keys (0, then 2).
            Utility.InsertionSort(pairs, (a, b) => a.Item1.CompareTo(b.Item1));
            Assert.Equal(new[] { 1, 3, 0, 2 }, pairs.Select(p => p.Item2));
        }

        [Fact]
        public void WatchdogExpiresOnlyWhenNotReset()
        {
            using (var expired = new ManualResetEventSlim())
            using (var watchdog = new WatchdogTimer(400))
            {
                watchdog.TimeExpired += (s, e) => expired.Set();
                watchdog.Start();
                // The watchdog is reset every 100 ms, a quarter of its 400 ms period, for about a
                // second, so it never reaches expiry.
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(100);
                    watchdog.Reset(400);
                }
                Assert.False(expired.IsSet);

                // With no further resets it expires about 400 ms after the last one.
                Assert.True(expired.Wait(3000));

                expired.Reset();
                // Stop is called right after restarting with 200 ms; no expiry within 600 ms shows
                // that Stop cancels the pending period.
                watchdog.Reset(200);
                watchdog.Stop();
                Assert.False(expired.Wait(600));
            }
        }

        [Fact]
        public void SecondInstanceIsDetectedUntilTheFirstReleasesItsClaim()
        {
            // A fresh GUID per run keeps this test's claim apart from any other run or test.
            var name = "PowerView.Tests." + Guid.NewGuid().ToString("N");
            var first = new SingleProgramInstance(name);
            Assert.True(first.IsSingleInstance);

            using (var second = new SingleProgramInstance(name))
                Assert.False(second.IsSingleInstance);

            // Disposing the first instance releases its claim, so a later instance with the same
            // name is single again.
            first.Dispose();
            using (var third = new SingleProgramInstance(name))
                Assert.True(third.IsSingleInstance);
        }

        [Fact]
        public void ClaimOfAnotherRunningProcessIsHonouredWhateverItsNameAndFreedWhenItEnds()
        {
            // Under Mono another program's process carries the runtime's name, not the program's.
            var name = "PowerView.Tests." + Guid.NewGuid().ToString("N");
            // The claim file in the temp folder holds "<process id> <start time in UTC ticks>";
            // the test writes it itself so that it names another, live process.
            var claimFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name + ".instance");
            // A real process is started so that its id and start time match a running process when
            // the claim is checked.
            using (var other = System.Diagnostics.Process.Start("sleep", "30"))
            {
                try
                {
                    System.IO.File.WriteAllText(claimFile, other.Id + " " + other.StartTime.ToUniversalTime().Ticks);
                    using (var second = new SingleProgramInstance(name))
                        Assert.False(second.IsSingleInstance);
                }
                finally
                {
                    // Killed in finally so the process never outlives the test, even when an
                    // assertion fails.
                    other.Kill();
                    other.WaitForExit();
                }
                // The process named in the claim has ended, so the claim no longer blocks a new
                // instance.
                using (var afterwards = new SingleProgramInstance(name))
                    Assert.True(afterwards.IsSingleInstance);
            }
        }
    }
}
