// Stand-in for Equin.ApplicationFramework.BindingListView<T>: a sortable bindable view over a list whose items
// are ObjectView<T> wrappers; a grid binds its columns to T's properties through the view's ITypedList.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Equin.ApplicationFramework
{
    public class BindingListView<T> : BindingList<ObjectView<T>>, ITypedList
    {
        private static readonly PropertyDescriptorCollection ItemProperties = new PropertyDescriptorCollection(
            TypeDescriptor.GetProperties(typeof(T)).Cast<PropertyDescriptor>().Select(p => (PropertyDescriptor)new ObjectPropertyDescriptor(p)).ToArray());

        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        public BindingListView(IList<T> list)
            : base(list.Select(item => new ObjectView<T>(item)).ToList())
        {
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => _isSorted;
        protected override PropertyDescriptor SortPropertyCore => _sortProperty;
        protected override ListSortDirection SortDirectionCore => _sortDirection;

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            var comparer = Comparer<object>.Default;
            var sorted = Items.OrderBy(view => property.GetValue(view), comparer).ToList();
            if (direction == ListSortDirection.Descending)
                sorted.Reverse();
            Items.Clear();
            foreach (var view in sorted)
                Items.Add(view);
            _sortProperty = property;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the flag is cleared: the items keep their sorted order and no ListChanged event
            // is raised. The library's view, by contrast, returns to the source list's order.
            _isSorted = false;
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => ItemProperties;

        public string GetListName(PropertyDescriptor[] listAccessors) => typeof(T).Name;

        /// <summary>A property of T read and written through the ObjectView that wraps it.</summary>
        private class ObjectPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor _inner;

            public ObjectPropertyDescriptor(PropertyDescriptor inner) : base(inner) { _inner = inner; }

            public override Type ComponentType => typeof(ObjectView<T>);
            public override bool IsReadOnly => _inner.IsReadOnly;
            public override Type PropertyType => _inner.PropertyType;
            public override bool CanResetValue(object component) => false;
            public override object GetValue(object component) => _inner.GetValue(((ObjectView<T>)component).Object);
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) => _inner.SetValue(((ObjectView<T>)component).Object, value);
            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
