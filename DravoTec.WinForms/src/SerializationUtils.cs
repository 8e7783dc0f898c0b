/*
 * Static helpers for persisted data that names types and assemblies. They load assemblies by
 * display name with a fixed public key token and rewrite the namespace segment after the prefix.
 * They resolve type names with fallbacks and create instances through a handler, a constructor or
 * an empty array. They also clear or fill collections through IList or a public method found by
 * name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal static class SerializationUtils
	{
		public static byte[] GetPublicKeyToken()
		{
			// Cached after the first call; each pair of hex digits becomes one byte, and every
			// caller gets the same array.
			if (publicKeyToken == null)
			{
				string text = "a1878e2052c08dce";
				byte[] array = new byte[text.Length / 2];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = byte.Parse(text.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				}
				publicKeyToken = array;
			}
			return publicKeyToken;
		}


		private static byte[] publicKeyToken;
		
		public static Type ResolveType(Assembly assembly, string typeName)
		{
			Type type = assembly.GetType(typeName);
			if (type != null)
			{
				return type;
			}
			// For an array name such as "System.Int32[]" (14 characters), Substring(7, 5) drops
			// "System." and "[]" to leave "Int32". Only Int32 and Double are recognised, and
			// anything else gives null.
			if (typeName.EndsWith("[]") && typeName.StartsWith("System."))
			{
				typeName = typeName.Substring(7, typeName.Length - 9);
				if (typeName == "Int32")
				{
					return typeof(int[]);
				}
				if (typeName == "Double")
				{
					return typeof(double[]);
				}
			}
			return null;
		}
		
		public static object CreateSerializedObject(Type type, EventHandler createObjectHandler, Assembly assembly)
		{
			// The handler gets the first chance and is called with a null sender; only if it
			// leaves Object null does creation fall back to a public parameterless constructor.
			if (createObjectHandler != null)
			{
				CreateSerializedObjectEventArgs createSerializedObjectEventArgs = new CreateSerializedObjectEventArgs(type, assembly);
				createObjectHandler(null, createSerializedObjectEventArgs);
				object createdObject = createSerializedObjectEventArgs.Object;
				if (createdObject != null)
				{
					return createdObject;
				}
			}
			ConstructorInfo constructorInfo = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (constructorInfo != null)
			{
				return constructorInfo.Invoke(BindingFlags.Default, null, new object[0], null);
			}
			// Array types have no parameterless constructor and reach here: "Ns.Item[]" is looked
			// up as "Ns.Item" in the array type's own assembly and a zero-length array is made.
			// Non-array types give null.
			string typeName = type.FullName;
			if (!typeName.EndsWith("[]"))
			{
				return null;
			}
			typeName = typeName.Substring(0, typeName.Length - 2);
			if (typeName.StartsWith("System."))
			{
				if (typeName == "System.Int32")
				{
					return new int[0];
				}
				if (typeName == "System.Double")
				{
					return new double[0];
				}
			}
			Type elementType = type.Assembly.GetType(typeName);
			if (elementType == null)
			{
				return null;
			}
			return Array.CreateInstance(elementType, 0);
		}
		
		public static void ThrowSerializeClassError(Type type)
		{
			// Always throws, with the type's text placed into the formatted resource message.
			throw new TypeLoadException(Chart.FormatResource("ErrSerializeClass", new object[]
			{
				type.ToString()
			}));
		}
		
		public static Type FindTypeInAssemblies(Type baseType, object obj, Assembly baseAssembly, string typeName, string namespaceName)
		{
			Type[] fallbackTypes = new Type[]
			{
				typeof(Galleries.Bar),
				typeof(IGalleryType)
			};
			int i = 0;
			int fallbackCount = fallbackTypes.Length;
			// Replacing "$" with "+" gives reflection's nested-type form, e.g. "Outer$Inner"
			// becomes "Outer+Inner".
			typeName = typeName.Replace("$", "+");
			baseType = baseAssembly.GetType(namespaceName + typeName);
			// The namespace is concatenated directly, so it must end with a dot. Each fallback
			// type's assembly and namespace are tried in order, and the object's runtime type is
			// the last resort.
			while (baseType == null && i < fallbackCount)
			{
				Type type = fallbackTypes[i];
				baseAssembly = type.Assembly;
				namespaceName = type.Namespace + ".";
				i++;
				baseType = baseAssembly.GetType(namespaceName + typeName);
			}
			if (baseType == null && obj != null)
			{
				baseType = obj.GetType();
			}
			return baseType;
		}
		
		public static Assembly LoadAssemblyByName(string assemblyName, bool small)
		{
			int commaIndex = assemblyName.IndexOf(',');
			string simpleName = assemblyName;
			if (commaIndex != -1)
			{
				simpleName = assemblyName.Substring(0, commaIndex);
			}
			if (simpleName == "mscorlib")
			{
				return typeof(int).Assembly;
			}
			if (simpleName == "System.Drawing")
			{
				return typeof(Color).Assembly;
			}
			if (simpleName == "System.Windows.Forms")
			{
				return typeof(System.Windows.Forms.BorderStyle).Assembly;
			}
			simpleName = SerializationUtils.ReplaceDravoTecPrefix(simpleName);
			// With small set and a comma present, the rewritten simple name keeps the rest of the
			// display name from the comma on; otherwise only the simple name is loaded.
			if (small && commaIndex != -1)
			{
				assemblyName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", new object[]
				{
					simpleName,
					assemblyName.Substring(commaIndex)
				});
			}
			else
			{
				assemblyName = simpleName;
			}
			AssemblyName assemblyName2 = new AssemblyName(assemblyName);
			// The fixed token replaces any token the display name carried before Assembly.Load,
			// which throws if no matching assembly is found.
			assemblyName2.SetPublicKeyToken(SerializationUtils.GetPublicKeyToken());
			return Assembly.Load(assemblyName2);
		}
		
		public static string GetAssemblyName(Assembly assembly, bool shortName)
		{
			string name = assembly.FullName;
			if (shortName)
			{
				int commaIndex = name.IndexOf(',');
				if (commaIndex != -1)
				{
					name = name.Substring(0, commaIndex);
				}
			}
			return name;
		}
		
		public static string NormalizeTypeName(string name)
		{
			return SerializationUtils.ReplaceDravoTecPrefix(name);
		}
		
		/// <summary>
		/// Replaces the segment right after the first "DravoTec." with the current suffix, e.g.
		/// "DravoTec.Foo.Bar" becomes "DravoTec.WinForms.Bar". Names with no dot after that segment
		/// are returned unchanged.
		/// </summary>
		internal static string ReplaceDravoTecPrefix(string name)
		{
			string prefix = "DravoTec.";
			int segmentStart = name.IndexOf(prefix);
			if (segmentStart >= 0)
			{
				segmentStart += prefix.Length;
				int segmentEnd = name.IndexOf('.', segmentStart);
				if (segmentEnd >= 0)
				{
					name = name.Remove(segmentStart, segmentEnd - segmentStart);
					name = name.Insert(segmentStart, SerializationUtils.GetNamespaceSuffix());
				}
			}
			return name;
		}
		
		internal static bool TryClearList(object container)
		{
			// IList is tried first, then a public Clear found by name; false means neither exists.
			// A null container or an overloaded Clear makes this throw.
			IList list = container as IList;
			if (list != null)
			{
				list.Clear();
				return true;
			}
			MethodInfo method = container.GetType().GetMethod("Clear");
			if (method != null)
			{
				method.Invoke(container, BindingFlags.Default, null, new object[0], null);
				return true;
			}
			return false;
		}
		
		internal static bool TryAddToList(object container, object item)
		{
			// Mirrors TryClearList, passing the item as the single argument to a public Add found
			// by name.
			IList list = container as IList;
			if (list != null)
			{
				list.Add(item);
				return true;
			}
			MethodInfo method = container.GetType().GetMethod("Add");
			if (method != null)
			{
				method.Invoke(container, BindingFlags.Default, null, new object[]
				{
					item
				}, null);
				return true;
			}
			return false;
		}
		
		internal static string GetNamespaceSuffix()
		{
			return "WinForms";
		}
		
		internal static bool IsSimpleSerializableType(Type type)
		{
			// decimal and DateTime are not primitive, so they return false here, while Color and
			// Point return true.
			return type.IsPrimitive || type == typeof(string) || type == typeof(Color) || type == typeof(Point);
		}
	}
}
