/*
 * Class attribute holding a product name text, whose GetText returns an empty string instead of
 * null.
 */
using System;
namespace DravoTec.WinForms.Internal
{
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class ProductNameAttribute : Attribute
	{
		private readonly string text;

		public ProductNameAttribute(string text)
		{
			this.text = text;
		}

		public string GetText()
		{
			if (this.text != null)
			{
				return this.text;
			}
			return string.Empty;
		}
	}
}
