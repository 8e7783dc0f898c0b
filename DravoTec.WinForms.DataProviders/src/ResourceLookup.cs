/*
 * Loads the assembly's embedded StringTable resources for the current UI culture on first use and
 * returns localized strings by key. GetString triggers the load when the static field is still
 * null, and later calls reuse the cached set.
 */
using System.Globalization;
using System.Resources;

namespace DravoTec.WinForms.DataProviders
{
	internal static class ResourceLookup
	{
		private static string GetResourceName(string name)
		{
			string text = typeof(ResourceLookup).Namespace + "." + name;
			// Resources are embedded under the "Data" namespace rather than "DataProviders", so
			// the name is rewritten; for example "DravoTec.WinForms.DataProviders.StringTable"
			// becomes "DravoTec.WinForms.Data.StringTable".
			return text.Replace("DataProviders", "Data");
		}

		private static global::System.Resources.ResourceManager CreateResourceManager(string name, global::System.Type usingResourceSet)
		{
			// A null usingResourceSet lets ResourceManager use its default resource set type.
			return new ResourceManager(ResourceLookup.GetResourceName(name), typeof(ResourceLookup).Assembly, usingResourceSet);
		}

		private static global::System.Resources.ResourceSet LoadResourceSet(string name, global::System.Type usingResourceSet)
		{
			ResourceManager resourceManager = ResourceLookup.CreateResourceManager(name, usingResourceSet);
			// With createIfNotExists and tryParents both true, a missing culture falls back to its
			// parent cultures. The culture current at the first load stays in use afterwards.
			return resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
		}

		private static void EnsureLoaded()
		{
			if (ResourceLookup.stringTable == null)
			{
				ResourceLookup.stringTable = ResourceLookup.LoadResourceSet("StringTable", null);
			}
		}

		internal static string GetString(string name)
		{
			if (ResourceLookup.stringTable == null)
			{
				ResourceLookup.EnsureLoaded();
			}
			return ResourceLookup.stringTable.GetString(name);
		}

		private static global::System.Resources.ResourceSet stringTable;
	}
}
