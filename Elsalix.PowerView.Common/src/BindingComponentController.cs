/*
 * Wraps one WinForms Binding together with the component it targets, so callers attach it with
 * Bind and detach it with RemoveBinding; both return the controller for chaining.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common {
    internal class BindingComponentController : IBindingController {
        private readonly IBindableComponent _comp;
        private readonly Binding _binding;

        public IBindableComponent Component { get { return _comp; } }
        public Binding Binding { get { return _binding; } }

        public BindingComponentController(IBindableComponent component, Binding binding) {
            _comp = component;
            _binding = binding;
        }

        public IBindingController Bind() {
            Component.DataBindings.Add(Binding);
            // A binding that updates its control itself (SyncProjectedBinding) shows the current
            // value once here.
            if (Binding.ControlUpdateMode == ControlUpdateMode.Never)
                Binding.ReadValue();
            return this;
        }

        public IBindingController RemoveBinding() {
            // Removes the same Binding instance that Bind added, so this undoes only this
            // controller's own binding.
            Component.DataBindings.Remove(Binding);
            return this;
        }
    }
}
