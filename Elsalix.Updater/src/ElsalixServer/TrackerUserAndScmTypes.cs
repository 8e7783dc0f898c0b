namespace Elsalix.Updater.ElsalixServer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class ProjectScm {
        
        private int project_idField;
        
        private bool enable_anonreadField;
        
        private int scm_server_idField;
        
        private bool controlledField;
        
        private string hostnameField;
        
        private string root_directoryField;
        
        private string external_browse_urlField;
        
        private string browse_textField;
        
        private string access_textField;
        
        private int bytes_usedField;
        
        public int project_id {
            get {
                return this.project_idField;
            }
            set {
                this.project_idField = value;
            }
        }
        
        public bool enable_anonread {
            get {
                return this.enable_anonreadField;
            }
            set {
                this.enable_anonreadField = value;
            }
        }
        
        public int scm_server_id {
            get {
                return this.scm_server_idField;
            }
            set {
                this.scm_server_idField = value;
            }
        }
        
        public bool controlled {
            get {
                return this.controlledField;
            }
            set {
                this.controlledField = value;
            }
        }
        
        public string hostname {
            get {
                return this.hostnameField;
            }
            set {
                this.hostnameField = value;
            }
        }
        
        public string root_directory {
            get {
                return this.root_directoryField;
            }
            set {
                this.root_directoryField = value;
            }
        }
        
        public string external_browse_url {
            get {
                return this.external_browse_urlField;
            }
            set {
                this.external_browse_urlField = value;
            }
        }
        
        public string browse_text {
            get {
                return this.browse_textField;
            }
            set {
                this.browse_textField = value;
            }
        }
        
        public string access_text {
            get {
                return this.access_textField;
            }
            set {
                this.access_textField = value;
            }
        }
        
        public int bytes_used {
            get {
                return this.bytes_usedField;
            }
            set {
                this.bytes_usedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class Cruisecontrol {
        
        private int cruisecontrol_idField;
        
        private int project_idField;
        
        private string build_nameField;
        
        private string build_descriptionField;
        
        private int submitter_idField;
        
        public int cruisecontrol_id {
            get {
                return this.cruisecontrol_idField;
            }
            set {
                this.cruisecontrol_idField = value;
            }
        }
        
        public int project_id {
            get {
                return this.project_idField;
            }
            set {
                this.project_idField = value;
            }
        }
        
        public string build_name {
            get {
                return this.build_nameField;
            }
            set {
                this.build_nameField = value;
            }
        }
        
        public string build_description {
            get {
                return this.build_descriptionField;
            }
            set {
                this.build_descriptionField = value;
            }
        }
        
        public int submitter_id {
            get {
                return this.submitter_idField;
            }
            set {
                this.submitter_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class CruisecontrolPublisher {
        
        private int cruisecontrol_idField;
        
        private int tracker_idField;
        
        public int cruisecontrol_id {
            get {
                return this.cruisecontrol_idField;
            }
            set {
                this.cruisecontrol_idField = value;
            }
        }
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class CruisecontrolDefect {
        
        private int cruisecontrol_defect_idField;
        
        private int cruisecontrol_idField;
        
        private int tracker_item_idField;
        
        private bool openField;
        
        public int cruisecontrol_defect_id {
            get {
                return this.cruisecontrol_defect_idField;
            }
            set {
                this.cruisecontrol_defect_idField = value;
            }
        }
        
        public int cruisecontrol_id {
            get {
                return this.cruisecontrol_idField;
            }
            set {
                this.cruisecontrol_idField = value;
            }
        }
        
        public int tracker_item_id {
            get {
                return this.tracker_item_idField;
            }
            set {
                this.tracker_item_idField = value;
            }
        }
        
        public bool open {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class CruisecontrolBuild {
        
        private int cruisecontrol_build_idField;
        
        private int cruisecontrol_idField;
        
        private int cruisecontrol_defect_idField;
        
        private string build_dateField;
        
        private bool was_successfulField;
        
        private bool was_fixField;
        
        private bool was_necessaryField;
        
        private string descriptionField;
        
        public int cruisecontrol_build_id {
            get {
                return this.cruisecontrol_build_idField;
            }
            set {
                this.cruisecontrol_build_idField = value;
            }
        }
        
        public int cruisecontrol_id {
            get {
                return this.cruisecontrol_idField;
            }
            set {
                this.cruisecontrol_idField = value;
            }
        }
        
        public int cruisecontrol_defect_id {
            get {
                return this.cruisecontrol_defect_idField;
            }
            set {
                this.cruisecontrol_defect_idField = value;
            }
        }
        
        public string build_date {
            get {
                return this.build_dateField;
            }
            set {
                this.build_dateField = value;
            }
        }
        
        public bool was_successful {
            get {
                return this.was_successfulField;
            }
            set {
                this.was_successfulField = value;
            }
        }
        
        public bool was_fix {
            get {
                return this.was_fixField;
            }
            set {
                this.was_fixField = value;
            }
        }
        
        public bool was_necessary {
            get {
                return this.was_necessaryField;
            }
            set {
                this.was_necessaryField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class CruisecontrolBuildChangeUser {
        
        private int cruisecontrol_build_idField;
        
        private int user_idField;
        
        public int cruisecontrol_build_id {
            get {
                return this.cruisecontrol_build_idField;
            }
            set {
                this.cruisecontrol_build_idField = value;
            }
        }
        
        public int user_id {
            get {
                return this.user_idField;
            }
            set {
                this.user_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class CruisecontrolAssignee {
        
        private int cruisecontrol_idField;
        
        private int assigneeField;
        
        public int cruisecontrol_id {
            get {
                return this.cruisecontrol_idField;
            }
            set {
                this.cruisecontrol_idField = value;
            }
        }
        
        public int assignee {
            get {
                return this.assigneeField;
            }
            set {
                this.assigneeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerTimeCode {
        
        private int tracker_time_code_idField;
        
        private string time_nameField;
        
        public int tracker_time_code_id {
            get {
                return this.tracker_time_code_idField;
            }
            set {
                this.tracker_time_code_idField = value;
            }
        }
        
        public string time_name {
            get {
                return this.time_nameField;
            }
            set {
                this.time_nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerFull {
        
        private int tracker_idField;
        
        private int project_idField;
        
        private string tracker_nameField;
        
        private string descriptionField;
        
        private bool is_publicField;
        
        private bool restrict_browseField;
        
        private bool email_all_updatesField;
        
        private string email_addressField;
        
        private int due_periodField;
        
        private string submit_instructionsField;
        
        private string browse_instructionsField;
        
        private int datatypeField;
        
        private int item_totalField;
        
        private int open_countField;
        
        private TrackerExtraField[] extra_fieldsField;
        
        private TrackerExtraFieldElement[] extra_field_elementsField;
        
        private User[] techiniciansField;
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
        
        public int project_id {
            get {
                return this.project_idField;
            }
            set {
                this.project_idField = value;
            }
        }
        
        public string tracker_name {
            get {
                return this.tracker_nameField;
            }
            set {
                this.tracker_nameField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public bool is_public {
            get {
                return this.is_publicField;
            }
            set {
                this.is_publicField = value;
            }
        }
        
        public bool restrict_browse {
            get {
                return this.restrict_browseField;
            }
            set {
                this.restrict_browseField = value;
            }
        }
        
        public bool email_all_updates {
            get {
                return this.email_all_updatesField;
            }
            set {
                this.email_all_updatesField = value;
            }
        }
        
        public string email_address {
            get {
                return this.email_addressField;
            }
            set {
                this.email_addressField = value;
            }
        }
        
        public int due_period {
            get {
                return this.due_periodField;
            }
            set {
                this.due_periodField = value;
            }
        }
        
        public string submit_instructions {
            get {
                return this.submit_instructionsField;
            }
            set {
                this.submit_instructionsField = value;
            }
        }
        
        public string browse_instructions {
            get {
                return this.browse_instructionsField;
            }
            set {
                this.browse_instructionsField = value;
            }
        }
        
        public int datatype {
            get {
                return this.datatypeField;
            }
            set {
                this.datatypeField = value;
            }
        }
        
        public int item_total {
            get {
                return this.item_totalField;
            }
            set {
                this.item_totalField = value;
            }
        }
        
        public int open_count {
            get {
                return this.open_countField;
            }
            set {
                this.open_countField = value;
            }
        }
        
        public TrackerExtraField[] extra_fields {
            get {
                return this.extra_fieldsField;
            }
            set {
                this.extra_fieldsField = value;
            }
        }
        
        public TrackerExtraFieldElement[] extra_field_elements {
            get {
                return this.extra_field_elementsField;
            }
            set {
                this.extra_field_elementsField = value;
            }
        }
        
        public User[] techinicians {
            get {
                return this.techiniciansField;
            }
            set {
                this.techiniciansField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerExtraField {
        
        private int tracker_extra_field_idField;
        
        private int tracker_idField;
        
        private string field_nameField;
        
        private int field_typeField;
        
        private int attribute1Field;
        
        private int attribute2Field;
        
        private bool is_requiredField;
        
        private string aliasField;
        
        private int field_orderField;
        
        private bool use_in_quick_browseField;
        
        private bool show_on_submitField;
        
        private bool use_auto_assignField;
        
        private bool use_workflowField;
        
        private bool use_commit_ruleField;
        
        public int tracker_extra_field_id {
            get {
                return this.tracker_extra_field_idField;
            }
            set {
                this.tracker_extra_field_idField = value;
            }
        }
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
        
        public string field_name {
            get {
                return this.field_nameField;
            }
            set {
                this.field_nameField = value;
            }
        }
        
        public int field_type {
            get {
                return this.field_typeField;
            }
            set {
                this.field_typeField = value;
            }
        }
        
        public int attribute1 {
            get {
                return this.attribute1Field;
            }
            set {
                this.attribute1Field = value;
            }
        }
        
        public int attribute2 {
            get {
                return this.attribute2Field;
            }
            set {
                this.attribute2Field = value;
            }
        }
        
        public bool is_required {
            get {
                return this.is_requiredField;
            }
            set {
                this.is_requiredField = value;
            }
        }
        
        public string alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
        
        public int field_order {
            get {
                return this.field_orderField;
            }
            set {
                this.field_orderField = value;
            }
        }
        
        public bool use_in_quick_browse {
            get {
                return this.use_in_quick_browseField;
            }
            set {
                this.use_in_quick_browseField = value;
            }
        }
        
        public bool show_on_submit {
            get {
                return this.show_on_submitField;
            }
            set {
                this.show_on_submitField = value;
            }
        }
        
        public bool use_auto_assign {
            get {
                return this.use_auto_assignField;
            }
            set {
                this.use_auto_assignField = value;
            }
        }
        
        public bool use_workflow {
            get {
                return this.use_workflowField;
            }
            set {
                this.use_workflowField = value;
            }
        }
        
        public bool use_commit_rule {
            get {
                return this.use_commit_ruleField;
            }
            set {
                this.use_commit_ruleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerExtraFieldElement {
        
        private int element_idField;
        
        private int tracker_extra_field_idField;
        
        private string element_nameField;
        
        private int status_idField;
        
        private bool default_selectedField;
        
        private int sort_orderField;
        
        private int auto_assign_toField;
        
        private bool can_commitField;
        
        public int element_id {
            get {
                return this.element_idField;
            }
            set {
                this.element_idField = value;
            }
        }
        
        public int tracker_extra_field_id {
            get {
                return this.tracker_extra_field_idField;
            }
            set {
                this.tracker_extra_field_idField = value;
            }
        }
        
        public string element_name {
            get {
                return this.element_nameField;
            }
            set {
                this.element_nameField = value;
            }
        }
        
        public int status_id {
            get {
                return this.status_idField;
            }
            set {
                this.status_idField = value;
            }
        }
        
        public bool default_selected {
            get {
                return this.default_selectedField;
            }
            set {
                this.default_selectedField = value;
            }
        }
        
        public int sort_order {
            get {
                return this.sort_orderField;
            }
            set {
                this.sort_orderField = value;
            }
        }
        
        public int auto_assign_to {
            get {
                return this.auto_assign_toField;
            }
            set {
                this.auto_assign_toField = value;
            }
        }
        
        public bool can_commit {
            get {
                return this.can_commitField;
            }
            set {
                this.can_commitField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class User {
        
        private int user_idField;
        
        private string unix_nameField;
        
        private string emailField;
        
        private int statusField;
        
        private string create_dateField;
        
        private string timezoneField;
        
        private string date_formatField;
        
        private string addressField;
        
        private string address2Field;
        
        private string phoneField;
        
        private string faxField;
        
        private string titleField;
        
        private string firstnameField;
        
        private string lastnameField;
        
        private string country_codeField;
        
        private int language_idField;
        
        private int theme_idField;
        
        private string external_idField;
        
        private string last_loginField;
        
        private string user_text1Field;
        
        private string user_text2Field;
        
        private string user_text3Field;
        
        private string user_text4Field;
        
        private string user_text5Field;
        
        private string user_text6Field;
        
        private string password_change_dateField;
        
        public int user_id {
            get {
                return this.user_idField;
            }
            set {
                this.user_idField = value;
            }
        }
        
        public string unix_name {
            get {
                return this.unix_nameField;
            }
            set {
                this.unix_nameField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string create_date {
            get {
                return this.create_dateField;
            }
            set {
                this.create_dateField = value;
            }
        }
        
        public string timezone {
            get {
                return this.timezoneField;
            }
            set {
                this.timezoneField = value;
            }
        }
        
        public string date_format {
            get {
                return this.date_formatField;
            }
            set {
                this.date_formatField = value;
            }
        }
        
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public string address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        public string phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string firstname {
            get {
                return this.firstnameField;
            }
            set {
                this.firstnameField = value;
            }
        }
        
        public string lastname {
            get {
                return this.lastnameField;
            }
            set {
                this.lastnameField = value;
            }
        }
        
        public string country_code {
            get {
                return this.country_codeField;
            }
            set {
                this.country_codeField = value;
            }
        }
        
        public int language_id {
            get {
                return this.language_idField;
            }
            set {
                this.language_idField = value;
            }
        }
        
        public int theme_id {
            get {
                return this.theme_idField;
            }
            set {
                this.theme_idField = value;
            }
        }
        
        public string external_id {
            get {
                return this.external_idField;
            }
            set {
                this.external_idField = value;
            }
        }
        
        public string last_login {
            get {
                return this.last_loginField;
            }
            set {
                this.last_loginField = value;
            }
        }
        
        public string user_text1 {
            get {
                return this.user_text1Field;
            }
            set {
                this.user_text1Field = value;
            }
        }
        
        public string user_text2 {
            get {
                return this.user_text2Field;
            }
            set {
                this.user_text2Field = value;
            }
        }
        
        public string user_text3 {
            get {
                return this.user_text3Field;
            }
            set {
                this.user_text3Field = value;
            }
        }
        
        public string user_text4 {
            get {
                return this.user_text4Field;
            }
            set {
                this.user_text4Field = value;
            }
        }
        
        public string user_text5 {
            get {
                return this.user_text5Field;
            }
            set {
                this.user_text5Field = value;
            }
        }
        
        public string user_text6 {
            get {
                return this.user_text6Field;
            }
            set {
                this.user_text6Field = value;
            }
        }
        
        public string password_change_date {
            get {
                return this.password_change_dateField;
            }
            set {
                this.password_change_dateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class Tracker {
        
        private int tracker_idField;
        
        private int project_idField;
        
        private string tracker_nameField;
        
        private string descriptionField;
        
        private bool is_publicField;
        
        private bool restrict_browseField;
        
        private bool email_all_updatesField;
        
        private string email_addressField;
        
        private int due_periodField;
        
        private string submit_instructionsField;
        
        private string browse_instructionsField;
        
        private int datatypeField;
        
        private int item_totalField;
        
        private int open_countField;
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
        
        public int project_id {
            get {
                return this.project_idField;
            }
            set {
                this.project_idField = value;
            }
        }
        
        public string tracker_name {
            get {
                return this.tracker_nameField;
            }
            set {
                this.tracker_nameField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public bool is_public {
            get {
                return this.is_publicField;
            }
            set {
                this.is_publicField = value;
            }
        }
        
        public bool restrict_browse {
            get {
                return this.restrict_browseField;
            }
            set {
                this.restrict_browseField = value;
            }
        }
        
        public bool email_all_updates {
            get {
                return this.email_all_updatesField;
            }
            set {
                this.email_all_updatesField = value;
            }
        }
        
        public string email_address {
            get {
                return this.email_addressField;
            }
            set {
                this.email_addressField = value;
            }
        }
        
        public int due_period {
            get {
                return this.due_periodField;
            }
            set {
                this.due_periodField = value;
            }
        }
        
        public string submit_instructions {
            get {
                return this.submit_instructionsField;
            }
            set {
                this.submit_instructionsField = value;
            }
        }
        
        public string browse_instructions {
            get {
                return this.browse_instructionsField;
            }
            set {
                this.browse_instructionsField = value;
            }
        }
        
        public int datatype {
            get {
                return this.datatypeField;
            }
            set {
                this.datatypeField = value;
            }
        }
        
        public int item_total {
            get {
                return this.item_totalField;
            }
            set {
                this.item_totalField = value;
            }
        }
        
        public int open_count {
            get {
                return this.open_countField;
            }
            set {
                this.open_countField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerQueryField {
        
        private int tracker_query_idField;
        
        private string query_field_typeField;
        
        private int query_field_idField;
        
        private string query_field_valuesField;
        
        public int tracker_query_id {
            get {
                return this.tracker_query_idField;
            }
            set {
                this.tracker_query_idField = value;
            }
        }
        
        public string query_field_type {
            get {
                return this.query_field_typeField;
            }
            set {
                this.query_field_typeField = value;
            }
        }
        
        public int query_field_id {
            get {
                return this.query_field_idField;
            }
            set {
                this.query_field_idField = value;
            }
        }
        
        public string query_field_values {
            get {
                return this.query_field_valuesField;
            }
            set {
                this.query_field_valuesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerQuery {
        
        private int tracker_query_idField;
        
        private int tracker_idField;
        
        private int user_idField;
        
        private string query_nameField;
        
        private bool is_sharedField;
        
        public int tracker_query_id {
            get {
                return this.tracker_query_idField;
            }
            set {
                this.tracker_query_idField = value;
            }
        }
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
        
        public int user_id {
            get {
                return this.user_idField;
            }
            set {
                this.user_idField = value;
            }
        }
        
        public string query_name {
            get {
                return this.query_nameField;
            }
            set {
                this.query_nameField = value;
            }
        }
        
        public bool is_shared {
            get {
                return this.is_sharedField;
            }
            set {
                this.is_sharedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerItemShort {
        
        private int tracker_idField;
        
        private int tracker_item_idField;
        
        private int status_idField;
        
        private int priorityField;
        
        private int submitted_byField;
        
        private string open_dateField;
        
        private string close_dateField;
        
        private string summaryField;
        
        private TrackerItemAssignee[] assigneesField;
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
        
        public int tracker_item_id {
            get {
                return this.tracker_item_idField;
            }
            set {
                this.tracker_item_idField = value;
            }
        }
        
        public int status_id {
            get {
                return this.status_idField;
            }
            set {
                this.status_idField = value;
            }
        }
        
        public int priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public int submitted_by {
            get {
                return this.submitted_byField;
            }
            set {
                this.submitted_byField = value;
            }
        }
        
        public string open_date {
            get {
                return this.open_dateField;
            }
            set {
                this.open_dateField = value;
            }
        }
        
        public string close_date {
            get {
                return this.close_dateField;
            }
            set {
                this.close_dateField = value;
            }
        }
        
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
        
        public TrackerItemAssignee[] assignees {
            get {
                return this.assigneesField;
            }
            set {
                this.assigneesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerItemAssignee {
        
        private int tracker_item_idField;
        
        private int assigneeField;
        
        private int percent_utilizationField;
        
        public int tracker_item_id {
            get {
                return this.tracker_item_idField;
            }
            set {
                this.tracker_item_idField = value;
            }
        }
        
        public int assignee {
            get {
                return this.assigneeField;
            }
            set {
                this.assigneeField = value;
            }
        }
        
        public int percent_utilization {
            get {
                return this.percent_utilizationField;
            }
            set {
                this.percent_utilizationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerItemFull {
        
        private int tracker_idField;
        
        private int tracker_item_idField;
        
        private int status_idField;
        
        private int priorityField;
        
        private int submitted_byField;
        
        private string open_dateField;
        
        private string close_dateField;
        
        private string summaryField;
        
        private string detailsField;
        
        private string last_modified_dateField;
        
        private int last_modified_byField;
        
        private int sort_orderField;
        
        private int parent_idField;
        
        private TrackerExtraFieldData[] extra_field_dataField;
        
        private TrackerItemAssignee[] assigneesField;
        
        private TrackerItemMessage[] messagesField;
        
        private TrackerItemScmCommit[] scm_commitsField;
        
        private TrackerItemTime[] timesField;
        
        private TrackerItemDuplicate[] duplicatesField;
        
        private TrackerItemRelation[] relationsField;
        
        public int tracker_id {
            get {
                return this.tracker_idField;
            }
            set {
                this.tracker_idField = value;
            }
        }
        
        public int tracker_item_id {
            get {
                return this.tracker_item_idField;
            }
            set {
                this.tracker_item_idField = value;
            }
        }
        
        public int status_id {
            get {
                return this.status_idField;
            }
            set {
                this.status_idField = value;
            }
        }
        
        public int priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public int submitted_by {
            get {
                return this.submitted_byField;
            }
            set {
                this.submitted_byField = value;
            }
        }
        
        public string open_date {
            get {
                return this.open_dateField;
            }
            set {
                this.open_dateField = value;
            }
        }
        
        public string close_date {
            get {
                return this.close_dateField;
            }
            set {
                this.close_dateField = value;
            }
        }
        
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
        
        public string details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
        
        public string last_modified_date {
            get {
                return this.last_modified_dateField;
            }
            set {
                this.last_modified_dateField = value;
            }
        }
        
        public int last_modified_by {
            get {
                return this.last_modified_byField;
            }
            set {
                this.last_modified_byField = value;
            }
        }
        
        public int sort_order {
            get {
                return this.sort_orderField;
            }
            set {
                this.sort_orderField = value;
            }
        }
        
        public int parent_id {
            get {
                return this.parent_idField;
            }
            set {
                this.parent_idField = value;
            }
        }
        
        public TrackerExtraFieldData[] extra_field_data {
            get {
                return this.extra_field_dataField;
            }
            set {
                this.extra_field_dataField = value;
            }
        }
        
        public TrackerItemAssignee[] assignees {
            get {
                return this.assigneesField;
            }
            set {
                this.assigneesField = value;
            }
        }
        
        public TrackerItemMessage[] messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
        
        public TrackerItemScmCommit[] scm_commits {
            get {
                return this.scm_commitsField;
            }
            set {
                this.scm_commitsField = value;
            }
        }
        
        public TrackerItemTime[] times {
            get {
                return this.timesField;
            }
            set {
                this.timesField = value;
            }
        }
        
        public TrackerItemDuplicate[] duplicates {
            get {
                return this.duplicatesField;
            }
            set {
                this.duplicatesField = value;
            }
        }
        
        public TrackerItemRelation[] relations {
            get {
                return this.relationsField;
            }
            set {
                this.relationsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerExtraFieldData {
        
        private int tracker_extra_field_idField;
        
        private string field_dataField;
        
        private int tracker_extra_field_data_idField;
        
        private int tracker_item_idField;
        
        public int tracker_extra_field_id {
            get {
                return this.tracker_extra_field_idField;
            }
            set {
                this.tracker_extra_field_idField = value;
            }
        }
        
        public string field_data {
            get {
                return this.field_dataField;
            }
            set {
                this.field_dataField = value;
            }
        }
        
        public int tracker_extra_field_data_id {
            get {
                return this.tracker_extra_field_data_idField;
            }
            set {
                this.tracker_extra_field_data_idField = value;
            }
        }
        
        public int tracker_item_id {
            get {
                return this.tracker_item_idField;
            }
            set {
                this.tracker_item_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public class TrackerItemMessage {
        
        private int tracker_item_message_idField;
        
        private int tracker_item_idField;
        
        private int submitted_byField;
        
        private string adddateField;
        
        private string bodyField;
        
        public int tracker_item_message_id {
            get {
                return this.tracker_item_message_idField;
            }
            set {
                this.tracker_item_message_idField = value;
            }
        }
        
        public int tracker_item_id {
            get {
                return this.tracker_item_idField;
            }
            set {
                this.tracker_item_idField = value;
            }
        }
        
        public int submitted_by {
            get {
                return this.submitted_byField;
            }
            set {
                this.submitted_byField = value;
            }
        }
        
        public string adddate {
            get {
                return this.adddateField;
            }
            set {
                this.adddateField = value;
            }
        }
        
        public string body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
    }
}
