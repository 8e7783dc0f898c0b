using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Elsalix.Updater.ElsalixServer {
    /// <remarks/>
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private void OnaddForumOperationCompleted(object arg) {
            if ((this.addForumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addForumCompleted(this, new addForumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#deleteForum", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteForum")]
        public int deleteForum(string sessionHash, int forum_id) {
            object[] results = this.Invoke("deleteForum", new object[] {
                        sessionHash,
                        forum_id});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void deleteForumAsync(string sessionHash, int forum_id) {
            this.deleteForumAsync(sessionHash, forum_id, null);
        }

        /// <remarks/>
        public void deleteForumAsync(string sessionHash, int forum_id, object userState) {
            if ((this.deleteForumOperationCompleted == null)) {
                this.deleteForumOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteForumOperationCompleted);
            }
            this.InvokeAsync("deleteForum", new object[] {
                        sessionHash,
                        forum_id}, this.deleteForumOperationCompleted, userState);
        }

        private void OndeleteForumOperationCompleted(object arg) {
            if ((this.deleteForumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteForumCompleted(this, new deleteForumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#getForumThreads", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForumThreads")]
        public ForumThread[] getForumThreads(string sessionHash, int forum_id, int created_by, string thread_name, int msg_count_min, int msg_count_max, string recent_date_min, string recent_date_max) {
            object[] results = this.Invoke("getForumThreads", new object[] {
                        sessionHash,
                        forum_id,
                        created_by,
                        thread_name,
                        msg_count_min,
                        msg_count_max,
                        recent_date_min,
                        recent_date_max});
            return ((ForumThread[])(results[0]));
        }

        /// <remarks/>
        public void getForumThreadsAsync(string sessionHash, int forum_id, int created_by, string thread_name, int msg_count_min, int msg_count_max, string recent_date_min, string recent_date_max) {
            this.getForumThreadsAsync(sessionHash, forum_id, created_by, thread_name, msg_count_min, msg_count_max, recent_date_min, recent_date_max, null);
        }

        /// <remarks/>
        public void getForumThreadsAsync(string sessionHash, int forum_id, int created_by, string thread_name, int msg_count_min, int msg_count_max, string recent_date_min, string recent_date_max, object userState) {
            if ((this.getForumThreadsOperationCompleted == null)) {
                this.getForumThreadsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumThreadsOperationCompleted);
            }
            this.InvokeAsync("getForumThreads", new object[] {
                        sessionHash,
                        forum_id,
                        created_by,
                        thread_name,
                        msg_count_min,
                        msg_count_max,
                        recent_date_min,
                        recent_date_max}, this.getForumThreadsOperationCompleted, userState);
        }

        private void OngetForumThreadsOperationCompleted(object arg) {
            if ((this.getForumThreadsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumThreadsCompleted(this, new getForumThreadsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#getForumThread", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForumThread")]
        public ForumThread[] getForumThreadArray(string sessionHash, int forum_thread_id) {
            object[] results = this.Invoke("getForumThreadArray", new object[] {
                        sessionHash,
                        forum_thread_id});
            return ((ForumThread[])(results[0]));
        }

        /// <remarks/>
        public void getForumThreadArrayAsync(string sessionHash, int forum_thread_id) {
            this.getForumThreadArrayAsync(sessionHash, forum_thread_id, null);
        }

        /// <remarks/>
        public void getForumThreadArrayAsync(string sessionHash, int forum_thread_id, object userState) {
            if ((this.getForumThreadArrayOperationCompleted == null)) {
                this.getForumThreadArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumThreadArrayOperationCompleted);
            }
            this.InvokeAsync("getForumThreadArray", new object[] {
                        sessionHash,
                        forum_thread_id}, this.getForumThreadArrayOperationCompleted, userState);
        }

        private void OngetForumThreadArrayOperationCompleted(object arg) {
            if ((this.getForumThreadArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumThreadArrayCompleted(this, new getForumThreadArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#getForumThread", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForumThread")]
        public ForumThread getForumThread(string sessionHash, int forum_thread_id) {
            object[] results = this.Invoke("getForumThread", new object[] {
                        sessionHash,
                        forum_thread_id});
            return ((ForumThread)(results[0]));
        }

        /// <remarks/>
        public void getForumThreadAsync(string sessionHash, int forum_thread_id) {
            this.getForumThreadAsync(sessionHash, forum_thread_id, null);
        }

        /// <remarks/>
        public void getForumThreadAsync(string sessionHash, int forum_thread_id, object userState) {
            if ((this.getForumThreadOperationCompleted == null)) {
                this.getForumThreadOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumThreadOperationCompleted);
            }
            this.InvokeAsync("getForumThread", new object[] {
                        sessionHash,
                        forum_thread_id}, this.getForumThreadOperationCompleted, userState);
        }

        private void OngetForumThreadOperationCompleted(object arg) {
            if ((this.getForumThreadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumThreadCompleted(this, new getForumThreadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#updateForumThread", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateForumThread")]
        public int updateForumThread(string sessionHash, int forum_thread_id, string thread_name) {
            object[] results = this.Invoke("updateForumThread", new object[] {
                        sessionHash,
                        forum_thread_id,
                        thread_name});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void updateForumThreadAsync(string sessionHash, int forum_thread_id, string thread_name) {
            this.updateForumThreadAsync(sessionHash, forum_thread_id, thread_name, null);
        }

        /// <remarks/>
        public void updateForumThreadAsync(string sessionHash, int forum_thread_id, string thread_name, object userState) {
            if ((this.updateForumThreadOperationCompleted == null)) {
                this.updateForumThreadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateForumThreadOperationCompleted);
            }
            this.InvokeAsync("updateForumThread", new object[] {
                        sessionHash,
                        forum_thread_id,
                        thread_name}, this.updateForumThreadOperationCompleted, userState);
        }

        private void OnupdateForumThreadOperationCompleted(object arg) {
            if ((this.updateForumThreadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateForumThreadCompleted(this, new updateForumThreadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#addForumThread", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addForumThread")]
        public int addForumThread(string sessionHash, int forum_id, string thread_name) {
            object[] results = this.Invoke("addForumThread", new object[] {
                        sessionHash,
                        forum_id,
                        thread_name});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void addForumThreadAsync(string sessionHash, int forum_id, string thread_name) {
            this.addForumThreadAsync(sessionHash, forum_id, thread_name, null);
        }

        /// <remarks/>
        public void addForumThreadAsync(string sessionHash, int forum_id, string thread_name, object userState) {
            if ((this.addForumThreadOperationCompleted == null)) {
                this.addForumThreadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddForumThreadOperationCompleted);
            }
            this.InvokeAsync("addForumThread", new object[] {
                        sessionHash,
                        forum_id,
                        thread_name}, this.addForumThreadOperationCompleted, userState);
        }

        private void OnaddForumThreadOperationCompleted(object arg) {
            if ((this.addForumThreadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addForumThreadCompleted(this, new addForumThreadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#deleteForumThread", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteForumThread")]
        public int deleteForumThread(string sessionHash, int forum_thread_id) {
            object[] results = this.Invoke("deleteForumThread", new object[] {
                        sessionHash,
                        forum_thread_id});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void deleteForumThreadAsync(string sessionHash, int forum_thread_id) {
            this.deleteForumThreadAsync(sessionHash, forum_thread_id, null);
        }

        /// <remarks/>
        public void deleteForumThreadAsync(string sessionHash, int forum_thread_id, object userState) {
            if ((this.deleteForumThreadOperationCompleted == null)) {
                this.deleteForumThreadOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteForumThreadOperationCompleted);
            }
            this.InvokeAsync("deleteForumThread", new object[] {
                        sessionHash,
                        forum_thread_id}, this.deleteForumThreadOperationCompleted, userState);
        }

        private void OndeleteForumThreadOperationCompleted(object arg) {
            if ((this.deleteForumThreadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteForumThreadCompleted(this, new deleteForumThreadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#getForumMessages", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForumMessages")]
        public ForumMessage[] getForumMessages(string sessionHash, int forum_thread_id, int created_by, string subject, string body, string post_date_min, string post_date_max, int parent_forum_message_id, string mail_msg_id, string mail_sender, int is_approved) {
            object[] results = this.Invoke("getForumMessages", new object[] {
                        sessionHash,
                        forum_thread_id,
                        created_by,
                        subject,
                        body,
                        post_date_min,
                        post_date_max,
                        parent_forum_message_id,
                        mail_msg_id,
                        mail_sender,
                        is_approved});
            return ((ForumMessage[])(results[0]));
        }

        /// <remarks/>
        public void getForumMessagesAsync(string sessionHash, int forum_thread_id, int created_by, string subject, string body, string post_date_min, string post_date_max, int parent_forum_message_id, string mail_msg_id, string mail_sender, int is_approved) {
            this.getForumMessagesAsync(sessionHash, forum_thread_id, created_by, subject, body, post_date_min, post_date_max, parent_forum_message_id, mail_msg_id, mail_sender, is_approved, null);
        }

        /// <remarks/>
        public void getForumMessagesAsync(string sessionHash, int forum_thread_id, int created_by, string subject, string body, string post_date_min, string post_date_max, int parent_forum_message_id, string mail_msg_id, string mail_sender, int is_approved, object userState) {
            if ((this.getForumMessagesOperationCompleted == null)) {
                this.getForumMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumMessagesOperationCompleted);
            }
            this.InvokeAsync("getForumMessages", new object[] {
                        sessionHash,
                        forum_thread_id,
                        created_by,
                        subject,
                        body,
                        post_date_min,
                        post_date_max,
                        parent_forum_message_id,
                        mail_msg_id,
                        mail_sender,
                        is_approved}, this.getForumMessagesOperationCompleted, userState);
        }

        private void OngetForumMessagesOperationCompleted(object arg) {
            if ((this.getForumMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumMessagesCompleted(this, new getForumMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#getForumMessage", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForumMessage")]
        public ForumMessage[] getForumMessageArray(string sessionHash, int forum_message_id) {
            object[] results = this.Invoke("getForumMessageArray", new object[] {
                        sessionHash,
                        forum_message_id});
            return ((ForumMessage[])(results[0]));
        }

        /// <remarks/>
        public void getForumMessageArrayAsync(string sessionHash, int forum_message_id) {
            this.getForumMessageArrayAsync(sessionHash, forum_message_id, null);
        }

        /// <remarks/>
        public void getForumMessageArrayAsync(string sessionHash, int forum_message_id, object userState) {
            if ((this.getForumMessageArrayOperationCompleted == null)) {
                this.getForumMessageArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumMessageArrayOperationCompleted);
            }
            this.InvokeAsync("getForumMessageArray", new object[] {
                        sessionHash,
                        forum_message_id}, this.getForumMessageArrayOperationCompleted, userState);
        }

        private void OngetForumMessageArrayOperationCompleted(object arg) {
            if ((this.getForumMessageArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumMessageArrayCompleted(this, new getForumMessageArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#getForumMessage", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForumMessage")]
        public ForumMessage getForumMessage(string sessionHash, int forum_message_id) {
            object[] results = this.Invoke("getForumMessage", new object[] {
                        sessionHash,
                        forum_message_id});
            return ((ForumMessage)(results[0]));
        }

        /// <remarks/>
        public void getForumMessageAsync(string sessionHash, int forum_message_id) {
            this.getForumMessageAsync(sessionHash, forum_message_id, null);
        }

        /// <remarks/>
        public void getForumMessageAsync(string sessionHash, int forum_message_id, object userState) {
            if ((this.getForumMessageOperationCompleted == null)) {
                this.getForumMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumMessageOperationCompleted);
            }
            this.InvokeAsync("getForumMessage", new object[] {
                        sessionHash,
                        forum_message_id}, this.getForumMessageOperationCompleted, userState);
        }

        private void OngetForumMessageOperationCompleted(object arg) {
            if ((this.getForumMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumMessageCompleted(this, new getForumMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#updateForumMessage", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateForumMessage")]
        public int updateForumMessage(string sessionHash, int forum_message_id, string subject, string body, bool is_approved) {
            object[] results = this.Invoke("updateForumMessage", new object[] {
                        sessionHash,
                        forum_message_id,
                        subject,
                        body,
                        is_approved});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void updateForumMessageAsync(string sessionHash, int forum_message_id, string subject, string body, bool is_approved) {
            this.updateForumMessageAsync(sessionHash, forum_message_id, subject, body, is_approved, null);
        }

        /// <remarks/>
        public void updateForumMessageAsync(string sessionHash, int forum_message_id, string subject, string body, bool is_approved, object userState) {
            if ((this.updateForumMessageOperationCompleted == null)) {
                this.updateForumMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateForumMessageOperationCompleted);
            }
            this.InvokeAsync("updateForumMessage", new object[] {
                        sessionHash,
                        forum_message_id,
                        subject,
                        body,
                        is_approved}, this.updateForumMessageOperationCompleted, userState);
        }

        private void OnupdateForumMessageOperationCompleted(object arg) {
            if ((this.updateForumMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateForumMessageCompleted(this, new updateForumMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#addForumMessage", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addForumMessage")]
        public int addForumMessage(string sessionHash, int forum_thread_id, string subject, string body, int parent_forum_message_id, string mail_msg_id, string mail_sender, bool is_approved) {
            object[] results = this.Invoke("addForumMessage", new object[] {
                        sessionHash,
                        forum_thread_id,
                        subject,
                        body,
                        parent_forum_message_id,
                        mail_msg_id,
                        mail_sender,
                        is_approved});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void addForumMessageAsync(string sessionHash, int forum_thread_id, string subject, string body, int parent_forum_message_id, string mail_msg_id, string mail_sender, bool is_approved) {
            this.addForumMessageAsync(sessionHash, forum_thread_id, subject, body, parent_forum_message_id, mail_msg_id, mail_sender, is_approved, null);
        }

        /// <remarks/>
        public void addForumMessageAsync(string sessionHash, int forum_thread_id, string subject, string body, int parent_forum_message_id, string mail_msg_id, string mail_sender, bool is_approved, object userState) {
            if ((this.addForumMessageOperationCompleted == null)) {
                this.addForumMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddForumMessageOperationCompleted);
            }
            this.InvokeAsync("addForumMessage", new object[] {
                        sessionHash,
                        forum_thread_id,
                        subject,
                        body,
                        parent_forum_message_id,
                        mail_msg_id,
                        mail_sender,
                        is_approved}, this.addForumMessageOperationCompleted, userState);
        }

        private void OnaddForumMessageOperationCompleted(object arg) {
            if ((this.addForumMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addForumMessageCompleted(this, new addForumMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://soap.example#deleteForumMessage", RequestNamespace="https://soap.example", ResponseNamespace="https://soap.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteForumMessage")]
        public int deleteForumMessage(string sessionHash, int forum_message_id) {
            object[] results = this.Invoke("deleteForumMessage", new object[] {
                        sessionHash,
                        forum_message_id});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void deleteForumMessageAsync(string sessionHash, int forum_message_id) {
            this.deleteForumMessageAsync(sessionHash, forum_message_id, null);
        }

        /// <remarks/>
        public void deleteForumMessageAsync(string sessionHash, int forum_message_id, object userState) {
            if ((this.deleteForumMessageOperationCompleted == null)) {
                this.deleteForumMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteForumMessageOperationCompleted);
            }
            this.InvokeAsync("deleteForumMessage", new object[] {
                        sessionHash,
                        forum_message_id}, this.deleteForumMessageOperationCompleted, userState);
        }

        private void OndeleteForumMessageOperationCompleted(object arg) {
            if ((this.deleteForumMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteForumMessageCompleted(this, new deleteForumMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://gforgegroup.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    public partial class Association {
        
        private string sectionField;
        
        private int ref_idField;
        
        private string to_sectionField;
        
        private int to_ref_idField;
        
        private string commentField;
        
        private string associated_item_descriptionField;
        
        private string associated_item_urlField;
        
        /// <remarks/>
        public string section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
            }
        }
        
        /// <remarks/>
        public int ref_id {
            get {
                return this.ref_idField;
            }
            set {
                this.ref_idField = value;
            }
        }
        
        /// <remarks/>
        public string to_section {
            get {
                return this.to_sectionField;
            }
            set {
                this.to_sectionField = value;
            }
        }
        
        /// <remarks/>
        public int to_ref_id {
            get {
                return this.to_ref_idField;
            }
            set {
                this.to_ref_idField = value;
            }
        }
        
        /// <remarks/>
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <remarks/>
        public string associated_item_description {
            get {
                return this.associated_item_descriptionField;
            }
            set {
                this.associated_item_descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string associated_item_url {
            get {
                return this.associated_item_urlField;
            }
            set {
                this.associated_item_urlField = value;
            }
        }
    }
}
