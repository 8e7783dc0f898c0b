// Reads the layout of a dialog's controls from its resource set: "name.Property" entries of the control named last.
using System;
using System.Resources;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Reads form-layout resources. SetName chooses the control; GetObject("Size") then reads the
	/// entry "control.Size". Missing entries (or a missing resource set) give null.
	/// </summary>
	internal sealed class ResourceContext
	{
		private readonly ResourceSet resources;
		private readonly Type type;
		private string name;

		public ResourceContext(ResourceSet resources, Type type)
		{
			this.resources = resources;
			this.type = type;
		}

		/// <summary>The control whose entries are read.</summary>
		public string Name
		{
			get { return name; }
		}

		public void SetName(string name)
		{
			this.name = name;
		}

		private string Key(string property)
		{
			return string.IsNullOrEmpty(name) ? property : name + "." + property;
		}

		public object GetObject(string property)
		{
			return resources == null ? null : resources.GetObject(Key(property));
		}

		public string GetString(string property)
		{
			return resources == null ? null : resources.GetObject(Key(property)) as string;
		}
	}
}

namespace DravoTec.WinForms.Internal.UI
{
	/// <summary>The resource set of the dialogs' layouts, read from the manifest stream the resource manager opens.</summary>
	internal sealed class ResourceSetOptimized : ResourceSet
	{
		// The layouts hold points and sizes, which the build stores for System.Resources.Extensions' reader.
		public ResourceSetOptimized(System.IO.Stream stream) : base(new System.Resources.Extensions.DeserializingResourceReader(stream))
		{
		}

		// The resource manager hands over the reader the file names when it is not the default one.
		public ResourceSetOptimized(IResourceReader reader) : base(reader)
		{
		}
	}
}
