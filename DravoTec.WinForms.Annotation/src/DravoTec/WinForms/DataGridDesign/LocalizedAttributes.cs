namespace DravoTec.WinForms.DataGridDesign
{
	using System;
	using System.ComponentModel;
	using DravoTec.WinForms.Annotation;

	/// <summary>A property description read from the annotation Strings resource under its key.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string key) : base(key)
		{
		}

		public override string Description
		{
			get { return Annotations.CreateResourceManager("Strings", null).GetString(this.DescriptionValue); }
		}
	}

	/// <summary>A property category read from the annotation Strings resource under its key.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string key) : base(key)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return Annotations.CreateResourceManager("Strings", null).GetString(value);
		}
	}
}
