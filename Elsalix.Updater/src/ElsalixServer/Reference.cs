namespace Elsalix.Updater.ElsalixServer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public partial class ForumMessage  {
        
        private int forum_message_idField;
        
        private int forum_thread_idField;
        
        private int created_byField;
        
        private string subjectField;
        
        private string bodyField;
        
        private string post_dateField;
        
        private int parent_forum_message_idField;
        
        private string mail_msg_idField;
        
        private string mail_senderField;
        
        private int is_approvedField;
        
        public int forum_message_id {
            get {
                return this.forum_message_idField;
            }
            set {
                this.forum_message_idField = value;
            }
        }
        
        public int forum_thread_id {
            get {
                return this.forum_thread_idField;
            }
            set {
                this.forum_thread_idField = value;
            }
        }
        
        public int created_by {
            get {
                return this.created_byField;
            }
            set {
                this.created_byField = value;
            }
        }
        
        public string subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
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
        
        public string post_date {
            get {
                return this.post_dateField;
            }
            set {
                this.post_dateField = value;
            }
        }
        
        public int parent_forum_message_id {
            get {
                return this.parent_forum_message_idField;
            }
            set {
                this.parent_forum_message_idField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string mail_msg_id {
            get {
                return this.mail_msg_idField;
            }
            set {
                this.mail_msg_idField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string mail_sender {
            get {
                return this.mail_senderField;
            }
            set {
                this.mail_senderField = value;
            }
        }
        
        public int is_approved {
            get {
                return this.is_approvedField;
            }
            set {
                this.is_approvedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public partial class ForumThread  {
        
        private int forum_thread_idField;
        
        private int forum_idField;
        
        private int created_byField;
        
        private string thread_nameField;
        
        private int message_countField;
        
        private string most_recent_dateField;
        
        public int forum_thread_id {
            get {
                return this.forum_thread_idField;
            }
            set {
                this.forum_thread_idField = value;
            }
        }
        
        public int forum_id {
            get {
                return this.forum_idField;
            }
            set {
                this.forum_idField = value;
            }
        }
        
        public int created_by {
            get {
                return this.created_byField;
            }
            set {
                this.created_byField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string thread_name {
            get {
                return this.thread_nameField;
            }
            set {
                this.thread_nameField = value;
            }
        }
        
        public int message_count {
            get {
                return this.message_countField;
            }
            set {
                this.message_countField = value;
            }
        }
        
        public string most_recent_date {
            get {
                return this.most_recent_dateField;
            }
            set {
                this.most_recent_dateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    public partial class Forum  {
        
        private int forum_idField;
        
        private string sectionField;
        
        private int ref_idField;
        
        private string forum_nameField;
        
        private bool is_publicField;
        
        private string descriptionField;
        
        private string send_all_posts_toField;
        
        private int thread_countField;
        
        private int message_countField;
        
        private string most_recent_dateField;
        
        private int moderation_levelField;
        
        public int forum_id {
            get {
                return this.forum_idField;
            }
            set {
                this.forum_idField = value;
            }
        }
        
        public string section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
            }
        }
        
        public int ref_id {
            get {
                return this.ref_idField;
            }
            set {
                this.ref_idField = value;
            }
        }
        
        public string forum_name {
            get {
                return this.forum_nameField;
            }
            set {
                this.forum_nameField = value;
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
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string send_all_posts_to {
            get {
                return this.send_all_posts_toField;
            }
            set {
                this.send_all_posts_toField = value;
            }
        }
        
        public int thread_count {
            get {
                return this.thread_countField;
            }
            set {
                this.thread_countField = value;
            }
        }
        
        public int message_count {
            get {
                return this.message_countField;
            }
            set {
                this.message_countField = value;
            }
        }
        
        public string most_recent_date {
            get {
                return this.most_recent_dateField;
            }
            set {
                this.most_recent_dateField = value;
            }
        }
        
        public int moderation_level {
            get {
                return this.moderation_levelField;
            }
            set {
                this.moderation_levelField = value;
            }
        }
    }
}
