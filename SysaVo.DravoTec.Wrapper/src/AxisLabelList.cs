/*
 * Adapts a LabelCollection to ILabelList by treating each string label as its own item, so the
 * collection base needs no wrapper objects and edits go straight to the collection held in
 * m_object.
 */
using System;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    class AxisLabelList : RefBaseDisplayCollection<LabelCollection, string, string>, ILabelList
    {
        public AxisLabelList(LabelCollection collection)
            : base(collection)
        {
        }

        /// <summary>
        /// A label is its own wrapped item.
        /// </summary>
        internal override string CreateItem(string str)
        {
            return str;
        }

        /// <summary>
        /// Appends an empty label to the collection and hands that same empty string back as the
        /// new item.
        /// </summary>
        protected override string AddWrappedItem()
        {
            string item = string.Empty;
            this.m_object.Add(item);
            return item;
        }

        public void Add(string item)
        {
            this.m_object.Add(item);
        }

        public bool Contains(string item)
        {
            return m_object.Contains(item);
        }

        public void Insert(int index, string item)
        {
            m_object.Insert(index, item);
        }

        /// <summary>
        /// Reads go through the base class indexer, while writes replace the label directly in the
        /// collection.
        /// </summary>
        public override string this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                m_object[index] = value;
            }
        }
    }
}
