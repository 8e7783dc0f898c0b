/*
 * Client stubs for a remote SOAP RPC service that reads, creates, updates and deletes users and
 * projects and reads project templates and audit trails, with warning 1591 (missing XML comment)
 * turned off around them. Each operation has a blocking method that passes its arguments to Invoke
 * and casts the first result. Each also has a pair of Async methods that start the same call
 * through InvokeAsync, and a private callback that raises the matching Completed event when the
 * call finishes. Every call sends sessionHash first. The async path keeps one SendOrPostCallback
 * field per operation, built the first time it is needed and reused after that.
 */
#pragma warning disable 1591

namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Runs when an async getDiskUsages call finishes. InvokeAsync posts this callback through
        /// the SynchronizationContext captured when the call started, so under a UI message loop
        /// the handler runs on that thread rather than on a worker thread.
        /// </summary>
        private void OngetDiskUsagesOperationCompleted(object arg) {
            // If nobody has subscribed, the finished call is dropped without a trace. That
            // includes a server fault held in Error, because nothing else reads these results.
            if ((this.getDiskUsagesCompleted != null)) {
                // InvokeAsync always hands this callback an InvokeCompletedEventArgs. The cast
                // therefore holds as long as the callback is only registered through InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed into the typed args
                // unchanged. The handler gets this proxy as sender and gets back the same
                // userState object that started the call.
                this.getDiskUsagesCompleted(this, new getDiskUsagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getUser", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUser")]
        public User[] getUserArray(string sessionHash, int[] user_ids) {
            // Invoke finds this proxy method by the name string, so the string must match the C#
            // method name exactly. It encodes the array as an RPC request, blocks until the reply
            // arrives, and throws a SoapException if the server answers with a fault.
            object[] results = this.Invoke("getUserArray", new object[] {
                        sessionHash,
                        user_ids});
            // Index 0 of the out array is the return value. A nil reply casts to null, so callers
            // should be ready for a null array as well as an empty one.
            return ((User[])(results[0]));
        }
        
        /// <remarks/>
        public void getUserArrayAsync(string sessionHash, int[] user_ids) {
            // Supplies a null userState. Several null-state calls may be outstanding at once, but
            // none of them can be singled out later with CancelAsync.
            this.getUserArrayAsync(sessionHash, user_ids, null);
        }
        
        /// <remarks/>
        public void getUserArrayAsync(string sessionHash, int[] user_ids, object userState) {
            // The delegate is created the first time this operation runs asynchronously and is
            // kept for every later call. Each call then reuses one instance instead of allocating
            // a new one.
            if ((this.getUserArrayOperationCompleted == null)) {
                // The callback is bound to this proxy instance, so completion events are raised on
                // the proxy that started the call.
                this.getUserArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserArrayOperationCompleted);
            }
            // A non-null userState must differ from those of calls still running, or InvokeAsync
            // throws. It comes back unchanged in the event args and is the key CancelAsync uses.
            this.InvokeAsync("getUserArray", new object[] {
                        sessionHash,
                        user_ids}, this.getUserArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same dispatch as the other completion callbacks, typed for getUserArray so the handler's
        /// args carry the User array decoded from Results.
        /// </summary>
        private void OngetUserArrayOperationCompleted(object arg) {
            if ((this.getUserArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // If the call failed or was cancelled, Error or Cancelled is set on the args.
                // Handlers should check those before reading the result.
                this.getUserArrayCompleted(this, new getUserArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getUser", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUser")]
        public User getUser(string sessionHash, int user_id) {
            // The single int user_id is encoded as its own part after the session hash. The reply
            // decodes to one User object.
            object[] results = this.Invoke("getUser", new object[] {
                        sessionHash,
                        user_id});
            // The reply is cast straight to User. A nil reply yields null rather than an
            // exception.
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        public void getUserAsync(string sessionHash, int user_id) {
            // Forwards with a null userState, so this call shares the cancellation limits of every
            // other null-state call.
            this.getUserAsync(sessionHash, user_id, null);
        }
        
        /// <remarks/>
        public void getUserAsync(string sessionHash, int user_id, object userState) {
            // The callback field is built only on the first async getUser and reused for all later
            // ones.
            if ((this.getUserOperationCompleted == null)) {
                this.getUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserOperationCompleted);
            }
            // The argument order here must match the synchronous getUser, because both go through
            // the same RPC method description.
            this.InvokeAsync("getUser", new object[] {
                        sessionHash,
                        user_id}, this.getUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getUserCompleted only when a handler is attached. Otherwise the result and any
        /// error are discarded.
        /// </summary>
        private void OngetUserOperationCompleted(object arg) {
            if ((this.getUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the raw Results array, so a handler gets the decoded User
                // together with error, cancel and state flags.
                this.getUserCompleted(this, new getUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getUserArrayByUnixName", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUserArrayByUnixName")]
        public User[] getUserArrayByUnixName(string sessionHash, string[] unix_names) {
            // The whole string array goes as one encoded array part. For unix_names { "a", "b" }
            // the request holds the session hash followed by a two-element string array.
            object[] results = this.Invoke("getUserArrayByUnixName", new object[] {
                        sessionHash,
                        unix_names});
            // Index 0 is cast to User[]. A nil reply gives null.
            return ((User[])(results[0]));
        }
        
        /// <remarks/>
        public void getUserArrayByUnixNameAsync(string sessionHash, string[] unix_names) {
            // Null userState: the call cannot be cancelled on its own and cannot be told apart
            // from other null-state calls in the handler.
            this.getUserArrayByUnixNameAsync(sessionHash, unix_names, null);
        }
        
        /// <remarks/>
        public void getUserArrayByUnixNameAsync(string sessionHash, string[] unix_names, object userState) {
            // Same lazy, build-once delegate pattern as the other operations, kept in its own
            // field so completions are routed to this operation's event.
            if ((this.getUserArrayByUnixNameOperationCompleted == null)) {
                this.getUserArrayByUnixNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserArrayByUnixNameOperationCompleted);
            }
            // The method name string here must match the synchronous method name, or InvokeAsync
            // cannot find the RPC description.
            this.InvokeAsync("getUserArrayByUnixName", new object[] {
                        sessionHash,
                        unix_names}, this.getUserArrayByUnixNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted back through the captured context once the async getUserArrayByUnixName call
        /// ends.
        /// </summary>
        private void OngetUserArrayByUnixNameOperationCompleted(object arg) {
            if ((this.getUserArrayByUnixNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the raw outcome into typed args so the handler can read the User array
                // without casting.
                this.getUserArrayByUnixNameCompleted(this, new getUserArrayByUnixNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getUserByUnixName", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUserByUnixName")]
        public User getUserByUnixName(string sessionHash, string unix_name) {
            // Looks up one user by its unix name string. The reply decodes to a single User.
            object[] results = this.Invoke("getUserByUnixName", new object[] {
                        sessionHash,
                        unix_name});
            // Null when the server returns nil. Any SOAP fault has already been thrown by Invoke
            // before this cast runs.
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        public void getUserByUnixNameAsync(string sessionHash, string unix_name) {
            // Two-argument form. Its userState is null.
            this.getUserByUnixNameAsync(sessionHash, unix_name, null);
        }
        
        /// <remarks/>
        public void getUserByUnixNameAsync(string sessionHash, string unix_name, object userState) {
            // First async use creates the callback. Later calls reuse it.
            if ((this.getUserByUnixNameOperationCompleted == null)) {
                this.getUserByUnixNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserByUnixNameOperationCompleted);
            }
            // The string and session hash are sent in the same order as in the blocking form.
            this.InvokeAsync("getUserByUnixName", new object[] {
                        sessionHash,
                        unix_name}, this.getUserByUnixNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Does nothing when no one listens to getUserByUnixNameCompleted.
        /// </summary>
        private void OngetUserByUnixNameOperationCompleted(object arg) {
            if ((this.getUserByUnixNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives this proxy and the original userState along with the
                // outcome.
                this.getUserByUnixNameCompleted(this, new getUserByUnixNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteUser", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteUser")]
        public int deleteUser(string sessionHash, int user_id) {
            // Sends the session hash and the numeric id of the user to delete. The server's int
            // reply is returned without interpretation.
            object[] results = this.Invoke("deleteUser", new object[] {
                        sessionHash,
                        user_id});
            // Unboxing to int needs a non-null value in results[0]. A nil reply would throw
            // NullReferenceException at this cast, after the server has already acted.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteUserAsync(string sessionHash, int user_id) {
            // Forwards with a null userState.
            this.deleteUserAsync(sessionHash, user_id, null);
        }
        
        /// <remarks/>
        public void deleteUserAsync(string sessionHash, int user_id, object userState) {
            // Creates the completion delegate once and keeps it in its own field.
            if ((this.deleteUserOperationCompleted == null)) {
                this.deleteUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteUserOperationCompleted);
            }
            // Queues the delete request. The caller learns the outcome only through
            // deleteUserCompleted.
            this.InvokeAsync("deleteUser", new object[] {
                        sessionHash,
                        user_id}, this.deleteUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// If no handler is attached, the delete still runs on the server but its reply and any
        /// error go unseen.
        /// </summary>
        private void OndeleteUserOperationCompleted(object arg) {
            if ((this.deleteUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome, including the int status in Results, for the handler.
                this.deleteUserCompleted(this, new deleteUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getUsers", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addUser")]
        public int addUser(string sessionHash, string unix_name, string email, string password, string timezone, string date_format, string address, string address2, string phone, string fax, string title, string firstname, string lastname, string country_code, int language_id, int theme_id, string user_text1, string user_text2, string user_text3, string user_text4, string user_text5, string user_text6, bool is_group) {
            // The 23 values must stay in exactly the order of the parameter list, because RPC
            // encoding maps array slots to the method's parameters by position. Two swapped
            // strings, such as address and address2, would still encode without error but arrive
            // in the wrong fields.
            object[] results = this.Invoke("addUser", new object[] {
                        sessionHash,
                        unix_name,
                        email,
                        password,
                        timezone,
                        date_format,
                        address,
                        address2,
                        phone,
                        fax,
                        title,
                        firstname,
                        lastname,
                        country_code,
                        language_id,
                        theme_id,
                        user_text1,
                        user_text2,
                        user_text3,
                        user_text4,
                        user_text5,
                        user_text6,
                        is_group});
            // The reply's int is unboxed from index 0. A nil value would throw here, while a fault
            // throws earlier inside Invoke.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addUserAsync(string sessionHash, string unix_name, string email, string password, string timezone, string date_format, string address, string address2, string phone, string fax, string title, string firstname, string lastname, string country_code, int language_id, int theme_id, string user_text1, string user_text2, string user_text3, string user_text4, string user_text5, string user_text6, bool is_group) {
            // Passes every field through unchanged and appends a null userState as the 24th
            // argument.
            this.addUserAsync(sessionHash, unix_name, email, password, timezone, date_format, address, address2, phone, fax, title, firstname, lastname, country_code, language_id, theme_id, user_text1, user_text2, user_text3, user_text4, user_text5, user_text6, is_group, null);
        }
        
        /// <remarks/>
        public void addUserAsync(string sessionHash, string unix_name, string email, string password, string timezone, string date_format, string address, string address2, string phone, string fax, string title, string firstname, string lastname, string country_code, int language_id, int theme_id, string user_text1, string user_text2, string user_text3, string user_text4, string user_text5, string user_text6, bool is_group, object userState) {
            // The addUser completion delegate is built once and reused.
            if ((this.addUserOperationCompleted == null)) {
                this.addUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddUserOperationCompleted);
            }
            // The async array must list the same 23 values in the same order as the blocking
            // addUser, or the request will not match the method description.
            this.InvokeAsync("addUser", new object[] {
                        sessionHash,
                        unix_name,
                        email,
                        password,
                        timezone,
                        date_format,
                        address,
                        address2,
                        phone,
                        fax,
                        title,
                        firstname,
                        lastname,
                        country_code,
                        language_id,
                        theme_id,
                        user_text1,
                        user_text2,
                        user_text3,
                        user_text4,
                        user_text5,
                        user_text6,
                        is_group}, this.addUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addUserCompleted when subscribed. Otherwise the result and any fault are dropped.
        /// </summary>
        private void OnaddUserOperationCompleted(object arg) {
            if ((this.addUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers read the returned int from the typed args after checking Error and
                // Cancelled.
                this.addUserCompleted(this, new addUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getUserProjects", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUserProjects")]
        public Project[] getUserProjects(string sessionHash, string unix_name) {
            // Takes a user's unix name and returns the projects linked to it as decoded Project
            // objects.
            object[] results = this.Invoke("getUserProjects", new object[] {
                        sessionHash,
                        unix_name});
            // An empty result may come back as an empty array or as null, depending on what the
            // server sends.
            return ((Project[])(results[0]));
        }
        
        /// <remarks/>
        public void getUserProjectsAsync(string sessionHash, string unix_name) {
            // Null userState variant of getUserProjectsAsync.
            this.getUserProjectsAsync(sessionHash, unix_name, null);
        }
        
        /// <remarks/>
        public void getUserProjectsAsync(string sessionHash, string unix_name, object userState) {
            // Builds the completion delegate only the first time an async getUserProjects is
            // issued.
            if ((this.getUserProjectsOperationCompleted == null)) {
                this.getUserProjectsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserProjectsOperationCompleted);
            }
            // Starts the request without blocking. Completion comes back through
            // OngetUserProjectsOperationCompleted.
            this.InvokeAsync("getUserProjects", new object[] {
                        sessionHash,
                        unix_name}, this.getUserProjectsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted through the SynchronizationContext captured at call time.
        /// </summary>
        private void OngetUserProjectsOperationCompleted(object arg) {
            if ((this.getUserProjectsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive the Project array wrapped with the error, cancel and state
                // values.
                this.getUserProjectsCompleted(this, new getUserProjectsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProjectTemplates", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjectTemplates")]
        public ProjectTemplate[] getProjectTemplates(string sessionHash) {
            // The only argument is the session hash, so the request carries a single encoded part.
            object[] results = this.Invoke("getProjectTemplates", new object[] {
                        sessionHash});
            // The reply is cast to ProjectTemplate[]. Nil becomes null.
            return ((ProjectTemplate[])(results[0]));
        }
        
        /// <remarks/>
        public void getProjectTemplatesAsync(string sessionHash) {
            // Null userState forwarding overload.
            this.getProjectTemplatesAsync(sessionHash, null);
        }
        
        /// <remarks/>
        public void getProjectTemplatesAsync(string sessionHash, object userState) {
            // Lazy, build-once callback, as in the other operations.
            if ((this.getProjectTemplatesOperationCompleted == null)) {
                this.getProjectTemplatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectTemplatesOperationCompleted);
            }
            // Queues the one-argument request with the stored callback and the caller's state.
            this.InvokeAsync("getProjectTemplates", new object[] {
                        sessionHash}, this.getProjectTemplatesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatches only when getProjectTemplatesCompleted has subscribers.
        /// </summary>
        private void OngetProjectTemplatesOperationCompleted(object arg) {
            if ((this.getProjectTemplatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the outcome into typed args for the handler.
                this.getProjectTemplatesCompleted(this, new getProjectTemplatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProjects", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjects")]
        public Project[] getProjects(string sessionHash, bool is_public, int status) {
            // is_public and status go out as a bool part and an int part, in that order after the
            // session hash. For true and 1 the request carries sessionHash, true, 1.
            object[] results = this.Invoke("getProjects", new object[] {
                        sessionHash,
                        is_public,
                        status});
            // The reply is cast to Project[] from index 0.
            return ((Project[])(results[0]));
        }
        
        /// <remarks/>
        public void getProjectsAsync(string sessionHash, bool is_public, int status) {
            // Forwards the same three values with a null userState.
            this.getProjectsAsync(sessionHash, is_public, status, null);
        }
        
        /// <remarks/>
        public void getProjectsAsync(string sessionHash, bool is_public, int status, object userState) {
            // The getProjects callback is created once and kept.
            if ((this.getProjectsOperationCompleted == null)) {
                this.getProjectsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectsOperationCompleted);
            }
            // Keeps the same three-part order as the blocking getProjects.
            this.InvokeAsync("getProjects", new object[] {
                        sessionHash,
                        is_public,
                        status}, this.getProjectsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context once the async getProjects request finishes.
        /// </summary>
        private void OngetProjectsOperationCompleted(object arg) {
            if ((this.getProjectsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the Project array and completion status to the handler.
                this.getProjectsCompleted(this, new getProjectsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProjectArray", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjectArray")]
        public Project[] getProjectArray(string sessionHash, int[] project_id) {
            // The int array is sent as one part. For project_id { 3, 7 } the request holds the
            // session hash and a two-element int array, and the reply's first part is read as
            // Project[].
            object[] results = this.Invoke("getProjectArray", new object[] {
                        sessionHash,
                        project_id});
            // Index 0 is cast to Project[]. Nil gives null.
            return ((Project[])(results[0]));
        }
        
        /// <remarks/>
        public void getProjectArrayAsync(string sessionHash, int[] project_id) {
            // Null userState forwarding overload.
            this.getProjectArrayAsync(sessionHash, project_id, null);
        }
        
        /// <remarks/>
        public void getProjectArrayAsync(string sessionHash, int[] project_id, object userState) {
            // Creates the getProjectArray callback on first use.
            if ((this.getProjectArrayOperationCompleted == null)) {
                this.getProjectArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectArrayOperationCompleted);
            }
            // Starts the request with the stored callback.
            this.InvokeAsync("getProjectArray", new object[] {
                        sessionHash,
                        project_id}, this.getProjectArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Silently ignores the finished call when no handler is attached.
        /// </summary>
        private void OngetProjectArrayOperationCompleted(object arg) {
            if ((this.getProjectArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds typed args from the raw outcome.
                this.getProjectArrayCompleted(this, new getProjectArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProjectArrayByUnixName", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjectArrayByUnixName")]
        public Project[] getProjectArrayByUnixName(string sessionHash, string[] unix_name) {
            // Sends a string array of unix names as one encoded array part.
            object[] results = this.Invoke("getProjectArrayByUnixName", new object[] {
                        sessionHash,
                        unix_name});
            // The reply is cast to Project[].
            return ((Project[])(results[0]));
        }
        
        /// <remarks/>
        public void getProjectArrayByUnixNameAsync(string sessionHash, string[] unix_name) {
            // Forwards with a null userState.
            this.getProjectArrayByUnixNameAsync(sessionHash, unix_name, null);
        }
        
        /// <remarks/>
        public void getProjectArrayByUnixNameAsync(string sessionHash, string[] unix_name, object userState) {
            // Builds the completion delegate once, then reuses it.
            if ((this.getProjectArrayByUnixNameOperationCompleted == null)) {
                this.getProjectArrayByUnixNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectArrayByUnixNameOperationCompleted);
            }
            // Request order matches the blocking form.
            this.InvokeAsync("getProjectArrayByUnixName", new object[] {
                        sessionHash,
                        unix_name}, this.getProjectArrayByUnixNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatch callback for getProjectArrayByUnixName completions.
        /// </summary>
        private void OngetProjectArrayByUnixNameOperationCompleted(object arg) {
            if ((this.getProjectArrayByUnixNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Gives the handler the decoded projects and the completion status.
                this.getProjectArrayByUnixNameCompleted(this, new getProjectArrayByUnixNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProject", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProject")]
        public Project getProject(string sessionHash, int project_id) {
            // Fetches one project by numeric id. The reply decodes to a single Project.
            object[] results = this.Invoke("getProject", new object[] {
                        sessionHash,
                        project_id});
            // A nil reply becomes null instead of throwing.
            return ((Project)(results[0]));
        }
        
        /// <remarks/>
        public void getProjectAsync(string sessionHash, int project_id) {
            // Null userState forwarding overload.
            this.getProjectAsync(sessionHash, project_id, null);
        }
        
        /// <remarks/>
        public void getProjectAsync(string sessionHash, int project_id, object userState) {
            // Creates the getProject callback once and stores it.
            if ((this.getProjectOperationCompleted == null)) {
                this.getProjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectOperationCompleted);
            }
            // Non-blocking form of getProject with the same argument order.
            this.InvokeAsync("getProject", new object[] {
                        sessionHash,
                        project_id}, this.getProjectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getProjectCompleted only if subscribed.
        /// </summary>
        private void OngetProjectOperationCompleted(object arg) {
            if ((this.getProjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the single Project result for the handler.
                this.getProjectCompleted(this, new getProjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProjectByUnixName", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjectByUnixName")]
        public Project getProjectByUnixName(string sessionHash, string unix_name) {
            // Looks up one project by its unix name string.
            object[] results = this.Invoke("getProjectByUnixName", new object[] {
                        sessionHash,
                        unix_name});
            // The result is cast to Project. Nil gives null.
            return ((Project)(results[0]));
        }
        
        /// <remarks/>
        public void getProjectByUnixNameAsync(string sessionHash, string unix_name) {
            // Null userState overload.
            this.getProjectByUnixNameAsync(sessionHash, unix_name, null);
        }
        
        /// <remarks/>
        public void getProjectByUnixNameAsync(string sessionHash, string unix_name, object userState) {
            // Lazy callback creation for getProjectByUnixName.
            if ((this.getProjectByUnixNameOperationCompleted == null)) {
                this.getProjectByUnixNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectByUnixNameOperationCompleted);
            }
            // Queues the request and returns at once.
            this.InvokeAsync("getProjectByUnixName", new object[] {
                        sessionHash,
                        unix_name}, this.getProjectByUnixNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion dispatch for getProjectByUnixName.
        /// </summary>
        private void OngetProjectByUnixNameOperationCompleted(object arg) {
            if ((this.getProjectByUnixNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handler args carry the Project plus error, cancel and state values.
                this.getProjectByUnixNameCompleted(this, new getProjectByUnixNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteProject", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteProject")]
        public int deleteProject(string sessionHash, int project_id) {
            // Sends the numeric project id for deletion and returns the server's int as given.
            object[] results = this.Invoke("deleteProject", new object[] {
                        sessionHash,
                        project_id});
            // Unboxing needs a non-null int. A nil reply would throw NullReferenceException here.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteProjectAsync(string sessionHash, int project_id) {
            // Forwards with a null userState.
            this.deleteProjectAsync(sessionHash, project_id, null);
        }
        
        /// <remarks/>
        public void deleteProjectAsync(string sessionHash, int project_id, object userState) {
            // Builds the deleteProject callback once.
            if ((this.deleteProjectOperationCompleted == null)) {
                this.deleteProjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteProjectOperationCompleted);
            }
            // Starts the delete. Its outcome is only visible through deleteProjectCompleted.
            this.InvokeAsync("deleteProject", new object[] {
                        sessionHash,
                        project_id}, this.deleteProjectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a handler, the server still deletes, but the reply and any fault are discarded.
        /// </summary>
        private void OndeleteProjectOperationCompleted(object arg) {
            if ((this.deleteProjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the int status for the handler.
                this.deleteProjectCompleted(this, new deleteProjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteProjectByUnixName", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteProjectByUnixName")]
        public int deleteProjectByUnixName(string sessionHash, string unix_name) {
            // Deletes by unix name string instead of numeric id. The int reply is returned as is.
            object[] results = this.Invoke("deleteProjectByUnixName", new object[] {
                        sessionHash,
                        unix_name});
            // Same non-null requirement on the unboxed int as the other int-returning calls.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteProjectByUnixNameAsync(string sessionHash, string unix_name) {
            // Null userState overload.
            this.deleteProjectByUnixNameAsync(sessionHash, unix_name, null);
        }
        
        /// <remarks/>
        public void deleteProjectByUnixNameAsync(string sessionHash, string unix_name, object userState) {
            // Creates the completion delegate on first use.
            if ((this.deleteProjectByUnixNameOperationCompleted == null)) {
                this.deleteProjectByUnixNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteProjectByUnixNameOperationCompleted);
            }
            // Queues the delete-by-name request.
            this.InvokeAsync("deleteProjectByUnixName", new object[] {
                        sessionHash,
                        unix_name}, this.deleteProjectByUnixNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatches only when deleteProjectByUnixNameCompleted has handlers.
        /// </summary>
        private void OndeleteProjectByUnixNameOperationCompleted(object arg) {
            if ((this.deleteProjectByUnixNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the outcome to the handler in typed args.
                this.deleteProjectByUnixNameCompleted(this, new deleteProjectByUnixNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#updateProject", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateProject")]
        public int updateProject(string sessionHash, string unix_name, string project_name, string homepage_url, bool is_public, string description, string register_purpose, string register_license_other, int parent_project_id, string project_text1, string project_text2, string project_text3, string project_text4, string project_text5, string project_text6) {
            // The 15 values must follow the parameter list exactly. unix_name comes before
            // project_name here, the reverse of addProject, so copying argument lists between the
            // two would swap these fields.
            object[] results = this.Invoke("updateProject", new object[] {
                        sessionHash,
                        unix_name,
                        project_name,
                        homepage_url,
                        is_public,
                        description,
                        register_purpose,
                        register_license_other,
                        parent_project_id,
                        project_text1,
                        project_text2,
                        project_text3,
                        project_text4,
                        project_text5,
                        project_text6});
            // Unboxes the int reply from index 0.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateProjectAsync(string sessionHash, string unix_name, string project_name, string homepage_url, bool is_public, string description, string register_purpose, string register_license_other, int parent_project_id, string project_text1, string project_text2, string project_text3, string project_text4, string project_text5, string project_text6) {
            // Forwards all 15 values and appends a null userState.
            this.updateProjectAsync(sessionHash, unix_name, project_name, homepage_url, is_public, description, register_purpose, register_license_other, parent_project_id, project_text1, project_text2, project_text3, project_text4, project_text5, project_text6, null);
        }
        
        /// <remarks/>
        public void updateProjectAsync(string sessionHash, string unix_name, string project_name, string homepage_url, bool is_public, string description, string register_purpose, string register_license_other, int parent_project_id, string project_text1, string project_text2, string project_text3, string project_text4, string project_text5, string project_text6, object userState) {
            // Builds the updateProject callback once.
            if ((this.updateProjectOperationCompleted == null)) {
                this.updateProjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateProjectOperationCompleted);
            }
            // Same 15-value order as the blocking updateProject.
            this.InvokeAsync("updateProject", new object[] {
                        sessionHash,
                        unix_name,
                        project_name,
                        homepage_url,
                        is_public,
                        description,
                        register_purpose,
                        register_license_other,
                        parent_project_id,
                        project_text1,
                        project_text2,
                        project_text3,
                        project_text4,
                        project_text5,
                        project_text6}, this.updateProjectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion dispatch for updateProject. It is skipped when nobody subscribes.
        /// </summary>
        private void OnupdateProjectOperationCompleted(object arg) {
            if ((this.updateProjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler reads the int status through the typed args.
                this.updateProjectCompleted(this, new updateProjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getProjects", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addProject")]
        public int addProject(string sessionHash, string project_name, string unix_name, string homepage_url, bool is_public, string description, string register_purpose, string register_license_other, int template_project_id, int parent_project_id, string project_text1, string project_text2, string project_text3, string project_text4, string project_text5, string project_text6) {
            // The 16 values follow the parameter list. project_name precedes unix_name, and
            // template_project_id sits just before parent_project_id, so both int slots must stay
            // in this order.
            object[] results = this.Invoke("addProject", new object[] {
                        sessionHash,
                        project_name,
                        unix_name,
                        homepage_url,
                        is_public,
                        description,
                        register_purpose,
                        register_license_other,
                        template_project_id,
                        parent_project_id,
                        project_text1,
                        project_text2,
                        project_text3,
                        project_text4,
                        project_text5,
                        project_text6});
            // The int reply is unboxed from index 0.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addProjectAsync(string sessionHash, string project_name, string unix_name, string homepage_url, bool is_public, string description, string register_purpose, string register_license_other, int template_project_id, int parent_project_id, string project_text1, string project_text2, string project_text3, string project_text4, string project_text5, string project_text6) {
            // Forwards the 16 values with a null userState.
            this.addProjectAsync(sessionHash, project_name, unix_name, homepage_url, is_public, description, register_purpose, register_license_other, template_project_id, parent_project_id, project_text1, project_text2, project_text3, project_text4, project_text5, project_text6, null);
        }
        
        /// <remarks/>
        public void addProjectAsync(string sessionHash, string project_name, string unix_name, string homepage_url, bool is_public, string description, string register_purpose, string register_license_other, int template_project_id, int parent_project_id, string project_text1, string project_text2, string project_text3, string project_text4, string project_text5, string project_text6, object userState) {
            // Creates the addProject callback on first use.
            if ((this.addProjectOperationCompleted == null)) {
                this.addProjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddProjectOperationCompleted);
            }
            // Keeps the same 16-value order as the blocking addProject.
            this.InvokeAsync("addProject", new object[] {
                        sessionHash,
                        project_name,
                        unix_name,
                        homepage_url,
                        is_public,
                        description,
                        register_purpose,
                        register_license_other,
                        template_project_id,
                        parent_project_id,
                        project_text1,
                        project_text2,
                        project_text3,
                        project_text4,
                        project_text5,
                        project_text6}, this.addProjectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addProjectCompleted only when subscribed.
        /// </summary>
        private void OnaddProjectOperationCompleted(object arg) {
            if ((this.addProjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the returned int and status for the handler.
                this.addProjectCompleted(this, new addProjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getAuditTrails", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAuditTrails")]
        public AuditTrail[] getAuditTrails(string sessionHash, int tracker_item_id, string field_name) {
            // Sends a tracker item id and a field name string after the session hash. The reply
            // decodes to an AuditTrail array.
            object[] results = this.Invoke("getAuditTrails", new object[] {
                        sessionHash,
                        tracker_item_id,
                        field_name});
            // Index 0 is cast to AuditTrail[]. Nil gives null.
            return ((AuditTrail[])(results[0]));
        }
        
        /// <remarks/>
        public void getAuditTrailsAsync(string sessionHash, int tracker_item_id, string field_name) {
            // Null userState forwarding overload.
            this.getAuditTrailsAsync(sessionHash, tracker_item_id, field_name, null);
        }
        
        /// <remarks/>
        public void getAuditTrailsAsync(string sessionHash, int tracker_item_id, string field_name, object userState) {
            // Builds the getAuditTrails callback once.
            if ((this.getAuditTrailsOperationCompleted == null)) {
                this.getAuditTrailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAuditTrailsOperationCompleted);
            }
            // Request order matches the blocking getAuditTrails.
            this.InvokeAsync("getAuditTrails", new object[] {
                        sessionHash,
                        tracker_item_id,
                        field_name}, this.getAuditTrailsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion dispatch for getAuditTrails.
        /// </summary>
        private void OngetAuditTrailsOperationCompleted(object arg) {
            if ((this.getAuditTrailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the AuditTrail array and status to the handler.
                this.getAuditTrailsCompleted(this, new getAuditTrailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getAuditTrail", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAuditTrail")]
        public AuditTrail[] getAuditTrailArray(string sessionHash, int[] audit_trail_id) {
            // Sends an int array of audit trail ids as one part. The reply decodes to
            // AuditTrail[].
            object[] results = this.Invoke("getAuditTrailArray", new object[] {
                        sessionHash,
                        audit_trail_id});
            // The cast from index 0 gives null on a nil reply.
            return ((AuditTrail[])(results[0]));
        }
        
        /// <remarks/>
        public void getAuditTrailArrayAsync(string sessionHash, int[] audit_trail_id) {
            // Supplies a null userState, so this call cannot be cancelled on its own with
            // CancelAsync.
            this.getAuditTrailArrayAsync(sessionHash, audit_trail_id, null);
        }
    }
}

#pragma warning restore 1591
