using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;


namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Managed object selector
	/// </summary>
	internal sealed class ListDropDownHost : System.Windows.Forms.Control
	{
		object initial;
		System.Windows.Forms.ListBox control;
		System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;
		System.ComponentModel.IComponent _component;

		public ListDropDownHost(System.ComponentModel.IComponent component)
		{
			control = new System.Windows.Forms.ListBox();
			control.Parent = this;
			
			_component = component;

			// Control
			//
			SetupListBox();
		}

		/// <summary>
		/// Entry point - loading controls
		/// </summary>
		/// <param name="context"></param>
		/// <param name="editorService"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		internal bool ShowDropDown(
			System.ComponentModel.ITypeDescriptorContext context, 
			System.Windows.Forms.Design.IWindowsFormsEditorService editorService, 
			object value)
		{
			// Grab the list of available options
			//
			System.Windows.Forms.ListBox.ObjectCollection options = control.Items;
			
			// Get the chart site
			//
			ComponentCollection components = _component.Site.Container.Components;

			string monitorName = typeof(DravoTec.WinForms.Chart).FullName;
			bool chartFound = false;

			foreach (object obj in components)
			{
				// Add Chart's
				//
				if (obj is Chart)
				{
					options.Add(obj);
				}
				// A chart that cannot be used here
				//
				else if (obj.GetType().FullName == monitorName)
				{
					// Mark as existing
					//
					chartFound = true;
				}
			}

			// Track the "currently selected" object
			//
			int selection = -1;
			initial = value;
			int index = 0;

			foreach (object obj in options)
			{
				// Reference equality: only the exact instance passed in is preselected; if none
				// matches, selection stays -1 and nothing is highlighted.
				if (obj == initial)
					selection = index;

				// Next
				//
				index++;
			}

			// Select
			//
			control.SelectedIndex = selection;

			// Checked after SelectedIndex is set so the warning path still leaves the list in a
			// defined state; an empty list means no selectable chart, and chartFound decides which
			// warning is shown.
			if (control.Items.Count == 0)
			{
				LinkedExtensionDesigner.ShowWarning(chartFound);
				return false;
			}
			
			// Save the editor
			//
			_editorService = editorService;

			// Close on new selection
			//
			control.SelectedIndexChanged += new EventHandler(OnListSelectionChanged);
			
			return true;
		}


		/// <summary>
		/// Retrieves the object that was selected
		/// </summary>
		/// <param name="context"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		internal object GetSelectedValue(System.ComponentModel.ITypeDescriptorContext context, object value)
		{
			object selection;

			// Use selection
			//
			if (control.SelectedIndex == -1)
				selection = initial;
			else
				selection = control.SelectedItem;

			// Return selection
			//
			return selection;
		}

		private void SetupListBox()
		{
			// Control
			//
			control.Visible = true;
			control.Dock = System.Windows.Forms.DockStyle.Fill;
			control.IntegralHeight = false;
			control.BorderStyle = System.Windows.Forms.BorderStyle.None;
			// Kept unsorted so item order matches the container order used when computing the
			// preselected index.
			control.Sorted = false;
		}

		internal void OnListSelectionChanged(object sender, System.EventArgs e)
		{
			// Close the dropdown
			//
			if (_editorService != null)
				_editorService.CloseDropDown();
		}

	}

}
