/*
 * Two attributes that carry resource keys for localization. One is for a property and has settable
 * name, description and table keys; the other is for a class and has a table key fixed by its
 * constructor. Each may appear once per target and is inherited.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Elsalix.PowerView.Presentation
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=true)]
	
	public class GlobalizedPropertyAttribute : Attribute
	{
		/// <summary>
		/// Description and table stay empty strings unless set.
		/// </summary>
		private string resourceName = "";
		private string resourceDescription = "";
		private string resourceTable= "";

		public GlobalizedPropertyAttribute( string name )
		{
			resourceName = name;
		}
		public string Name
		{
			get
			{
				return resourceName;
			}
			set
			{
				resourceName	= value;
			}
		}
		public string Description
		{
			get
			{
				return resourceDescription;
			}
			set
			{
				resourceDescription = value;
			}
		}
		public string Table
		{
			get
			{
				return resourceTable;
			}
			set
			{
				resourceTable = value;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class GlobalizedObjectAttribute : Attribute
	{
		private string resourceTable = "";

		public GlobalizedObjectAttribute( string name )
		{
			resourceTable = name;
		}
		public string Table
		{
			get
			{
				return resourceTable;
			}
		}
	}
  
}
