using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Reads and writes one property of objects of one type.
    /// </summary>
    public interface IPropertyAccessor
    {
        object Get(object target);
        void Set(object target, object value);
    }

    /// <summary>
    /// Property access by name, with one accessor per type and property kept for reuse.
    /// </summary>
    public static class PropertyAccessorCache
    {
        private static readonly ConcurrentDictionary<Tuple<Type, string>, IPropertyAccessor> Accessors = new ConcurrentDictionary<Tuple<Type, string>, IPropertyAccessor>();

        /// <summary>
        /// Throws ArgumentException when the type has no such public property.
        /// </summary>
        public static IPropertyAccessor GetAccessor(Type type, string propertyName)
        {
            return Accessors.GetOrAdd(Tuple.Create(type, propertyName), key =>
            {
                var property = key.Item1.GetProperty(key.Item2, BindingFlags.Instance | BindingFlags.Public);
                if (property == null)
                    throw new ArgumentException(string.Format("{0} has no public property {1}.", key.Item1.FullName, key.Item2), "propertyName");
                return new PropertyAccessor(property);
            });
        }

        public static object GetValue(object target, string propertyName)
        {
            return GetAccessor(target.GetType(), propertyName).Get(target);
        }

        public static void SetValue(object target, string propertyName, object value)
        {
            GetAccessor(target.GetType(), propertyName).Set(target, value);
        }
    }

    /// <summary>
    /// Access to one public property through reflection.
    /// </summary>
    public class PropertyAccessor : IPropertyAccessor
    {
        private readonly PropertyInfo _property;

        public PropertyAccessor(PropertyInfo property)
        {
            _property = property;
        }

        public bool CanWrite => _property.CanWrite;

        public object Get(object target) => _property.GetValue(target, null);

        public void Set(object target, object value) => _property.SetValue(target, value, null);
    }
}
