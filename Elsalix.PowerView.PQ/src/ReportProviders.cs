/*
 * Provides list types with filter, find and sort helpers over measurements and over items that
 * expose quantity and unit metadata. Filters and sorts build and return new lists that hold the
 * same elements and leave the source untouched, while Append and ExecuteForAll act on the list
 * itself. Find methods return the first match in list order, or null or default(T) when nothing
 * matches, instead of throwing. SmartQUList extends SmartQIList and redeclares several of its
 * methods so they return SmartQUList.
 */
using Elsalix.PowerView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Measurements may lack a ParentChannel; most filters and finds here skip such items, since
    /// they carry no quantity information to test.
    /// </summary>
    public class SmartPQMList : List<PQMeasurement>
    {
        /// <summary>
        /// The copy constructors add the source's items one by one in enumeration order; the
        /// measurements themselves are shared between both lists.
        /// </summary>
        public SmartPQMList(System.Collections.ObjectModel.Collection<PQMeasurement> other)
        {
            foreach (var elem in other)
            {
                Add(elem);
            }
        }
        public SmartPQMList(IEnumerable<PQMeasurement> other)
        {
            foreach (var elem in other)
            {
                Add(elem);
            }
        }
        public SmartPQMList(SmartPQMList other)
        {
            foreach (var elem in other)
            {
                Add(elem);
            }
        }
        public SmartPQMList()
        {
        }
        /// <summary>
        /// Deferred: the projection runs each time the result is enumerated, over the list's
        /// contents at that moment.
        /// </summary>
        public IEnumerable<TTarget> Project<TTarget>(Func<PQMeasurement, TTarget> func)
        {
            return this.Select(func);
        }
        /// <summary>
        /// Unlike the other filters, an item without a ParentChannel is kept when its interval type
        /// alone matches. With a channel both predicates must hold, and the interval predicate is
        /// not called once the channel predicate fails.
        /// </summary>
        public SmartPQMList FilterByQuantityInterval(Predicate<QuantityInfo> channelCriteriaMatch, Predicate<IntervalType> measurementCriteriaMatch)
        {
            var smartPQMList = new SmartPQMList();
            foreach (PQMeasurement measurement in this)
            {
                if (measurement.ParentChannel != null)
                {
                    if (channelCriteriaMatch(measurement.ParentChannel.QuantityInfo) && measurementCriteriaMatch(measurement.IntervalType))
                    {
                        smartPQMList.Add(measurement);
                    }
                }
                else
                {
                    if (measurementCriteriaMatch(measurement.IntervalType))
                    {
                        smartPQMList.Add(measurement);
                    }
                }
            }
            return smartPQMList;
        }

        /// <summary>
        /// Items without a ParentChannel are dropped without calling the predicate.
        /// </summary>
        public SmartPQMList FilterByQuantity(Predicate<QuantityInfo> channelCriteriaMatch)
        {
            var result = new SmartPQMList();
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (channelCriteriaMatch(m.ParentChannel.QuantityInfo))
                    {
                        result.Add(m);
                    }
                }
            }
            return result;
        }

        public SmartPQMList FilterByQuantity(QuantityType quantityType)
        {
            var result = new SmartPQMList();
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (m.ParentChannel.QuantityInfo.QuantityType == quantityType)
                    {
                        result.Add(m);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The break adds each item at most once even if its type appears several times in the
        /// arguments; an empty type list yields an empty result.
        /// </summary>
        public SmartPQMList FilterByQuantity(params QuantityType[] quantityTypeList)
        {
            var result = new SmartPQMList();
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    QuantityType mQ = m.ParentChannel.QuantityInfo.QuantityType;
                    foreach (QuantityType im in quantityTypeList)
                    {
                        if (im == mQ)
                        {
                            result.Add(m);
                            break;
                        }
                    }
                }
            }
            return result;
        }

        public SmartPQMList FilterByQuantityPhase(QuantityType quantityType, PhaseType phaseType)
        {
            var result = new SmartPQMList();
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (m.ParentChannel.QuantityInfo.QuantityType == quantityType && m.ParentChannel.QuantityInfo.PhaseType == phaseType)
                    {
                        result.Add(m);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first item in list order whose channel has this type, or null; the FindBy
        /// methods below follow the same rule with their own criteria.
        /// </summary>
        public PQMeasurement FindByQuantity(QuantityType quantityType)
        {
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (m.ParentChannel.QuantityInfo.QuantityType == quantityType)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the phase number is compared, so the first item of any quantity type on that phase
        /// is returned.
        /// </summary>
        public PQMeasurement FindByPhase(int phaseNumber)
        {
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (m.ParentChannel.QuantityInfo.PhaseNumber == phaseNumber)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        public PQMeasurement FindByQuantityPhase(QuantityType quantityType, PhaseType phaseType)
        {
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (m.ParentChannel.QuantityInfo.QuantityType == quantityType && m.ParentChannel.QuantityInfo.PhaseType == phaseType)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        public SmartPQMList FilterByPhase(int phaseNumber)
        {
            var result = new SmartPQMList();
            foreach (PQMeasurement m in this)
            {
                if (m.ParentChannel != null)
                {
                    if (m.ParentChannel.QuantityInfo.PhaseNumber == phaseNumber)
                    {
                        result.Add(m);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// The callback must not add or remove items, because List enumeration throws
        /// InvalidOperationException after a change.
        /// </summary>
        public void ExecuteForAll(Action<PQMeasurement> code)
        {
            foreach (PQMeasurement m in this)
            {
                code(m);
            }
        }
        /// <summary>
        /// Builds a new list on every read, so a caller that fills it affects no other caller.
        /// </summary>
        public static SmartPQMList Empty => new SmartPQMList();

        /// <summary>
        /// FindAny and First behave the same way: the item at index 0, or null on an empty list.
        /// </summary>
        public PQMeasurement FindAny()
        {
            if (Count > 0)
                return this[0];
            return null;
        }
      


    
        /// <summary>
        /// As instance methods, First and Last win over LINQ's parameterless Enumerable.First and
        /// Last when called on this type, and they return null on an empty list instead of
        /// throwing.
        /// </summary>
        public PQMeasurement First()
        {
            if (Count > 0)
                return this[0];
            return null;
        }

        public PQMeasurement Last()
        {
            if (Count > 0)
                return this[Count - 1];
            return null;
        }
    }

    /// <summary>
    /// Needs only QuantityInfo from its items; its finds return default(T), which is null for
    /// reference types, when nothing matches.
    /// </summary>
    public class SmartQIList<T> : List<T> where T : ISupportQuantityInfo
    {
        public SmartQIList<T> FilterByQuantity(Predicate<QuantityInfo> match)
        {
            var result = new SmartQIList<T>();
            foreach (T i in this)
            {
                if (match(i.QuantityInfo))
                    result.Add(i);
            }
            return result;
        }

        /// <summary>
        /// True when each listed type occurs at least once, and true with no arguments; each type
        /// may cost a full scan through FindFirstOrDefault.
        /// </summary>
        public bool ContainsAllQuantities(params QuantityType[] matches)
        {
            foreach (QuantityType q in matches)
            {
                if (FindFirstOrDefault(q) == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The match test is a linear Contains over a copy of the arguments, so the cost grows with
        /// items times listed types.
        /// </summary>
        public SmartQIList<T> FilterByQuantity(params QuantityType[] matches)
        {
            var result = new SmartQIList<T>();
            List<QuantityType> qList = new List<QuantityType>(matches);
            foreach (T i in this)
            {
                 if (qList.Contains(i.QuantityInfo.QuantityType))
                    result.Add(i);
            }
            return result;
        }

        /// <summary>
        /// Returns the first item whatever its quantity, or default(T) when the list is empty.
        /// </summary>
        public T FindFirstOrDefault()
        {
            if (Count <= 0)
                return default(T);
            return this[0];
        }
        /// <summary>
        /// Returns the first item in list order whose type is any of the listed ones.
        /// </summary>
        public T FindFirstOrDefault(params QuantityType[] matches)
        {
            List<QuantityType> qList = new List<QuantityType>(matches);
            foreach (T i in this)
            {
                if (qList.Contains(i.QuantityInfo.QuantityType))
                {
                    return i;
                }
            }
            return default(T);
        }
        public T FindFirstOrDefault(Predicate<QuantityInfo> match)
        {
            foreach (T i in this)
            {
                if (match(i.QuantityInfo))
                {
                    return i;
                }
            }
            return default(T);
        }


        public SmartQIList<T> FilterByPhase(int phaseNo)
        {
            var result = new SmartQIList<T>();
            foreach (T i in this)
            {
                if (i.QuantityInfo.PhaseNumber == phaseNo)
                    result.Add(i);
            }
            return result;
        }
        /// <summary>
        /// Returns nothing here, whereas the SmartQUList version returns the list so calls can be
        /// chained.
        /// </summary>
        public void ExecuteForAll(Action<T> code)
        {
            foreach (T elem in this)
            {
                code(elem);
            }
        }
        /// <summary>
        /// Like SmartPQMList.Empty, this builds a fresh list on every read.
        /// </summary>
        public static SmartQIList<T> Empty => new SmartQIList<T>();
        
        public T First()
        {
            if (Count > 0)
                return this[0];
            return default(T);
        }

     

        public T FindAny()
        {
            if (Count > 0)
                return this[0];
            return default(T);
        }
    }
    /// <summary>
    /// Smart QuantityInfo AND UnitLIst
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SmartQUList<T> : SmartQIList<T> where T : ISupportQuantityUnit
    {
        /// <summary>
        /// Shallow copy: a new list with the same items in the same order; every sort method works
        /// on such a copy.
        /// </summary>
        public SmartQUList<T> Clone()
        {
            return new SmartQUList<T>(this);
        }

        /// <summary>
        /// Generates the sub list by specified match over the QuantityInfo and UnitInfo
        /// </summary>
        public SmartQUList<T> FilterByQuantityUnit(Predicate<QuantityInfo> matchByQuantity, Predicate<UnitInfo> matchByUnit)
        {
            // The unit predicate runs only for items whose quantity already matched, because &&
            // short-circuits.
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (matchByQuantity(i.QuantityInfo) && matchByUnit(i.UnitInfo))
                {
                    result.Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Redeclares the base filter so it returns SmartQUList; called through a SmartQIList
        /// reference, the base version runs and returns a SmartQIList.
        /// </summary>
        public SmartQUList<T> FilterByQuantity(Predicate<QuantityInfo> match)
        {
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (match(i.QuantityInfo))
                {
                    result.Add(i);
                }
            }
            return result;
        }

        public SmartQUList<T> FilterByQuantity(QuantityType match)
        {
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (i.QuantityInfo.QuantityType == match)
                    result.Add(i);
            }
            return result;
        }
        public SmartQUList<T> FilterByQuantity(params QuantityType[] matches)
        {
            var result = new SmartQUList<T>();
            List<QuantityType> qList = new List<QuantityType>(matches);
            foreach (T i in this)
            {
                if (qList.Contains(i.QuantityInfo.QuantityType))
                    result.Add(i);

            }
            return result;
        }
        public SmartQUList<T> FilterByUnit(Predicate<UnitInfo> match)
        {
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (match(i.UnitInfo))
                {
                    result.Add(i);
                }
            }
            return result;
        }

        public SmartQUList<T> FilterByPhase(int phaseNo)
        {
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (i.QuantityInfo.PhaseNumber == phaseNo)
                    result.Add(i);
            }
            return result;
        }

        /// <summary>
        /// Tests quantity type and phase type together; FilterByQuantityPhase below applies exactly
        /// the same test.
        /// </summary>
        public SmartQUList<T> FilterByQuantityPhaseType(QuantityType match, PhaseType phaseType)
        {
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (i.QuantityInfo.QuantityType == match 
                    && i.QuantityInfo.PhaseType == phaseType)
                {
                    result.Add(i);
                }
            }
            return result;
        }

        public SmartQUList<T> FilterByQuantityPhase(QuantityType quantityType, PhaseType phaseType)
        {
            var result = new SmartQUList<T>();
            foreach (T i in this)
            {
                if (i.QuantityInfo.QuantityType == quantityType
                    && i.QuantityInfo.PhaseType == phaseType)
                {
                    result.Add(i);
                }
            }
            return result;
        }

        public T FindQuantityUnit(Predicate<QuantityInfo> matchByQuantity, Predicate<UnitInfo> matchByUnit)
        {
            foreach (T i in this)
            {
                if (matchByQuantity(i.QuantityInfo) && matchByUnit(i.UnitInfo))
                {
                    return i;
                }
            }
            return default(T);
        }
        public T FindByQuantity(Predicate<QuantityInfo> match)
        {
            foreach (T i in this)
            {
                if (match(i.QuantityInfo))
                {
                    return i;
                }
            }
            return default(T);
        }
        public T FindByQuantity(QuantityType match)
        {
            foreach (T i in this)
            {
                if (i.QuantityInfo.QuantityType == match)
                {
                    return i;
                }
            }
            return default(T);
        }
        /// <summary>
        /// Matches on phase number, while FindByQuantityPhaseType below matches on phase type.
        /// </summary>
        public T FindByQuantityPhase(QuantityType match, int phaseNo)
        {
            foreach (T i in this)
            {
                if (i.QuantityInfo.QuantityType == match && i.QuantityInfo.PhaseNumber == phaseNo)
                {
                    return i;
                }
            }
            return default(T);
        }
        public T FindByQuantityPhaseType(QuantityType match, PhaseType phaseType)
        {
            foreach (T i in this)
            {
                if (i.QuantityInfo.QuantityType == match && i.QuantityInfo.PhaseType == phaseType)
                {
                    return i;
                }
            }
            return default(T);
        }
        public T FindByPhase(int phaseNo)
        {
            foreach (T i in this)
            {
                if (i.QuantityInfo.PhaseNumber == phaseNo)
                {
                    return i;
                }
            }
            return default(T);
        }


        public T FindByUnit(Predicate<UnitInfo> match)
        {
            foreach (T i in this)
            {
                if (match(i.UnitInfo))
                {
                    return i;
                }
            }
            return default(T);
        }
        /// <summary>
        /// Chooses where the neutral, phase number 0, lands relative to phases 1 to 3 in
        /// SortByPhase.
        /// </summary>
        public enum PhaseOrder
        {
            NeutralFirst,
            NeutralLast
        }

        /// <summary>
        /// Sorts and returns a clone, leaving this list unchanged. E.g. phase numbers 0, 2, 1, 3
        /// give 1, 2, 3, 0 with NeutralLast and 0, 1, 2, 3 with NeutralFirst. List.Sort is
        /// unstable, so items with equal phase numbers may swap places.
        /// </summary>
        public SmartQUList<T> SortByPhase(PhaseOrder phaseOrder)
        {
            SmartQUList<T> clone = Clone();
            clone.Sort((a, b) =>
            {
                int x = a.QuantityInfo.PhaseNumber, y = b.QuantityInfo.PhaseNumber;
                if (x == 0 && phaseOrder == PhaseOrder.NeutralLast)
                    x = 4; // so it is sorted at the end (L4 is surely invalid quantity, so the result will be the same)
                if (y == 0 && phaseOrder == PhaseOrder.NeutralLast)
                    y = 4;
                return x - y;
            });
            return clone;
        }

        /// <summary>
        /// Same order as NeutralFirst: plain ascending phase number, on a clone.
        /// </summary>
        public SmartQUList<T> SortByPhase()
        {
            SmartQUList<T> clone = Clone();
            clone.Sort((a, b) => a.QuantityInfo.PhaseNumber - b.QuantityInfo.PhaseNumber);
            return clone;
        }
        /// <summary>
        /// Both SortBy overloads sort a clone; the second applies the comparison to the items'
        /// QuantityInfo rather than the items.
        /// </summary>
        public SmartQUList<T> SortBy(Comparison<T> comparison)
        {
            SmartQUList<T>  clone = Clone();
            clone.Sort(comparison);
            return clone;
        }
        public SmartQUList<T> SortBy(Comparison<QuantityInfo> comparison)
        {
            SmartQUList<T> clone = Clone();
            clone.Sort((a, b) => comparison(a.QuantityInfo, b.QuantityInfo));
            return clone;
        }
        /// <summary>
        /// Ascending harmonic number on a clone, e.g. harmonics 5, 1, 3 come back as 1, 3, 5.
        /// </summary>
        public SmartQUList<T> SortByHarmonicNumber()
        {
            SmartQUList<T> clone = Clone();
            clone.Sort((a, b) => a.QuantityInfo.HarmonicNumber - b.QuantityInfo.HarmonicNumber);
            return clone;
        }
        /// <summary>
        /// Runs the action on each item in order and returns this same list, not a copy.
        /// </summary>
        public SmartQUList<T> ExecuteForAll(Action<T> code)
        {
            foreach (T elem in this)
            {
                code(elem);
            }
            return this;
        }
        public static SmartQUList<T> Empty => new SmartQUList<T>();

        public SmartQUList()
        {
        }
        /// <summary>
        /// Copies items from any sequence in enumeration order; Clone and CreateFrom build on this
        /// constructor.
        /// </summary>
        public SmartQUList(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Adds to this list in place and returns it, unlike the filters and sorts, which return
        /// new lists.
        /// </summary>
        public SmartQUList<T> Append(IEnumerable<T> other)
        {
            AddRange(other);
            return this;
        }
        /// <summary>
        /// Eager: the projection runs once per item right away, and the result is a plain List in
        /// the same order.
        /// </summary>
        public List<Tother> CreateList<Tother>(Func<T, Tother> projection)
        {
            List<Tother> result = new List<Tother>();
            foreach (T inst in this)
            {
                result.Add(projection(inst));
            }
            return result;
        }

        /// <summary>
        /// Groups items by the projected key, and each group keeps the items' relative order. A
        /// null key makes Dictionary throw ArgumentNullException, and keys compare by the key
        /// type's default equality. As an instance method it is chosen over LINQ's GroupBy for this
        /// type.
        /// </summary>
        public Dictionary<Tgroup, SmartQUList<T>> GroupBy<Tgroup>(Func<T, Tgroup> groupProjection)
        {
            Dictionary<Tgroup, SmartQUList<T>> dict = new Dictionary<Tgroup, SmartQUList<T>>();
            foreach (T elem in this) 
            {
                Tgroup groupId = groupProjection(elem);
                SmartQUList<T> gr = null;
                if (!dict.TryGetValue(groupId, out gr))
                {
                    gr = new SmartQUList<T>();
                    dict.Add(groupId, gr);
                }
                gr.Add(elem);
            }
            return dict;
        }

        /// <summary>
        /// Skips null items and returns the first non-null one, or default(T) when every item is
        /// null or the list is empty.
        /// </summary>
        public T FindFirstNonNull()
        {
            foreach (T elem in this)
            {
                if (elem != null)
                    return elem;
            }
            return default(T);
        }

        /// <summary>
        /// Keeps the first occurrence of each item in list order and judges duplicates by T's
        /// Equals and GetHashCode; a null item makes the dictionary throw ArgumentNullException.
        /// </summary>
        public SmartQUList<T> Distinct()
        {
            SmartQUList<T> result = new SmartQUList<T>();
            Dictionary<T, object> dict = new Dictionary<T, object>();
            foreach (T elem in this)
            {
                if (!dict.ContainsKey(elem))
                {
                    result.Add(elem);
                    dict[elem] = null;
                }
            }
            return result;
        }
        /// <summary>
        /// Quadratic: each item is compared with every item kept so far, as comparison(candidate,
        /// kept), and is kept only when none matches. E.g. comparing by phase number, items on
        /// phases 1, 2, 1 keep the first two.
        /// </summary>
        public SmartQUList<T> Distinct(Func<T, T, bool> comparison)
        {
            SmartQUList<T> result = new SmartQUList<T>();
            foreach (T elem in this)
            {
                bool found = false;
                foreach (T res in result)
                {
                    if (comparison(elem, res))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    result.Add(elem);
            }
            return result;
        }

        /// <summary>
        /// Returns the argument itself when it already is a SmartQUList, so later changes to the
        /// result change the caller's list; any other sequence is copied.
        /// </summary>
        internal static SmartQUList<T> CreateFrom(IEnumerable<T> results)
        {
            if (results is SmartQUList<T>)
            {
                return (SmartQUList<T>)results;
            }
            return new SmartQUList<T>(results);
        }
    }
}
