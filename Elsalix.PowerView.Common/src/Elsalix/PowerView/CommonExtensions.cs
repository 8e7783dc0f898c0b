/*
 * Extension helpers for argument checks, null fallbacks and string shortcuts, each a thin wrapper
 * over a standard check or call.
 */
using System;

namespace Elsalix.PowerView
{
    public static class CommonExtensions
    {
        public static void ThrowIfNull<T>(this T data, string name) where T : class
        {
            if (data == null)
                throw new ArgumentNullException(name);
        }

        /// <summary>
        /// Bounds are inclusive: with from 1 and to 10, both 1 and 10 pass and 11 throws. The
        /// message goes into the exception's parameter-name argument.
        /// </summary>
        public static void ThrowIfOutOfRange<T>(this T item, string message, T from, T to) where T : IComparable<T>
        {
            IComparable<T> comparable = item;
            if (comparable.CompareTo(from) < 0 || comparable.CompareTo(to) > 0)
                throw new ArgumentOutOfRangeException(message);
        }

        public static T Coalesce<T>(this T obj, T defaultValue)
        {
            if (obj == null)
                return defaultValue;
            return obj;
        }

        /// <summary>
        /// The factory runs only when obj is null, so a costly default is built only on demand.
        /// </summary>
        public static T Coalesce<T>(this T obj, Func<T> defaultValueCtor)
        {
            if (obj == null)
                return defaultValueCtor();
            return obj;
        }

        /// <summary>
        /// On null the projection is skipped and default(T2) is returned, for example null for a
        /// reference type or 0 for int.
        /// </summary>
        public static T2 Coalesce<T1, T2>(this T1 obj, Func<T1, T2> projection)
        {
            if (obj == null)
                return default(T2);
            return projection(obj);
        }

        public static T2 Coalesce<T1, T2>(this T1 obj, Func<T1, T2> projection, T2 defaultValue)
        {
            if (obj == null)
                return defaultValue;
            return projection(obj);
        }

        public static string Coalesce(this string obj, string defaultValue)
        {
            return obj ?? defaultValue;
        }

        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static byte[] ToAsciiArray(this string value)
        {
            return System.Text.Encoding.ASCII.GetBytes(value);
        }

        public static string FormatWith(this string value, params object[] args)
        {
            // Formats with the current culture.
            return string.Format(value, args);
        }
    }
}
