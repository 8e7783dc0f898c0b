/*
 * Design-time helpers. They cut a substring out of text, push a chart object into components
 * through the designer change service, and resolve types from a designer assembly that is loaded
 * once and kept in a static field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace DravoTec.WinForms.Internal
{
	internal struct DesignerUtil
	{
		internal const double MaxDoubleValue = double.MaxValue;
		private static Assembly designerAssembly;

		/// <summary>
		/// Returns the text after startText, or from the start when startText is null, up to
		/// endChar. With no endChar it returns to the end of the text, and it returns empty when
		/// startText is not found. For example, ("a=1;b", "a=", ';') starts at index 2, stops at 3
		/// and returns "1".
		/// </summary>
		internal static string ExtractBetween(string text, string startText, char endChar)
		{
			int start;
			int index;
			if (startText != null)
			{
				start = text.IndexOf(startText);
				if (start == -1)
				{
					return string.Empty;
				}
				start += startText.Length;
			}
			else
			{
				start = 0;
			}
			index = text.IndexOf(endChar, start);
			if (index == -1)
			{
				return text.Substring(start);
			}
			return text.Substring(start, index - start);
		}

		/// <summary>
		/// When a component's site offers the change service, each update is wrapped in
		/// OnComponentChanging and OnComponentChanged. Its TypeDescriptor cache is refreshed
		/// afterwards.
		/// </summary>
		internal static void NotifyComponentsChanged(IComponent[] components, object chart)
		{
			for (int i = 0; i < components.Length; i++)
			{
				IComponent component = components[i];
				IComponent comp = component;
				IComponentChangeService service = null;
				if (comp.Site != null)
				{
					service = (IComponentChangeService) comp.Site.GetService(typeof(IComponentChangeService));
				}
				if (service != null)
				{
					service.OnComponentChanging(comp, null);
				}
				try
				{
					// Sets a property named Chart by reflection. A MissingMethodException from
					// this call is ignored, so the changed notification and the refresh still run.
					component.GetType().InvokeMember("Chart", BindingFlags.SetProperty, null, component, new object[] { chart });
				}
				catch (MissingMethodException)
				{
				}
				if (service != null)
				{
					service.OnComponentChanged(comp, null, null, null);
				}
				TypeDescriptor.Refresh(comp);
			}
		}

		/// <summary>
		/// Looks up the type in the DravoTec.Designer namespace and returns null on any failure. A
		/// failed load leaves the cache null, so the next call tries the load again.
		/// </summary>
		public static Type GetDesignerType(string typeName)
		{
			try
			{
				if (designerAssembly == null)
				{
					designerAssembly = Assembly.Load("DravoTec.Designer, Version=7.0.4770.21933");
				}
				string str = "DravoTec.Designer." + typeName;
				return designerAssembly.GetType(str);
			}
			catch
			{
				return null;
			}
		}
	}
}
