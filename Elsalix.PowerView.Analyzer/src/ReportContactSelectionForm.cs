/*
 * Lets the user pick a company contact and a client contact and attach site photo files for a
 * report. Each pick comes from a ContactsManagementForm and goes through the Company or Client
 * setter, which refreshes the labels and logo and writes the contact id to ContactsManager's
 * shared settings straight away. On Load, the last saved ids are looked up again in that shared
 * contact list. Photos are thumbnails in a flow panel that ends with the add button. OK copies
 * both contacts and the panel's photo paths into the IContacts object given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using IContacts = Elsalix.PowerView.Presentation.Contacts.IContacts;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Dialog that picks the report's company and client contacts and collects site photo paths.
    /// The two choices reach the IContacts object only on OK, but the last picked ids are saved at
    /// once.
    /// </summary>
    public sealed class ReportContactSelectionForm : PowerViewBaseForm
    {
        /// <summary>
        /// Written only in btnOk_Click. The last picked ids go to ContactsManager.Instance.Settings
        /// instead.
        /// </summary>
        private readonly IContacts _settings;
        /// <summary>
        /// Backing fields for Company and Client. Null means no contact is chosen and shows as the
        /// not-available text.
        /// </summary>
        private Contact _companyContact;
        private Contact _clientContact;

        private IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private Button btnSelectCompany;
        private PictureBox pbCompanyLogo;
        private Label lblCompanyCompany;
        private Label label2;
        private Label lblCompanyName;
        private GroupBox groupBox2;
        private Button btnSelectClient;
        private PictureBox pbClientLogo;
        private Label lblClientCompany;
        private Label label4;
        private Label lblClientName;
        private Label label6;
        private GroupBox groupBox3;
        private FlowLayoutPanel picsList;
        private Button btnCancel;
        private Button btnOk;
        private Button addNewImage;
        private Button clearCompany;
        private Button clearClient;
        private TableLayoutPanel tableLayoutPanel1;

        public ReportContactSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before any setter touches
        /// them.
        /// </summary>
        public ReportContactSelectionForm(IContacts settings)
            : this()
        {
            _settings = settings;
        }

        public Contact Company
        {
            get => _companyContact;
            // Every set, including clearing to null and the set done on Load, rewrites
            // LastCompanyContactId and saves the settings. So a choice is remembered even if the
            // dialog is then cancelled.
            set
            {
                _companyContact = value;

                lblCompanyName.Text = _companyContact != null ? _companyContact.Name : Localization.GetString("ReportValueNotAvailable");
                lblCompanyCompany.Text = _companyContact != null ? _companyContact.Company : Localization.GetString("ReportValueNotAvailable");
                pbCompanyLogo.ImageLocation = _companyContact?.LogoPath;

                ContactsManager.Instance.Settings.LastCompanyContactId = _companyContact?.Id;
                ContactsManager.Instance.SaveSettings();
            }
        }

        public Contact Client
        {
            get => _clientContact;
            // Same rules as Company: null shows the not-available text and saves a null
            // LastClientContactId.
            set
            {
                _clientContact = value;

                lblClientName.Text = _clientContact != null ? _clientContact.Name : Localization.GetString("ReportValueNotAvailable");
                lblClientCompany.Text = _clientContact != null ? _clientContact.Company : Localization.GetString("ReportValueNotAvailable");
                pbClientLogo.ImageLocation = _clientContact?.LogoPath;

                ContactsManager.Instance.Settings.LastClientContactId = _clientContact?.Id;
                ContactsManager.Instance.SaveSettings();
            }
        }

        public IContacts Settings
        {
            get { return _settings; }
        }

        private void btnSelectCompany_Click(object sender, EventArgs e)
        {
            // SelectedItem is read inside the using block, before the picker is disposed.
            using (var contacts = new ContactsManagementForm())
            {
                var contactSelection = contacts.ShowDialog();
                // Any result other than Cancel takes the selected item.
                if (contactSelection != DialogResult.Cancel)
                {
                    Company = contacts.SelectedItem;
                }
            }
        }

        private void btnSelectClient_Click(object sender, EventArgs e)
        {
            using (var contacts = new ContactsManagementForm())
            {
                var contactSelection = contacts.ShowDialog();
                if (contactSelection != DialogResult.Cancel)
                {
                    Client = contacts.SelectedItem;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it was shown with ShowDialog, and leaves
            // Settings untouched.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Settings is null when the parameterless constructor was used; OK then only closes
            // the dialog.
            if (Settings != null)
            {
                Settings.Company = Company;
                Settings.Client = Client;

                // Photos are passed on only when the settings object also implements
                // IReportImages. AddRange appends to whatever SitePictures already holds.
                var settings = Settings as IReportImages;
                if (settings != null)
                {
                    settings.SitePictures.AddRange(GetPicturePaths());
                }
            }
            // Set outside the null check, so OK closes the dialog with OK whichever constructor
            // was used.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Skips the add button, which sits in the same panel, and keeps the panel's display order.
        /// </summary>
        private IEnumerable<string> GetPicturePaths()
        {
            // Lazy query that runs when AddRange enumerates it, so the panel's state at OK time is
            // what counts. Example: a panel holding thumbA, thumbB and the add button yields pathA
            // then pathB. A panel holding only the button yields nothing.
            return picsList.Controls.Cast<Control>()
                .Select(c => c as ReportImageThumbnail)
                .Where(c => c != null)
                .Select(c => c.ImageLocation);
        }

        private void addNewImage_Click(object sender, EventArgs e)
        {
            using (var fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = Localization.GetImageFileDialogFiltersExtensions();
                fileDialog.Title = Localization.GetString("SelectSitePictures");
                fileDialog.Multiselect = true;
                // Any result other than Cancel goes on to read FileNames. Each chosen file becomes
                // one thumbnail, so picking the same file twice gives two thumbnails and two
                // paths.
                if (fileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                foreach (var fileName in fileDialog.FileNames)
                {
                    // Each thumbnail takes the add button's size, so thumbnails and button share
                    // one size in the flow.
                    var pic = new ReportImageThumbnail
                    {
                        Size = addNewImage.Size,
                        BorderStyle = BorderStyle.FixedSingle,
                        ImageLocation = fileName
                    };

                    // Removes the thumbnail from the panel, so its path is no longer returned on
                    // OK.
                    pic.CloseRequest += _ => picsList.Controls.Remove(pic);

                    // Removing and re-adding the add button keeps it last in the flow panel, after
                    // every thumbnail.
                    picsList.Controls.Remove(addNewImage);
                    picsList.Controls.Add(pic);
                    picsList.Controls.Add(addNewImage);
                }
            }
        }

        private void clearCompany_Click(object sender, EventArgs e)
        {
            // Goes through the setter, so the saved last company id is also cleared and saved at
            // once.
            Company = null;
        }

        private void clearClient_Click(object sender, EventArgs e)
        {
            Client = null;
        }

        private void ReportContactSelectionForm_Load(object sender, EventArgs e)
        {
            // If the saved id matches no contact, the field becomes null, and the setter saves
            // that null back.
            var settings = ContactsManager.Instance.Settings;
            // Company is set first, then Client. Each setter saves the settings, so loading the
            // form writes them twice.
            Company = settings.Contacts.FirstOrDefault(c => c.Id == settings.LastCompanyContactId);
            Client = settings.Contacts.FirstOrDefault(c => c.Id == settings.LastClientContactId);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when non-null and only on a Dispose() call, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: three group boxes stacked in rows 0 to 2 of the table's first
        /// column, the add button as picsList's only starting child, and OK and Cancel on the form
        /// itself. Text, positions and sizes come from the form's resources through ApplyResources,
        /// keyed by each name. Layout stays suspended until the ResumeLayout calls at the end. The
        /// Load handler is hooked here, so the saved contacts appear only when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ReportContactSelectionForm));
            groupBox1 = new GroupBox();
            clearCompany = new Button();
            btnSelectCompany = new Button();
            pbCompanyLogo = new PictureBox();
            lblCompanyCompany = new Label();
            label2 = new Label();
            lblCompanyName = new Label();
            label1 = new Label();
            groupBox2 = new GroupBox();
            clearClient = new Button();
            btnSelectClient = new Button();
            pbClientLogo = new PictureBox();
            lblClientCompany = new Label();
            label4 = new Label();
            lblClientName = new Label();
            label6 = new Label();
            groupBox3 = new GroupBox();
            picsList = new FlowLayoutPanel();
            addNewImage = new Button();
            btnCancel = new Button();
            btnOk = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)pbCompanyLogo).BeginInit();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)pbClientLogo).BeginInit();
            groupBox3.SuspendLayout();
            picsList.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(clearCompany);
            groupBox1.Controls.Add(btnSelectCompany);
            groupBox1.Controls.Add(pbCompanyLogo);
            groupBox1.Controls.Add(lblCompanyCompany);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(lblCompanyName);
            groupBox1.Controls.Add(label1);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // clearCompany
            // 
            resources.ApplyResources(clearCompany, "clearCompany");
            clearCompany.Name = "clearCompany";
            clearCompany.UseVisualStyleBackColor = true;
            clearCompany.Click += clearCompany_Click;
            // 
            // btnSelectCompany
            // 
            resources.ApplyResources(btnSelectCompany, "btnSelectCompany");
            btnSelectCompany.Name = "btnSelectCompany";
            btnSelectCompany.UseVisualStyleBackColor = true;
            btnSelectCompany.Click += btnSelectCompany_Click;
            // 
            // pbCompanyLogo
            // 
            resources.ApplyResources(pbCompanyLogo, "pbCompanyLogo");
            pbCompanyLogo.Name = "pbCompanyLogo";
            pbCompanyLogo.TabStop = false;
            // 
            // lblCompanyCompany
            // 
            resources.ApplyResources(lblCompanyCompany, "lblCompanyCompany");
            lblCompanyCompany.Name = "lblCompanyCompany";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // lblCompanyName
            // 
            resources.ApplyResources(lblCompanyName, "lblCompanyName");
            lblCompanyName.Name = "lblCompanyName";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(clearClient);
            groupBox2.Controls.Add(btnSelectClient);
            groupBox2.Controls.Add(pbClientLogo);
            groupBox2.Controls.Add(lblClientCompany);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(lblClientName);
            groupBox2.Controls.Add(label6);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // clearClient
            // 
            resources.ApplyResources(clearClient, "clearClient");
            clearClient.Name = "clearClient";
            clearClient.UseVisualStyleBackColor = true;
            clearClient.Click += clearClient_Click;
            // 
            // btnSelectClient
            // 
            resources.ApplyResources(btnSelectClient, "btnSelectClient");
            btnSelectClient.Name = "btnSelectClient";
            btnSelectClient.UseVisualStyleBackColor = true;
            btnSelectClient.Click += btnSelectClient_Click;
            // 
            // pbClientLogo
            // 
            resources.ApplyResources(pbClientLogo, "pbClientLogo");
            pbClientLogo.Name = "pbClientLogo";
            pbClientLogo.TabStop = false;
            // 
            // lblClientCompany
            // 
            resources.ApplyResources(lblClientCompany, "lblClientCompany");
            lblClientCompany.Name = "lblClientCompany";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // lblClientName
            // 
            resources.ApplyResources(lblClientName, "lblClientName");
            lblClientName.Name = "lblClientName";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // groupBox3
            // 
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(picsList);
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            // 
            // picsList
            // 
            resources.ApplyResources(picsList, "picsList");
            picsList.Controls.Add(addNewImage);
            picsList.Name = "picsList";
            // 
            // addNewImage
            // 
            addNewImage.Cursor = Cursors.Hand;
            addNewImage.FlatAppearance.BorderColor = Color.Goldenrod;
            resources.ApplyResources(addNewImage, "addNewImage");
            addNewImage.Image = Resources.AddHS;
            addNewImage.Name = "addNewImage";
            addNewImage.UseVisualStyleBackColor = true;
            addNewImage.Click += addNewImage_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox2, 0, 1);
            tableLayoutPanel1.Controls.Add(groupBox3, 0, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ReportContactSelectionForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            Controls.Add(tableLayoutPanel1);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Name = "ReportContactSelectionForm";
            ShowIcon = false;
            Load += ReportContactSelectionForm_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)pbCompanyLogo).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((ISupportInitialize)pbClientLogo).EndInit();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            picsList.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
