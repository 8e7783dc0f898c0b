/*
 * Adapts a pair of caller-supplied delegates into an IParserMapping. A parser rule can then turn a
 * whole T into text, and fill a T back from text, instead of binding one named property.
 */
using System;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
    public class CustomMapFieldInfo<T> : IParserMapping
    {
        private readonly Func<T, string> _toString;
        private readonly Action<string, T> _fromString;

        public CustomMapFieldInfo(Func<T, string> getString, Action<string, T> updateFromString)
        {
            _toString = getString;
            _fromString = updateFromString;
        }

        /// <summary>
        /// Returns null because the mapping is bound to no single property.
        /// </summary>
        public string PropertyName
        {
            get { return null; }
        }

        public string GetProperty(object obj)
        {
            return _toString((T) obj);
        }

        public void SetProperty(object obj, string value)
        {
            _fromString(value, (T) obj);
        }
    }
}
