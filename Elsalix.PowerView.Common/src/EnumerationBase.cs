using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// An enumeration of objects: each value is a public static readonly field of T holding an
    /// instance with a Key and a DisplayName. Two instances are equal when their types and keys
    /// are.
    /// </summary>
    public abstract class EnumerationBase<T> : IComparable<T> where T : EnumerationBase<T>
    {
        protected EnumerationBase(int key, string displayName)
        {
            Key = key;
            DisplayName = displayName;
        }

        public int Key { get; }

        public string DisplayName { get; }

        /// <summary>
        /// All values, in the order their fields are declared.
        /// </summary>
        protected static IEnumerable<T> EnumValues =>
            typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Where(f => typeof(T).IsAssignableFrom(f.FieldType))
                .Select(f => (T)f.GetValue(null))
                .Where(v => v != null);

        public static IEnumerable<T> GetAll() => EnumValues.ToList();

        public static IEnumerable<T> GetEnumerations() => GetAll();

        public int CompareTo(T other) => other == null ? 1 : Key.CompareTo(other.Key);

        public override bool Equals(object obj)
        {
            var other = obj as EnumerationBase<T>;
            return other != null && other.GetType() == GetType() && other.Key == Key;
        }

        public override int GetHashCode() => Key.GetHashCode();

        public override string ToString() => DisplayName;
    }
}
