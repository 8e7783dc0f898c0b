/*
 * Descriptor for one public property of a list element. It reads that property from the component
 * by reflection, using the owning ListProvider's culture.
 */
using System.Reflection;

namespace DravoTec.WinForms.DataProviders
{
	internal sealed class LookupTables : DravoTec.WinForms.Internal.TypedDescriptor
	{
		private PropertyInfo property;

		private ListProvider provider;

		public LookupTables(ListProvider provider, PropertyInfo property) : base(property.Name, property.PropertyType)
		{
			this.property = property;
			this.provider = provider;
		}

		public override object ReadValue(object component)
		{
			// The culture is read from the provider on each call.
			return this.property.GetValue(component, BindingFlags.Default, null, null, this.provider.Culture);
		}
	}
}
