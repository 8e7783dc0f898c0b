/*
 * Design-time designer for a component that implements ILinkedExtension; it exposes a Chart
 * property that reads and writes that extension's chart. Initialize stores the component in _el
 * and subscribes to ComponentRemoving, so removing the extension or its chart clears the link. The
 * Chart setter notifies the change service and calls TypeDescriptor.Refresh. That refresh makes
 * PreFilterProperties run again, which hides most properties while no chart is linked.
 * CreateComponentsCore is a static helper that builds a Chart and an extension through the type
 * resolution service, links them by reflection and adds both to the host container.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Linked Extension Designer
	/// </summary>
	public class LinkedExtensionDesigner : ComponentDesigner
	{
		/// <summary>
		/// Chart
		/// </summary>
		private const string innerChart = "Chart";
		/// <summary>
		/// The Chart getter returns this text when nothing is linked, and the setter treats any
		/// string value as "unlink".
		/// </summary>
		private const string NOCHART = "Select a Chart";
		/// <summary>
		/// The component being designed, set in Initialize; until then the Chart getter returns
		/// NOCHART and the setter shows a warning.
		/// </summary>
		IComponent _el = null;
		/// <summary>
		/// Variable
		/// </summary>
		internal bool RestrictProperties = true;

		#region .ctor
		/// <summary>
		/// Constructor
		/// </summary>
		public LinkedExtensionDesigner()
		{
		}
		#endregion .ctor

		#region overrides
		/// <summary>
		/// Override method
		/// </summary>
		/// <param name="properties"></param>
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			PropertyDescriptor[] props;
			ILinkedExtension ext;

			// This calls the base property filter with the property dictionary.
			base.PreFilterProperties(properties);

			// The Chart entry is taken from this designer's own Chart property, not from the
			// component's. Grid edits therefore pass through the setter below and its
			// DropDownEditor.
			if (RestrictProperties)
			{
				// These descriptors are read before the possible Clear so they can be put back. A
				// missing key yields null from a non-generic IDictionary, which is why each one is
				// null-checked.
				props = new PropertyDescriptor[]{
					(PropertyDescriptor)properties["Name"],
					(PropertyDescriptor)properties["DynamicProperties"],
					(PropertyDescriptor)properties["ID"],
					(PropertyDescriptor)properties["EnableViewState"]};

				ext = _el as ILinkedExtension;

				// With no linked chart, the grid shows only Chart and the four re-added entries;
				// with a chart, every property stays.
				if (ext == null || ext.Chart == null)
					properties.Clear();

				// add chart property to current chart extension
				properties[innerChart] = TypeDescriptor.GetProperties(this)[innerChart];

				foreach (PropertyDescriptor pd in props)
				{
					if (pd != null)
						properties[pd.Name] = pd;
				}
			}
			else
			{
				// add chart property to current chart extension
				properties[innerChart] = TypeDescriptor.GetProperties(this)[innerChart];
			}
		}

		/// <summary>
		/// One time initialization
		/// </summary>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// Listens for removals so the link can be dropped when either side is deleted.
			IComponentChangeService cc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (cc != null)
				cc.ComponentRemoving += new ComponentEventHandler(cc_ComponentRemoving);

			_el = component;
		}

		/// <summary>
		/// Detaches the chart when the extension or its chart is removed
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private void cc_ComponentRemoving(object o, ComponentEventArgs e)
		{
			IComponentChangeService cc;

			// Comparing with this.Chart works because the getter returns the Chart object when
			// linked and a string otherwise, and a string never equals a removed component.
			if (e.Component == _el || e.Component == this.Chart)
			{
				// Null is not a string, so this goes through the setter's else branch and sets
				// ext.Chart to null; it also notifies and refreshes.
				this.Chart = null;
				// Unsubscribes after the first matching removal, whether it is the extension or
				// its chart.
				cc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
				if (cc != null)
					cc.ComponentRemoving -= new ComponentEventHandler(cc_ComponentRemoving);
			}
		}
		#endregion overrides

		#region design properties
		/// <summary>
		/// Chart used for linked aggregate
		/// </summary>
		[DefaultValue(NOCHART)]
		[Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public object Chart
		{
			// The type is object so that the grid can show the NOCHART text when there is no
			// Chart.
			get
			{
				ILinkedExtension ext;
				Chart ch = null;

				ext = _el as ILinkedExtension;

				if (ext != null)
					ch = ext.Chart;

				if (ch != null)
					return ch;

				return NOCHART;
			}
			set
			{
				ILinkedExtension ext;
				IComponentChangeService cc;

				ext = _el as ILinkedExtension;

				if (ext != null)
				{
					// The service comes from the component's own site, so the component must be
					// sited here.
					cc = (IComponentChangeService)_el.Site.GetService(typeof(IComponentChangeService));

					// RefreshSmartTagActionList reads ext.Chart, so the call order picks the
					// designer that gets refreshed. On unlink the old chart's designer refreshes
					// before the link is cleared; on link the new chart is set first.
					if (value is string)
					{
						RefreshSmartTagActionList();
						ext.Chart = null;
					}
					else
					{
						ext.Chart = value as Chart;
						RefreshSmartTagActionList();
					}

					if (cc != null)
					{
						// Tells change listeners that _el changed, without naming a member or
						// giving old and new values.
						cc.OnComponentChanged(_el, null, null, null);
					}

					// Drops cached descriptors so PreFilterProperties runs again and the visible
					// properties match the new link state.
					TypeDescriptor.Refresh(_el);
				}
				else
				{
					ShowWarning(true);
				}
			}
		}
		#endregion design properties

		#region internals
		/// <summary>
		/// Refreshes the smart tag action list of the linked chart designer
		/// </summary>
		private void RefreshSmartTagActionList()
		{
			DravoTec.WinForms.Chart chart;
			ILinkedExtension ext;
			IComponent comp;
			IDesignerHost host;
			IDesigner chartDesigner;


			ext = null;
			host = null;
			chartDesigner = null;
			comp = null;

			ext = _el as ILinkedExtension;

			if (ext != null)
			{
				chart = ext.Chart;
				if (chart != null)
				{
					// The designer host is taken from the chart's site, not from the extension's.
					host = ((IComponent)chart).Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
					if (host != null)
					{
						comp = chart;
						chartDesigner = host.GetDesigner(comp);

						// The call is late-bound by name, so the chart designer's type must have a
						// parameterless RefreshActionList method.
						if(chartDesigner!=null)
							chartDesigner.GetType().InvokeMember("RefreshActionList", BindingFlags.InvokeMethod, null, chartDesigner, new object[] { });
					}
				}
			}
		}

		/// <summary>
		/// Base Dialog for designer creation
		/// </summary>
		/// <param name="host"></param>
		/// <param name="extensionType"></param>
		/// <returns></returns>
		public static System.ComponentModel.IComponent[] CreateComponentsCore(System.ComponentModel.Design.IDesignerHost host, System.Type extensionType)
		{
			System.ComponentModel.IComponent
				chart = null,
				ext = null;
			object o;
			ITypeResolutionService rs;
			System.ComponentModel.IComponent[] properties = null;

			string dir;
			Assembly asm;
			Type t;

			// Without this service nothing is created, and the result is { null, null }.
			rs = (ITypeResolutionService)host.GetService(typeof(ITypeResolutionService));

			if (rs != null)
			{
				// Adds references to the Chart assembly, to an assembly named after it with
				// ".Adornments" added, and to the extension's assembly. Any exception here is
				// swallowed and skips the references that follow it.
				try
				{
					rs.ReferenceAssembly(typeof(Chart).Assembly.GetName());
					dir = typeof(Chart).Assembly.GetName().Name;
					asm = Assembly.Load(dir + ".Adornments");
					if (asm != null)
						rs.ReferenceAssembly(asm.GetName());

					rs.ReferenceAssembly(extensionType.Assembly.GetName());
				}
				catch { /*does not support dynamic referencing (dynamic loading of assembly..., so ..., :-(*/}

				// Both types are resolved again through the service, and each must have a
				// parameterless constructor.
				t = rs.GetType(typeof(Chart).FullName);
				chart = (System.ComponentModel.IComponent)t.GetConstructor(Type.EmptyTypes).Invoke(null);

				extensionType = rs.GetType(extensionType.FullName);
				ext = (System.ComponentModel.IComponent)extensionType.GetConstructor(Type.EmptyTypes).Invoke(null);

				try
				{
					// Links the new chart through the extension's Chart property by name. If that
					// fails, a warning is shown, but both components are still added.
					o = extensionType.InvokeMember(innerChart, BindingFlags.SetProperty, null, ext, new object[] { chart });
				}
				catch
				{
					ShowWarning(true);
				}

				// Both components are added only when the host has a container, the chart before
				// the extension.
				if(host.Container!=null)
				{
					host.Container.Add(chart);
					host.Container.Add(ext);
				}
			}

			// Always two elements, chart then extension; either may be null.
			properties = new System.ComponentModel.IComponent[] { chart, ext };

			return properties;
		}

		/// <summary>
		/// Helper
		/// </summary>
		/// <param name="changed"></param>
		internal static void ShowWarning(bool changed)
		{
			// Both calls in this class pass true, which selects the "found but can not attach"
			// message.
			if (!changed)
				MessageBox.Show("No chart was found in your form.\nPlease drop a Chart from the Toolbox in order to use this extension at design-time.", "Warning ...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			else
				MessageBox.Show("A chart was found in your form but the extension can not attach to it.\nPlease close the project, re-open it and set the Chart property for this extension using the Property Editor.", "Warning ...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		#endregion
	}
}
