/*
 * Resolves a typed, named property of one named view inside whichever snapshot the manager has
 * active, and creates the view and the property on first access. Nothing is cached: each read of
 * Property walks the active snapshot again, so a swapped snapshot is picked up at once.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    public class ViewPropertyProvider<T>:IViewPropertyProvider<T> where T : ViewProperty, new()
    {
        readonly string _propertyName;
        readonly IViewSnapshotManager _manager;
        readonly string _viewName;

        public ViewPropertyProvider(IViewSnapshotManager manager, string viewName, string propertyName)
        {
            _manager = manager;
            _viewName = viewName;
            _propertyName = propertyName;
        }

        public string PropertyName
        {
            get {return _propertyName;}
        }

        public IViewSnapshotManager Manager
        {
            get {return _manager;}
        }

        public string ViewName
        {
            get {return _viewName;}
        }

        public ViewSnapshot ActiveSnapshot
        {
            get 
            { 
                return _manager.ActiveSnapshot;
            }
        }

        public ViewInfo ActiveView
        {
            get
            {
                return GetActiveView();
            }
        }

        public T Property
        {
            get
            {
                return GetActiveProperty();
            }
        }

        /// <summary>
        /// Returns view of the snapshot
        /// </summary>
        protected virtual ViewInfo GetActiveView()
        {
            // Returns null only when there is no active snapshot; a missing view is added to the
            // snapshot, so this getter changes the snapshot it reads.
            var activeSnapshot = ActiveSnapshot;

            if (activeSnapshot == null)
            {
                return null;
            }
            
            foreach (var view in activeSnapshot.Views)
            {
                if (view.Name == ViewName)
                {
                    return view;
                }
            }

            var temp = new ViewInfo {Name = ViewName};
            activeSnapshot.Views.Add(temp);
            return temp;
        }

        /// <summary>
        /// Returns properties from a specified view
        /// </summary>
        protected virtual T GetActiveProperty()
        {
            var activeView = ActiveView;

            // A null snapshot gives a null property.
            if (activeView == null)
            {
                return null;
            }

            // A match needs both the type and the name; a property with the right name but another
            // type is passed over, and a second one is added beside it.
            foreach (var p in activeView.Properties)
            {
                if (p is T && p.Name == PropertyName)
                {
                    return (T)p;
                }
            }

            var temp = new T {Name = PropertyName};
            activeView.Properties.Add(temp);
            return temp;
        }
    }
}
