using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Drop down editor for <see cref="DravoTec.WinForms.Chart"/> property on chart extension controls.
	/// </summary>
	public sealed class DropDownEditor : UITypeEditor
	{
		/// <summary>
		/// Override method
		/// </summary>
		/// <param name="context">Context</param>
		/// <param name="provider">Provider</param>
		/// <param name="value">Value</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService es;
			ListDropDownHost editor;

			// Without a property grid context, a target instance and a service provider there is
			// nothing to edit, so the incoming value is handed back unchanged.
			if (context == null || provider == null || context.Instance == null)
				return value;
			
			es = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (es != null)
			{
				// The drop-down is built around the component being edited so it can list charts
				// relative to it.
				editor = new ListDropDownHost((IComponent)context.Instance);
				// The list is only shown when the host reports it has something to offer;
				// otherwise the value stays as it was.
				if (editor.ShowDropDown(context, es, value))
				{
					editor.Height = 80;
					editor.Visible = true;
					// DropDownControl blocks until the drop-down closes, so the selection is read
					// only after it returns.
					es.DropDownControl(editor);
					value = editor.GetSelectedValue(context, value);
				}
			}

			return value;
		}

		/// <summary>
		/// Override method
		/// </summary>
		/// <param name="context">Context</param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				// Provides a drop-down UI for choosing a chart.
				return UITypeEditorEditStyle.DropDown;
			}

			return base.GetEditStyle(context);
		}
	} //end class DropDownEditor
} //end namespace
