// Stand-in for DevExpress (not served by any registry): the grid's data controller, which sorts and groups the rows of a list source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public enum SummaryMode { AllRows, Selection, Mixed }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public CollectionChangeAction Action { get; }

        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>Row handles in display order: data rows are 0 and up, group rows are negative.</summary>
    public class VisibleIndexCollection : List<int>
    {
    }

    /// <summary>One key the rows are ordered by; grouped keys come first and make group rows.</summary>
    internal sealed class SortKey
    {
        public string FieldName;
        public ColumnSortOrder Order;
        public bool Grouped;
        /// <summary>A caller's own comparison of two list rows, or null to compare their values.</summary>
        public Func<int, int, object, object, int?> Custom;
    }

    internal sealed class GroupRow
    {
        public int Handle;
        public int Level;
        public string FieldName;
        public object Value;
        public bool Expanded;
        public int FirstDataHandle;
        public int DataCount;
        public readonly List<GroupRow> Children = new List<GroupRow>();
    }

    /// <summary>Finds the list behind a data source and the properties of its items.</summary>
    internal static class ListSource
    {
        public static IList GetList(object dataSource, string dataMember)
        {
            object source = dataSource;
            if (source is IListSource listSource) source = listSource.GetList();
            if (source != null && !string.IsNullOrEmpty(dataMember))
            {
                PropertyDescriptor member = (source is ITypedList typed ? typed.GetItemProperties(null) : TypeDescriptor.GetProperties(source)).Find(dataMember, true);
                object first = source is IList list && list.Count > 0 ? list[0] : source;
                if (member != null) source = member.GetValue(first);
                if (source is IListSource inner) source = inner.GetList();
            }
            if (source is IList result) return result;
            if (source is IEnumerable enumerable && !(source is string)) return enumerable.Cast<object>().ToList();
            return null;
        }

        public static PropertyDescriptorCollection GetItemProperties(IList list)
        {
            if (list == null) return PropertyDescriptorCollection.Empty;
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            Type itemType = list.GetType().GetInterfaces().Concat(new[] { list.GetType() })
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(t => t.GetGenericArguments()[0]).FirstOrDefault();
            if ((itemType == null || itemType == typeof(object)) && list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            return itemType == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(itemType);
        }
    }

    /// <summary>Reads rows and values from a data source, through its list and property descriptors.</summary>
    public abstract class BaseGridController : IDisposable
    {
        private object _dataSource;
        private string _dataMember = string.Empty;
        private IList _list;
        private PropertyDescriptorCollection _properties = PropertyDescriptorCollection.Empty;

        public object DataSource
        {
            get { return _dataSource; }
        }

        internal void SetDataSource(object dataSource, string dataMember)
        {
            if (_list is IBindingList oldBinding) oldBinding.ListChanged -= OnListChanged;
            _dataSource = dataSource;
            _dataMember = dataMember ?? string.Empty;
            _list = ListSource.GetList(dataSource, _dataMember);
            _properties = ListSource.GetItemProperties(_list);
            if (_list is IBindingList binding) binding.ListChanged += OnListChanged;
            Rebuild();
        }

        /// <summary>Raised after the rows were read again, so the view redraws.</summary>
        internal event EventHandler Changed;

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) Changed?.Invoke(this, EventArgs.Empty);
            else Rebuild();
        }

        internal IList List { get { return _list; } }

        internal PropertyDescriptorCollection Properties { get { return _properties; } }

        public int ListSourceRowCount { get { return _list?.Count ?? 0; } }

        internal object GetListRow(int listIndex)
        {
            return _list != null && listIndex >= 0 && listIndex < _list.Count ? _list[listIndex] : null;
        }

        internal object GetListValue(int listIndex, string fieldName)
        {
            object row = GetListRow(listIndex);
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            PropertyDescriptor property = _properties.Find(fieldName, true);
            if (property != null) return property.GetValue(row);
            return TypeDescriptor.GetProperties(row).Find(fieldName, true)?.GetValue(row);
        }

        internal void SetListValue(int listIndex, string fieldName, object value)
        {
            object row = GetListRow(listIndex);
            PropertyDescriptor property = row == null ? null : (_properties.Find(fieldName, true) ?? TypeDescriptor.GetProperties(row).Find(fieldName, true));
            if (property == null || property.IsReadOnly) return;
            if (value != null && !(value is DBNull))
            {
                Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (!target.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, target);
            }
            property.SetValue(row, value);
        }

        internal Type GetFieldType(string fieldName)
        {
            return _properties.Find(fieldName, true)?.PropertyType;
        }

        /// <summary>Reads the rows again and rebuilds the order, groups and visible rows.</summary>
        internal virtual void Rebuild()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            if (_list is IBindingList binding) binding.ListChanged -= OnListChanged;
        }
    }

    /// <summary>Orders the rows by the view's sort and group keys and lists the handles to show.</summary>
    public class CurrencyDataController : BaseGridController
    {
        private int[] _order = new int[0];
        private readonly List<GroupRow> _groups = new List<GroupRow>();
        private readonly List<GroupRow> _topGroups = new List<GroupRow>();
        private List<SortKey> _keys = new List<SortKey>();
        private readonly HashSet<object> _collapsed = new HashSet<object>();
        private bool _autoExpand = true;

        public VisibleIndexCollection VisibleIndexes { get; } = new VisibleIndexCollection();

        public int GroupedColumnCount { get { return _keys.Count(k => k.Grouped); } }

        /// <summary>Number of data rows, group rows left out.</summary>
        public int VisibleListSourceRowCount { get { return _order.Length; } }

        public bool IsGroupRowHandle(int rowHandle)
        {
            return rowHandle < 0 && rowHandle != int.MinValue && -rowHandle - 1 < _groups.Count;
        }

        public object GetGroupRowValue(int rowHandle)
        {
            return IsGroupRowHandle(rowHandle) ? _groups[-rowHandle - 1].Value : null;
        }

        internal GroupRow GetGroup(int rowHandle)
        {
            return IsGroupRowHandle(rowHandle) ? _groups[-rowHandle - 1] : null;
        }

        internal void SetKeys(IEnumerable<SortKey> keys, bool autoExpandGroups)
        {
            _keys = keys.ToList();
            _autoExpand = autoExpandGroups;
            Rebuild();
        }

        internal int GetListIndex(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _order.Length ? _order[rowHandle] : -1;
        }

        internal int GetRowHandle(int listIndex)
        {
            return Array.IndexOf(_order, listIndex);
        }

        internal object GetRow(int rowHandle) { return GetListRow(GetListIndex(rowHandle)); }

        internal object GetValue(int rowHandle, string fieldName)
        {
            GroupRow group = GetGroup(rowHandle);
            if (group != null) return group.FieldName == fieldName ? group.Value : null;
            return GetListValue(GetListIndex(rowHandle), fieldName);
        }

        internal void SetValue(int rowHandle, string fieldName, object value)
        {
            SetListValue(GetListIndex(rowHandle), fieldName, value);
        }

        internal bool IsExpanded(int rowHandle)
        {
            GroupRow group = GetGroup(rowHandle);
            return group != null && group.Expanded;
        }

        internal void SetExpanded(int rowHandle, bool expanded, bool recursive)
        {
            GroupRow group = GetGroup(rowHandle);
            if (group == null) return;
            SetExpanded(group, expanded, recursive);
            BuildVisibleIndexes();
        }

        internal void SetAllExpanded(bool expanded)
        {
            foreach (GroupRow group in _groups) SetExpanded(group, expanded, false);
            BuildVisibleIndexes();
        }

        private void SetExpanded(GroupRow group, bool expanded, bool recursive)
        {
            group.Expanded = expanded;
            object key = GroupKey(group);
            if (expanded) _collapsed.Remove(key); else _collapsed.Add(key);
            if (recursive) foreach (GroupRow child in group.Children) SetExpanded(child, expanded, true);
        }

        private static object GroupKey(GroupRow group)
        {
            return Tuple.Create(group.Level, group.FieldName, group.Value ?? DBNull.Value);
        }

        /// <summary>Data row handles under a group row, in display order.</summary>
        internal IEnumerable<int> GetDataHandles(int groupHandle)
        {
            GroupRow group = GetGroup(groupHandle);
            if (group == null) return Enumerable.Empty<int>();
            return Enumerable.Range(group.FirstDataHandle, group.DataCount);
        }

        internal override void Rebuild()
        {
            int count = ListSourceRowCount;
            List<int> order = Enumerable.Range(0, count).ToList();
            if (_keys.Count > 0)
            {
                object[][] values = _keys.Select(k => order.Select(i => GetListValue(i, k.FieldName)).ToArray()).ToArray();
                // List<T>.Sort is not stable; ties fall back to the list position.
                order.Sort((a, b) =>
                {
                    for (int k = 0; k < _keys.Count; k++)
                    {
                        SortKey key = _keys[k];
                        int? custom = key.Custom?.Invoke(a, b, values[k][a], values[k][b]);
                        int result = custom ?? CompareValues(values[k][a], values[k][b]);
                        if (key.Order == ColumnSortOrder.Descending && custom == null) result = -result;
                        if (result != 0) return result;
                    }
                    return a.CompareTo(b);
                });
            }
            _order = order.ToArray();
            BuildGroups();
            BuildVisibleIndexes();
            base.Rebuild();
        }

        private void BuildGroups()
        {
            _groups.Clear();
            _topGroups.Clear();
            List<SortKey> grouped = _keys.Where(k => k.Grouped).ToList();
            if (grouped.Count == 0) return;
            BuildGroups(grouped, 0, 0, _order.Length, _topGroups);
        }

        private void BuildGroups(List<SortKey> grouped, int level, int start, int end, List<GroupRow> target)
        {
            string field = grouped[level].FieldName;
            int i = start;
            while (i < end)
            {
                object value = GetListValue(_order[i], field);
                int j = i + 1;
                while (j < end && Equals(GetListValue(_order[j], field), value)) j++;
                GroupRow group = new GroupRow
                {
                    Handle = -(_groups.Count + 1), Level = level, FieldName = field, Value = value,
                    FirstDataHandle = i, DataCount = j - i
                };
                group.Expanded = !_collapsed.Contains(GroupKey(group)) && _autoExpand;
                _groups.Add(group);
                target.Add(group);
                if (level + 1 < grouped.Count) BuildGroups(grouped, level + 1, i, j, group.Children);
                i = j;
            }
        }

        /// <summary>Fills <see cref="VisibleIndexes"/> with the handles to show, group rows before their rows.</summary>
        protected virtual void BuildVisibleIndexes()
        {
            VisibleIndexes.Clear();
            if (_topGroups.Count == 0)
            {
                for (int handle = 0; handle < _order.Length; handle++) VisibleIndexes.Add(handle);
                return;
            }
            foreach (GroupRow group in _topGroups) AddVisible(group);
        }

        internal void RebuildVisibleIndexes() { BuildVisibleIndexes(); }

        private void AddVisible(GroupRow group)
        {
            VisibleIndexes.Add(group.Handle);
            if (!group.Expanded) return;
            if (group.Children.Count > 0)
            {
                foreach (GroupRow child in group.Children) AddVisible(child);
                return;
            }
            for (int handle = group.FirstDataHandle; handle < group.FirstDataHandle + group.DataCount; handle++)
                VisibleIndexes.Add(handle);
        }

        internal static int CompareValues(object x, object y)
        {
            if (x is DBNull) x = null;
            if (y is DBNull) y = null;
            if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
            if (x is IComparable comparable && x.GetType() == y.GetType()) return comparable.CompareTo(y);
            if (x is IConvertible && y is IConvertible && IsNumber(x) && IsNumber(y))
                return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }
    }
}
