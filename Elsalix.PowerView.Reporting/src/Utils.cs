/*
 * Defines a custom DevExpress color picker editor made of a repository item, an edit control, a
 * view info, a painter and a popup form. RegisterColorPickerReportItem adds one EditorClassInfo to
 * EditorRegistrationInfo.Default under the name "ColorPickerReportItem". That entry links the
 * edit, repository item and view info types with a painter instance. The static constructors of
 * both the repository item and the edit call this registration before either type is first used.
 * Both classes report the same EditorTypeName, which ties the edit to its repository item entry.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils;

namespace Elsalix.PowerView.Reporting
{
	/// <summary>
	/// The attribute names the static method that registers this item with DevExpress.
	/// </summary>
	[UserRepositoryItem("RegisterColorPickerReportItem")]
	public class RepositoryItemColorPickerReportItem : RepositoryItemColorPickEdit {	
		public const string CustomEditName = "ColorPickerReportItem";
		static RepositoryItemColorPickerReportItem () { RegisterColorPickerReportItem (); }
		public RepositoryItemColorPickerReportItem () {}
		public override string EditorTypeName { get { return CustomEditName; } }
		public static void RegisterColorPickerReportItem () {
			// No toolbox image is supplied for the registered editor.
			Image img = null;
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, 
				typeof(ColorPickerReportItem), typeof(RepositoryItemColorPickerReportItem), typeof(ColorPickerReportItemViewInfo), new ColorPickerReportItemPainter(), true, img));
		}
		/// <summary>
		/// BeginUpdate and EndUpdate bracket the copy so that changed settings are applied as one
		/// update. The finally block closes the update even if base.Assign throws.
		/// </summary>
		public override void Assign(RepositoryItem item) {
			BeginUpdate();
			try {
				base.Assign(item);				
			}
			finally {
				EndUpdate();
			}
		}

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.RepositoryItemColorPickerReportItem_CustomDisplayText);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }

    /// <summary>
    /// Shows EditValue through the "{0:X}" format string in place of the default display text.
    /// </summary>
    private void RepositoryItemColorPickerReportItem_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
    {
      e.DisplayText = string.Format("{0:X}", (sender as DevExpress.XtraEditors.ColorPickEdit).EditValue);
    }
  }

	[ToolboxItem(true)]
	public class ColorPickerReportItem : ColorPickEdit {
		static ColorPickerReportItem () { RepositoryItemColorPickerReportItem.RegisterColorPickerReportItem (); }
		public ColorPickerReportItem () { }
		/// <summary>
		/// Hides the base Properties with the derived repository item type. The as cast yields null
		/// if the underlying item is some other type.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		]
		public new RepositoryItemColorPickerReportItem Properties { get { return base.Properties as RepositoryItemColorPickerReportItem;} }
		public override string EditorTypeName { get { return RepositoryItemColorPickerReportItem.CustomEditName; } }
		/// <summary>
		/// Supplies the custom popup form, bound to this edit, in place of the base one.
		/// </summary>
		protected override PopupBaseForm CreatePopupForm() {
			return new ColorPickerReportItemPopupForm(this);
		}
	}

	/// <summary>
	/// The view info, painter and popup form subclasses add no members beyond their DevExpress
	/// bases.
	/// </summary>
	public class ColorPickerReportItemViewInfo : ColorEditViewInfo {
		public ColorPickerReportItemViewInfo (RepositoryItem item) : base (item) { }
	}

	public class ColorPickerReportItemPainter : ColorEditPainter {
		public ColorPickerReportItemPainter () { }
	}

	public class ColorPickerReportItemPopupForm : PopupColorPickEditForm {
		public ColorPickerReportItemPopupForm(ColorPickerReportItem ownerEdit) : base (ownerEdit) { }
	}

}
