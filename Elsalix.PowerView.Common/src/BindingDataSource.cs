/*
 * Fluent entry point that pairs one data source object with its targets: To or OneWay picks the
 * targets and returns an IBindingTargets, and its Using(IBindingInfo) asks the info for one
 * controller per target, binds that controller at once and records it in the owner's controller
 * list. Clear later unbinds every recorded controller. Components get WinForms Binding objects,
 * while IBindingTarget entries go through the info's other GetController overload. Each target
 * collection is also kept in a private list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common {
    public class BindingDataSource {
        private readonly object _dataSource;

        protected object DataSource { get { return _dataSource; } }
        protected List<IBindingController> Controllers { get { return _controllers; } }

        private readonly List<IBindingController> _controllers = new List<IBindingController>();
        private readonly List<IBindingTargets> _targets = new List<IBindingTargets>();

        public BindingDataSource(object dataSource) {
            this._dataSource = dataSource;
        }

        /// <summary>
        /// The loop builds a debug line of control names, using ToString for anything that is not a
        /// Control, each followed by ", "; for example, text boxes named a and b give "a, b, ". The
        /// sequence is enumerated here and again when Using runs, so a lazy sequence is evaluated
        /// twice.
        /// </summary>
        public IBindingTargets To(IEnumerable<IBindableComponent> components) {
            var sb = new StringBuilder();
            foreach (var item in components) {
                if (item is Control)
                    sb.Append((item as Control).Name);
                else
                    sb.Append(item.ToString());
                sb.Append(", ");
            }

            Log.DebugWriteLine(this, "Binding to ", sb.ToString());

            var targets = new BindingComponentCollection(this, components);
            _targets.Add(targets);
            return targets;
        }

        public IBindingTargets To(params IBindableComponent[] components) {
            var sb = new StringBuilder();
            foreach (var item in components) {
                if (item is Control)
                    sb.Append((item as Control).Name);
                else
                    sb.Append(item.ToString());
                sb.Append(", ");
            }

            Log.DebugWriteLine(this, "Binding to ", sb.ToString());

            var targets = new BindingComponentCollection(this, components);
            _targets.Add(targets);
            return targets;
        }

        /// <summary>
        /// Each component is wrapped in a SimpleBindingTarget inside a SyncBindingTarget before the
        /// array is handed to To, so the caller gets back the same kind of IBindingTargets as the
        /// other overloads.
        /// </summary>
        public IBindingTargets OneWay(params IBindableComponent[] components) {
            var targets = from c in components.From() select new SyncBindingTarget(new SimpleBindingTarget(c));
            return To(targets.ToArray());
        }

        public IBindingTargets To(params IBindingTarget[] targets) {
            var list = new BindingTargetCollection(this, targets);
            _targets.Add(list);
            return list;
        }

        /// <summary>
        /// Unbinds and forgets only the recorded controllers; the target list is left as it is, so
        /// an earlier IBindingTargets can still call Using and add new controllers after Clear.
        /// </summary>
        public void Clear() {
            foreach (var item in _controllers) {
                item.RemoveBinding();
            }
            _controllers.Clear();
        }

        // helper classes

        public class BindingComponentCollection : IBindingTargets {
            private readonly BindingDataSource _bindingSource;
            private readonly IEnumerable<IBindableComponent> _components;

            public BindingComponentCollection(BindingDataSource bindSource, IEnumerable<IBindableComponent> components) {
                _bindingSource = bindSource;
                _components = components;
            }

            public BindingDataSource Using(IBindingInfo info) {
                foreach (var item in _components) {
                    // Each controller is bound as soon as it is created and only then recorded, so
                    // by the time Using returns every component is already live and Clear can find
                    // it.
                    var controller = info.GetController(item, _bindingSource._dataSource);
                    controller.Bind();
                    _bindingSource._controllers.Add(controller);
                }
                return _bindingSource;
            }
        }

        public class BindingTargetCollection : IBindingTargets {
            private readonly BindingDataSource _bindingSource;
            private readonly IEnumerable<IBindingTarget> _targets;
            
            public BindingTargetCollection(BindingDataSource bindSource, IEnumerable<IBindingTarget> targets) {
                _bindingSource = bindSource;
                _targets = targets;
            }

            public BindingDataSource Using(IBindingInfo info) {
                foreach (var item in _targets) {
                    var controller = info.GetController(item, _bindingSource._dataSource);
                    controller.Bind();
                    _bindingSource._controllers.Add(controller);
                }
                return _bindingSource;
            }
        }
    }
}
