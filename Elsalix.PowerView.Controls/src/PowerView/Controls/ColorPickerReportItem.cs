/*
 * Defines a DevExpress colour-pick editor registered under its own editor name, whose text shows
 * the value in hexadecimal. The repository item holds the settings and registers an entry that
 * ties together the editor, repository item, view info and painter types. Both the editor and the
 * repository item trigger that registration from their static constructors, so it runs before
 * either type is first used. The view info, painter and popup form subclasses add no behaviour of
 * their own.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing;

namespace Elsalix.PowerView.Controls
{
    [UserRepositoryItem("RegisterColorPickerReportItem")]
    public class RepositoryItemColorPickerReportItem : RepositoryItemColorPickEdit
    {
        static RepositoryItemColorPickerReportItem()
        {
            RegisterColorPickerReportItem();
        }

        public RepositoryItemColorPickerReportItem()
        {
            InitializeComponent();
              
        }

        public override string EditorTypeName
        {
            get { return CustomEditName; }
        }

        /// <summary>
        /// Adds the entry to the default DevExpress editor registry with no toolbox image.
        /// </summary>
        public static void RegisterColorPickerReportItem()
        {
            Image img = null;

            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, typeof(ColorPickerReportItem), typeof(RepositoryItemColorPickerReportItem),
                typeof(ColorPickerReportItemViewInfo), new ColorPickerReportItemPainter(), true, img));
        }

        /// <summary>
        /// BeginUpdate and EndUpdate batch the copied settings into one change; the finally block
        /// ends the update even if copying throws.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
            }
            finally
            {
                EndUpdate();
            }
        }

        public const string CustomEditName = "ColorPickerReportItem";

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.RepositoryItemColorPickerReportItem_CustomDisplayText);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// The display text is the value formatted with the X (hexadecimal) format string.
        /// </summary>
        private void RepositoryItemColorPickerReportItem_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            e.DisplayText = string.Format( "{0:X}", e.Value);
        }
    }

    [ToolboxItem(true)]
    public class ColorPickerReportItem : ColorPickEdit
    {
        static ColorPickerReportItem()
        {
            RepositoryItemColorPickerReportItem.RegisterColorPickerReportItem();
        }

        public ColorPickerReportItem()
        {

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        new public RepositoryItemColorPickerReportItem Properties
        {
            // The as cast yields null if the base properties are not this repository item type.
            get { return base.Properties as RepositoryItemColorPickerReportItem; }
        }

        public override string EditorTypeName
        {
            get { return RepositoryItemColorPickerReportItem.CustomEditName; }
        }

        /// <summary>
        /// Supplies the custom popup form in place of the base colour-pick popup.
        /// </summary>
        protected override PopupBaseForm CreatePopupForm()
        {
            return new ColorPickerReportItemPopupForm(this);
        }
    }

    public class ColorPickerReportItemViewInfo : ColorEditViewInfo
    {
        public ColorPickerReportItemViewInfo(RepositoryItem item)
            : base(item)
        {
        }
    }

    public class ColorPickerReportItemPainter : DevExpress.XtraEditors.Drawing.ColorEditPainter
    {
        public ColorPickerReportItemPainter()
        {

        }
    }

    public class ColorPickerReportItemPopupForm : PopupColorPickEditForm
    {
        public ColorPickerReportItemPopupForm(ColorPickerReportItem ownerEdit)
            : base(ownerEdit)
        {

        }
    }
}
