/*
 * Marker attribute with no data, allowed only on properties.
 */
using System;

namespace DravoTec.WinForms.Internal
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NoDocCollectionAttribute : System.Attribute
	{
		public NoDocCollectionAttribute(){}
	}
}
