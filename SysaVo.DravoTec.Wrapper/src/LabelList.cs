/*
 * Public facade over an ILabelList, such as an AxisLabelList or a SeriesLabelList, that forwards
 * every indexer, list and collection member unchanged to the list given at construction. The
 * constructor is internal, so only this assembly picks the underlying list, and it stores the
 * reference without a null check. Bounds, duplicates and missing items behave as the underlying
 * list decides.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SysaVo.DravoTec.Wrapper
{
    public class LabelList : ILabelList
    {
        /// <summary>
        /// Set once by the constructor and never replaced.
        /// </summary>
        private ILabelList m_list;

        internal LabelList(ILabelList list)
        {
            m_list = list;
        }

        public string this[int index]
        {
            get
            {
                return m_list[index];
            }
            set
            {
                m_list[index] = value;
            }
        }

        public void Add(string item)
        {
            m_list.Add(item);
        }

        public bool Contains(string item)
        {
            return m_list.Contains(item);
        }

        public void Insert(int index, string item)
        {
            m_list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            m_list.RemoveAt(index);
        }

        public void CopyTo(Array array, int index)
        {
            m_list.CopyTo(array, index);
        }

        public int Count
        {
            get 
            {
                return m_list.Count;
            }
        }

        public bool IsSynchronized
        {
            get 
            {
                return m_list.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get 
            {
                return m_list.SyncRoot;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
