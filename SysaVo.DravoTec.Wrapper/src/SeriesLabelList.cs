/*
 * Presents the text of a chart's series as a label list, where each label is one
 * SeriesAttributes.Text and Count is the number of series. Indexing past the end grows the chart's
 * series count first, and Add and Insert create new series carrying the text. Lookups, copies and
 * enumeration work on a fresh snapshot list built by GetList.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
    class SeriesLabelList : ILabelList
    {
        private global::DravoTec.WinForms.Chart m_chart;

        public SeriesLabelList(global::DravoTec.WinForms.Chart chart)
        {
            this.m_chart = chart;
        }

        /// <summary>
        /// Grows the series count to index + 1 when the index is past the last series.
        /// </summary>
        private void CreateSeries(int index)
        {
            if (m_chart.Data.Series <= index)
                m_chart.Data.Series = index + 1;
        }

        private List<string> GetList()
        {
            List<string> list = new List<string>(m_chart.Series.Count);
            foreach (global::DravoTec.WinForms.SeriesAttributes attributes in m_chart.Series)
            {
                list.Add(attributes.Text);
            }
            return list;
        }

        private global::DravoTec.WinForms.SeriesAttributes CreateAttributes(string text)
        {
            global::DravoTec.WinForms.SeriesAttributes attributes = new global::DravoTec.WinForms.SeriesAttributes();
            attributes.Text = text;
            return attributes;
        }

        public string this[int index]
        {
            get
            {
                // Reading also grows the chart: for a chart with 2 series, reading index 4 first
                // raises Data.Series to 5.
                CreateSeries(index);
                return m_chart.Series[index].Text;
            }
            set
            {
                CreateSeries(index);
                m_chart.Series[index].Text = value;
            }
        }

        public void CopyTo(Array array, int index)
        {
            // The target must be a string array, or the cast throws InvalidCastException.
            GetList().CopyTo((string[])array, index);
        }

        public int Count
        {
            get
            {
                return m_chart.Series.Count;
            }
        }

        public void Add(string item)
        {
            this.m_chart.Series.Add(CreateAttributes(item));
        }

        public bool Contains(string item)
        {
            return GetList().Contains(item);
        }

        public void Insert(int index, string item)
        {
            m_chart.Series.Insert(index, CreateAttributes(item));
        }

        public void RemoveAt(int index)
        {
            // Blanks the series' text and leaves the series in place, so Count does not change.
            m_chart.Series[index].Text = string.Empty;
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get 
            {
                return null;
            }
        }
        public IEnumerator GetEnumerator()
        {
            // Enumerates a snapshot, so changes to the series made during the loop are not seen.
            return GetList().GetEnumerator();
        }
    }
}
