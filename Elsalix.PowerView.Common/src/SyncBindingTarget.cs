/*
 * Forwards SetValue to an inner binding target by posting it to the SynchronizationContext that
 * was current at construction, so values are applied asynchronously on that context, for example a
 * UI thread.
 */
using System.Threading;

namespace Elsalix.PowerView.Common
{
    public class SyncBindingTarget : IBindingTarget
    {
        public SyncBindingTarget(object obj) : this(new SimpleBindingTarget(obj))
        { }

        public SyncBindingTarget(IBindingTarget bindingTarget)
        {
            this._ctx = SynchronizationContext.Current;
            this._bindingTarget = bindingTarget;
        }

        public void SetValue(string propertyName, object value)
        {
            this._ctx.Post((a) =>
            {
                this._bindingTarget.SetValue(propertyName, value);
            }, null);
        }

        private readonly SynchronizationContext _ctx;
        private readonly IBindingTarget _bindingTarget;
    }
}
