/*
 * Wraps an enumerable and reports a running count against a fixed total as each element is
 * consumed. The counter is instance state, reset when each enumeration starts, so one decorator
 * reports from 1 again on every pass. Total is taken as given and never checked against the real
 * element count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    /// <summary>
    /// Enumerable with callback.
    /// The callback is called after the consumer has used each element of the enumeration.
    /// </summary>
    
    public class CallbackDecorator<T> : IEnumerable<T>
    {
        public class ProgressInfo
        {
            public long Current { get; private set; }
            public long Total { get; private set; }
            public T Tag { get; private set; }

            public ProgressInfo(long current, long total, T tag)
            {
                Current = current;
                Tag = tag;
                Total = total;
            }
        }

        private readonly IEnumerable<T> _enumeration;
        private readonly long _total;
        /// <summary>
        /// Shared by every enumeration of this instance, so two enumerations running at once would
        /// bump the same counter.
        /// </summary>
        private long _current;
        private readonly Action<ProgressInfo> _callback;

        public CallbackDecorator(IEnumerable<T> enumeration, long total, Action<ProgressInfo> callback)
        {
            _enumeration = enumeration;
            _total = total;
            _callback = callback;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Runs on the first MoveNext, because the iterator body is deferred until then.
            ResetProgress();

            foreach (T element in _enumeration)
            {
                yield return element;

                // Runs only when the consumer asks for the next element. If the consumer stops
                // after an element, that element's callback is skipped.
                IncrementInvokeCallback(element);
            }
        }

        private void IncrementInvokeCallback(T element)
        {
            _current++;

            // A null callback is allowed; counting still happens without any report.
            _callback?.Invoke(new ProgressInfo(_current, _total, element));
        }

        private void ResetProgress()
        {
            _current = 0;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
