/*
 * Dialog that picks a company contact and a client contact for a report, showing each one's name,
 * company and logo. The select buttons open a ContactsManagementForm, and the clear buttons assign
 * null. Each assignment through Company or Client also writes that contact's id into the shared
 * ContactsManager settings and saves them at once. On Load those ids are looked up again, so the
 * previous choice reappears. OK copies both contacts into Contacts when it is set.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer;

public sealed class ReportContactOnlyForm : PowerViewBaseForm
{
    /// <summary>
    /// Assigned only through Company, so the labels, logo and stored id stay in step with it.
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
    private Button btnCancel;
    private Button btnOk;
    private Button clearCompany;
    private Button clearClient;

    public ReportContactOnlyForm() => InitializeComponent();

    public Contact Company
    {
        get => _companyContact;
        // Null puts the localized not-available text in both labels and clears the logo. The id is
        // saved on every assignment, so clearing also forgets the last company.
        set
        {
            _companyContact = value;
            lblCompanyName.Text = _companyContact != null ? _companyContact.Name : Localization.GetString("ReportValueNotAvailable");
            lblCompanyCompany.Text = _companyContact != null ? _companyContact.Company : Localization.GetString("ReportValueNotAvailable");
            pbCompanyLogo.ImageLocation = _companyContact?.LogoPath;
            var settings = ContactsManager.Instance.Settings;
            settings.LastCompanyContactId = _companyContact?.Id;
            ContactsManager.Instance.SaveSettings();
        }
    }

    public Contact Client
    {
        get => _clientContact;
        // Mirrors Company but records LastClientContactId.
        set
        {
            _clientContact = value;
            lblClientName.Text = _clientContact != null ? _clientContact.Name : Localization.GetString("ReportValueNotAvailable");
            lblClientCompany.Text = _clientContact != null ? _clientContact.Company : Localization.GetString("ReportValueNotAvailable");
            pbClientLogo.ImageLocation = _clientContact?.LogoPath;
            var settings = ContactsManager.Instance.Settings;
            settings.LastClientContactId = _clientContact?.Id;
            ContactsManager.Instance.SaveSettings();
        }
    }

    public IContacts Contacts { get; }

    private void btnSelectCompany_Click(object sender, EventArgs e)
    {
        using var form = new ContactsManagementForm();
        // Any result other than Cancel takes the form's SelectedItem.
        if (form.ShowDialog() != DialogResult.Cancel)
            Company = form.SelectedItem;
    }

    private void btnSelectClient_Click(object sender, EventArgs e)
    {
        using var form = new ContactsManagementForm();
        if (form.ShowDialog() != DialogResult.Cancel)
            Client = form.SelectedItem;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // With Contacts null, OK only closes the dialog.
        if (Contacts != null)
        {
            Contacts.Company = Company;
            Contacts.Client = Client;
        }
        DialogResult = DialogResult.OK;
    }

    private void clearCompany_Click(object sender, EventArgs e)
    {
        Company = null;
    }

    private void clearClient_Click(object sender, EventArgs e)
    {
        Client = null;
    }

    private void ReportContactOnlyForm_Load(object sender, EventArgs e)
    {
        var settings = ContactsManager.Instance.Settings;
        // FirstOrDefault yields null when no stored contact has that id. The setter then shows the
        // not-available text and saves a null id.
        Company = settings.Contacts.FirstOrDefault(c => c.Id == settings.LastCompanyContactId);
        Client = settings.Contacts.FirstOrDefault(c => c.Id == settings.LastClientContactId);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Texts, positions and sizes come from the form's resources via ApplyResources.
    /// AutoScaleMode.None leaves those sizes unscaled.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(ReportContactOnlyForm));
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
        btnCancel = new Button();
        btnOk = new Button();
        groupBox1.SuspendLayout();
        ((ISupportInitialize)pbCompanyLogo).BeginInit();
        groupBox2.SuspendLayout();
        ((ISupportInitialize)pbClientLogo).BeginInit();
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
        // ReportContactOnlyForm
        // 
        AutoScaleMode = AutoScaleMode.None;
        resources.ApplyResources(this, "$this");
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        Controls.Add(groupBox2);
        Controls.Add(groupBox1);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ReportContactOnlyForm";
        ShowIcon = false;
        Load += ReportContactOnlyForm_Load;
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ((ISupportInitialize)pbCompanyLogo).EndInit();
        groupBox2.ResumeLayout(false);
        groupBox2.PerformLayout();
        ((ISupportInitialize)pbClientLogo).EndInit();
        ResumeLayout(false);
    }
}
