/*
 * Sets a named property on a wrapped object through an accessor resolved on the first SetValue
 * call. That accessor is reused for every later call, whatever property name those calls pass.
 */
namespace Elsalix.PowerView.Common
{
    public class SimpleBindingTarget : IBindingTarget
    {
        public SimpleBindingTarget(object obj)
        {
            this._obj = obj;
        }

        public void SetValue(string propertyName, object value)
        {
            if (this._accessor == null)
            {
                this._accessor = PropertyAccessorCache.GetAccessor(this._obj.GetType(), propertyName);
            }
            this._accessor.Set(this._obj, value);
        }

        private readonly object _obj;

        private IPropertyAccessor _accessor;
    }
}
