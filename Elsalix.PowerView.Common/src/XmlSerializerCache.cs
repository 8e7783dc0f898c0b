using System;
using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// One XmlSerializer per type, built on first use; building one generates code and is slow.
    /// </summary>
    public static class XmlSerializerCache
    {
        private static readonly ConcurrentDictionary<Type, XmlSerializer> Serializers = new ConcurrentDictionary<Type, XmlSerializer>();

        public static XmlSerializer GetInstance(Type type)
        {
            return Serializers.GetOrAdd(type, t => new XmlSerializer(t));
        }
    }

    public static class XmlSerializerCache<T>
    {
        public static XmlSerializer GetInstance()
        {
            return XmlSerializerCache.GetInstance(typeof(T));
        }
    }
}
