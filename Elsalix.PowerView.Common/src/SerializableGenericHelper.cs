using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// XML serialization of a list whose items may be of any type derived from the item type.
    /// </summary>
    public static class SerializableGenericHelper
    {
        /// <summary>
        /// The public concrete types of the loaded assemblies that derive from the item type, so
        /// items from parts above the one defining it are found too.
        /// </summary>
        public static Type[] GetAssemblyTypes(Type baseType)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(LoadableTypes)
                .Where(t => t != baseType && baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsPublic)
                .ToArray();
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        public static void Serialize<T>(T data, XmlWriter writer, Type[] extraTypes)
        {
            new XmlSerializer(typeof(T), extraTypes).Serialize(writer, data);
        }

        public static T Deserialize<T>(XmlReader reader, Type[] extraTypes)
        {
            return (T)new XmlSerializer(typeof(T), extraTypes).Deserialize(reader);
        }

        public static void SaveAs<T>(T data, string fileName, Type[] extraTypes)
        {
            using (var writer = new StreamWriter(fileName))
                new XmlSerializer(typeof(T), extraTypes).Serialize(writer, data);
        }

        public static T Open<T>(string fileName, Type[] extraTypes)
        {
            using (var reader = new StreamReader(fileName))
                return (T)new XmlSerializer(typeof(T), extraTypes).Deserialize(reader);
        }
    }
}
