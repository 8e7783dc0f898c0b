#pragma warning disable 1591

namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The first argument is the SOAPAction header sent with the request, and the two
        /// namespaces qualify the RPC wrapper elements of request and response. The return
        /// attribute names the response element the reply value is read from. Editing any of these
        /// strings changes what goes on the wire, so they must match what the service expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getCruisecontrolPublishers", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolPublishers")]
        public CruisecontrolPublisher[] getCruisecontrolPublishers(string sessionHash, int cruisecontrol_id, int tracker_id) {
            // Invoke finds this proxy method by name to read its attributes and parameter types,
            // serializes the array, sends it, and blocks until the reply arrives. Values are
            // matched to parameters by position, so the array order must equal the parameter list.
            // A SOAP fault from the server surfaces here as an exception, not as a return value.
            object[] results = this.Invoke("getCruisecontrolPublishers", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_id});
            // Invoke puts the return value first and any out parameters after it, so index 0 holds
            // the deserialized publisher array.
            return ((CruisecontrolPublisher[])(results[0]));
        }
        
        /// <summary>
        /// Starts the call with a null userState. Overlapping calls of this operation then carry no
        /// state to tell them apart in the Completed handler, so use the four-argument overload
        /// when more than one may be outstanding.
        /// </summary>
        public void getCruisecontrolPublishersAsync(string sessionHash, int cruisecontrol_id, int tracker_id) {
            this.getCruisecontrolPublishersAsync(sessionHash, cruisecontrol_id, tracker_id, null);
        }
        
        /// <summary>
        /// Returns as soon as the request is queued, and the outcome arrives later through
        /// getCruisecontrolPublishersCompleted. userState travels unchanged into the event
        /// arguments and is the key CancelAsync uses to cancel this particular call, so give each
        /// concurrent call its own object.
        /// </summary>
        public void getCruisecontrolPublishersAsync(string sessionHash, int cruisecontrol_id, int tracker_id, object userState) {
            // The callback delegate is created on first use and kept in the field, so every later
            // asynchronous call of this operation reuses the same instance instead of allocating
            // one per request.
            if ((this.getCruisecontrolPublishersOperationCompleted == null)) {
                this.getCruisecontrolPublishersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolPublishersOperationCompleted);
            }
            // InvokeAsync records the synchronization context that is current here and posts the
            // callback through it. A call started on a UI thread therefore completes on that same
            // thread, and handlers can touch controls directly.
            this.InvokeAsync("getCruisecontrolPublishers", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_id}, this.getCruisecontrolPublishersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per asynchronous call after it ends, whether it succeeded, failed or was
        /// cancelled. arg is the InvokeCompletedEventArgs that InvokeAsync built for that call.
        /// </summary>
        private void OngetCruisecontrolPublishersOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped silently, including any exception held in
            // Error, so attach the handler before starting the call.
            if ((this.getCruisecontrolPublishersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed across unchanged, so the
                // subscriber sees exactly the error and state that InvokeAsync recorded.
                this.getCruisecontrolPublishersCompleted(this, new getCruisecontrolPublishersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wire mapping scheme as the getter above, with its own SOAPAction and return element
        /// name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#addCruisecontrolPublisher", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addCruisecontrolPublisher")]
        public int addCruisecontrolPublisher(string sessionHash, int cruisecontrol_id, int tracker_id) {
            // Sends the same three values in the same order as getCruisecontrolPublishers. Only
            // the operation and the return type differ.
            object[] results = this.Invoke("addCruisecontrolPublisher", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_id});
            // The reply is a single integer boxed in results[0] and unboxed here. The method
            // returns it as is, and its meaning is set by the service.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Delegates to the overload below with a null userState.
        /// </summary>
        public void addCruisecontrolPublisherAsync(string sessionHash, int cruisecontrol_id, int tracker_id) {
            this.addCruisecontrolPublisherAsync(sessionHash, cruisecontrol_id, tracker_id, null);
        }
        
        /// <summary>
        /// Queues the request and returns at once. The result arrives through
        /// addCruisecontrolPublisherCompleted, carrying the userState given here.
        /// </summary>
        public void addCruisecontrolPublisherAsync(string sessionHash, int cruisecontrol_id, int tracker_id, object userState) {
            // Created once per proxy instance and reused for every later asynchronous add.
            if ((this.addCruisecontrolPublisherOperationCompleted == null)) {
                this.addCruisecontrolPublisherOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddCruisecontrolPublisherOperationCompleted);
            }
            // Parameter order must mirror the synchronous method, because the shared metadata of
            // addCruisecontrolPublisher decides how each position is serialized.
            this.InvokeAsync("addCruisecontrolPublisher", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_id}, this.addCruisecontrolPublisherOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous add. It runs on the context captured when the call
        /// started.
        /// </summary>
        private void OnaddCruisecontrolPublisherOperationCompleted(object arg) {
            // Without a subscriber, both the returned integer and any error are discarded.
            if ((this.addCruisecontrolPublisherCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addCruisecontrolPublisherCompleted(this, new addCruisecontrolPublisherCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SOAPAction and return element for removing a publisher link. The parameter shape is
        /// identical to the add operation above.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#deleteCruisecontrolPublisher", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteCruisecontrolPublisher")]
        public int deleteCruisecontrolPublisher(string sessionHash, int cruisecontrol_id, int tracker_id) {
            // Same three values and order as addCruisecontrolPublisher. Swapping cruisecontrol_id
            // and tracker_id would still compile but would send them to the wrong parameters.
            object[] results = this.Invoke("deleteCruisecontrolPublisher", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_id});
            // Unboxes the integer the service returns and passes it on without interpretation.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut to the overload below.
        /// </summary>
        public void deleteCruisecontrolPublisherAsync(string sessionHash, int cruisecontrol_id, int tracker_id) {
            this.deleteCruisecontrolPublisherAsync(sessionHash, cruisecontrol_id, tracker_id, null);
        }
        
        /// <summary>
        /// Non-blocking counterpart. The outcome is reported through
        /// deleteCruisecontrolPublisherCompleted.
        /// </summary>
        public void deleteCruisecontrolPublisherAsync(string sessionHash, int cruisecontrol_id, int tracker_id, object userState) {
            // Lazily built and cached so repeated deletes share one callback delegate.
            if ((this.deleteCruisecontrolPublisherOperationCompleted == null)) {
                this.deleteCruisecontrolPublisherOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCruisecontrolPublisherOperationCompleted);
            }
            // Values are listed in the same order as the synchronous signature, which the
            // serializer relies on.
            this.InvokeAsync("deleteCruisecontrolPublisher", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_id}, this.deleteCruisecontrolPublisherOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the raw completion data into the typed argument for this operation's event.
        /// </summary>
        private void OndeleteCruisecontrolPublisherOperationCompleted(object arg) {
            // Checks for a subscriber first, so an unobserved delete finishes without any
            // notification.
            if ((this.deleteCruisecontrolPublisherCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCruisecontrolPublisherCompleted(this, new deleteCruisecontrolPublisherCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Lists Cruisecontrol records for one project. It takes only the session and project id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getCruisecontrols", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrols")]
        public Cruisecontrol[] getCruisecontrols(string sessionHash, int project_id) {
            // Two values are sent: the session hash first, then project_id.
            object[] results = this.Invoke("getCruisecontrols", new object[] {
                        sessionHash,
                        project_id});
            // Index 0 is deserialized as an array of Cruisecontrol.
            return ((Cruisecontrol[])(results[0]));
        }
        
        /// <summary>
        /// Shortcut that starts the listing with a null userState.
        /// </summary>
        public void getCruisecontrolsAsync(string sessionHash, int project_id) {
            this.getCruisecontrolsAsync(sessionHash, project_id, null);
        }
        
        /// <summary>
        /// Starts the listing without blocking. The array is delivered later through
        /// getCruisecontrolsCompleted.
        /// </summary>
        public void getCruisecontrolsAsync(string sessionHash, int project_id, object userState) {
            // The delegate is cached on first use so later calls do not allocate a new one.
            if ((this.getCruisecontrolsOperationCompleted == null)) {
                this.getCruisecontrolsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolsOperationCompleted);
            }
            // Same two values as the blocking call, in the same order.
            this.InvokeAsync("getCruisecontrols", new object[] {
                        sessionHash,
                        project_id}, this.getCruisecontrolsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked after the asynchronous listing ends, whatever the outcome.
        /// </summary>
        private void OngetCruisecontrolsOperationCompleted(object arg) {
            // No subscriber means the fetched array and any error are simply discarded.
            if ((this.getCruisecontrolsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCruisecontrolsCompleted(this, new getCruisecontrolsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// getCruisecontrolArray and getCruisecontrol share this SOAPAction and return element
        /// name. Both therefore send the identical remote getCruisecontrol request and differ only
        /// in how the reply is deserialized.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getCruisecontrol", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrol")]
        public Cruisecontrol[] getCruisecontrolArray(string sessionHash, int cruisecontrol_id) {
            // The string given to Invoke names this proxy method, not the remote operation, whose
            // wire name comes from the attribute above. Renaming the method without updating the
            // string would leave Invoke unable to find its metadata.
            object[] results = this.Invoke("getCruisecontrolArray", new object[] {
                        sessionHash,
                        cruisecontrol_id});
            // Reads the reply as an array of Cruisecontrol, even though only one id is passed in.
            return ((Cruisecontrol[])(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the array-returning fetch.
        /// </summary>
        public void getCruisecontrolArrayAsync(string sessionHash, int cruisecontrol_id) {
            this.getCruisecontrolArrayAsync(sessionHash, cruisecontrol_id, null);
        }
        
        /// <summary>
        /// Queues the same remote request as getCruisecontrolAsync, but the result is deserialized
        /// as an array and reported through getCruisecontrolArrayCompleted.
        /// </summary>
        public void getCruisecontrolArrayAsync(string sessionHash, int cruisecontrol_id, object userState) {
            // Built once and reused. The field is separate from the single-object variant, so the
            // two completions never mix.
            if ((this.getCruisecontrolArrayOperationCompleted == null)) {
                this.getCruisecontrolArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolArrayOperationCompleted);
            }
            // Passes the proxy method name getCruisecontrolArray, which selects the array-typed
            // metadata for the reply.
            this.InvokeAsync("getCruisecontrolArray", new object[] {
                        sessionHash,
                        cruisecontrol_id}, this.getCruisecontrolArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the array-returning fetch.
        /// </summary>
        private void OngetCruisecontrolArrayOperationCompleted(object arg) {
            // Drops the result silently when nobody listens to getCruisecontrolArrayCompleted.
            if ((this.getCruisecontrolArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCruisecontrolArrayCompleted(this, new getCruisecontrolArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same SOAPAction as getCruisecontrolArray. Here the reply is read as one Cruisecontrol
        /// object instead of an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getCruisecontrol", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrol")]
        public Cruisecontrol getCruisecontrol(string sessionHash, int cruisecontrol_id) {
            // Invoke uses this method's own metadata, so the return element is deserialized as a
            // single Cruisecontrol.
            object[] results = this.Invoke("getCruisecontrol", new object[] {
                        sessionHash,
                        cruisecontrol_id});
            // Casts index 0 to one object. Callers that need a collection use
            // getCruisecontrolArray instead.
            return ((Cruisecontrol)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the single-object fetch.
        /// </summary>
        public void getCruisecontrolAsync(string sessionHash, int cruisecontrol_id) {
            this.getCruisecontrolAsync(sessionHash, cruisecontrol_id, null);
        }
        
        /// <summary>
        /// Non-blocking single fetch. The object arrives through getCruisecontrolCompleted.
        /// </summary>
        public void getCruisecontrolAsync(string sessionHash, int cruisecontrol_id, object userState) {
            // Cached delegate shared by every asynchronous single fetch on this proxy.
            if ((this.getCruisecontrolOperationCompleted == null)) {
                this.getCruisecontrolOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolOperationCompleted);
            }
            // Names getCruisecontrol, so the single-object metadata shapes the reply.
            this.InvokeAsync("getCruisecontrol", new object[] {
                        sessionHash,
                        cruisecontrol_id}, this.getCruisecontrolOperationCompleted, userState);
        }
        
        /// <summary>
        /// Repackages the outcome of the single fetch for its typed event.
        /// </summary>
        private void OngetCruisecontrolOperationCompleted(object arg) {
            // An unobserved single fetch finishes without any notification.
            if ((this.getCruisecontrolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCruisecontrolCompleted(this, new getCruisecontrolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes one Cruisecontrol record by id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#deleteCruisecontrol", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteCruisecontrol")]
        public int deleteCruisecontrol(string sessionHash, int cruisecontrol_id) {
            // Session hash first, then the record id.
            object[] results = this.Invoke("deleteCruisecontrol", new object[] {
                        sessionHash,
                        cruisecontrol_id});
            // Returns the service's integer reply unboxed and unchecked.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut to the overload below.
        /// </summary>
        public void deleteCruisecontrolAsync(string sessionHash, int cruisecontrol_id) {
            this.deleteCruisecontrolAsync(sessionHash, cruisecontrol_id, null);
        }
        
        /// <summary>
        /// Starts the delete without blocking. The outcome is reported through
        /// deleteCruisecontrolCompleted.
        /// </summary>
        public void deleteCruisecontrolAsync(string sessionHash, int cruisecontrol_id, object userState) {
            // Built on first use and reused for every later asynchronous delete.
            if ((this.deleteCruisecontrolOperationCompleted == null)) {
                this.deleteCruisecontrolOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCruisecontrolOperationCompleted);
            }
            // Same two values, in the same order, as the synchronous delete.
            this.InvokeAsync("deleteCruisecontrol", new object[] {
                        sessionHash,
                        cruisecontrol_id}, this.deleteCruisecontrolOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous delete.
        /// </summary>
        private void OndeleteCruisecontrolOperationCompleted(object arg) {
            // Without a subscriber, the result and any error are lost.
            if ((this.deleteCruisecontrolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCruisecontrolCompleted(this, new deleteCruisecontrolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Update takes cruisecontrol_id in addition to every field that addCruisecontrol takes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#updateCruisecontrol", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateCruisecontrol")]
        public int updateCruisecontrol(string sessionHash, int cruisecontrol_id, int project_id, string build_name, string build_description, int submitter_id) {
            // The six values must stay in exactly this order: session, record id, project, name,
            // description, submitter. Each maps by position onto the parameter of the same place.
            object[] results = this.Invoke("updateCruisecontrol", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        project_id,
                        build_name,
                        build_description,
                        submitter_id});
            // Integer reply from the service, returned without inspection.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes all six values through with a null userState.
        /// </summary>
        public void updateCruisecontrolAsync(string sessionHash, int cruisecontrol_id, int project_id, string build_name, string build_description, int submitter_id) {
            this.updateCruisecontrolAsync(sessionHash, cruisecontrol_id, project_id, build_name, build_description, submitter_id, null);
        }
        
        /// <summary>
        /// Non-blocking update. The outcome arrives through updateCruisecontrolCompleted together
        /// with userState.
        /// </summary>
        public void updateCruisecontrolAsync(string sessionHash, int cruisecontrol_id, int project_id, string build_name, string build_description, int submitter_id, object userState) {
            // Lazily created callback reused across updates.
            if ((this.updateCruisecontrolOperationCompleted == null)) {
                this.updateCruisecontrolOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateCruisecontrolOperationCompleted);
            }
            // Mirrors the synchronous argument order. A reordering here would send the two string
            // fields or the ids to the wrong parameters.
            this.InvokeAsync("updateCruisecontrol", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        project_id,
                        build_name,
                        build_description,
                        submitter_id}, this.updateCruisecontrolOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous update.
        /// </summary>
        private void OnupdateCruisecontrolOperationCompleted(object arg) {
            // No subscriber means the reply is discarded.
            if ((this.updateCruisecontrolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCruisecontrolCompleted(this, new updateCruisecontrolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Creates a record. The parameter list is that of updateCruisecontrol minus
        /// cruisecontrol_id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#addCruisecontrol", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addCruisecontrol")]
        public int addCruisecontrol(string sessionHash, int project_id, string build_name, string build_description, int submitter_id) {
            // Five values are sent, with the project id directly after the session hash.
            object[] results = this.Invoke("addCruisecontrol", new object[] {
                        sessionHash,
                        project_id,
                        build_name,
                        build_description,
                        submitter_id});
            // Unboxes the integer the service replies with and passes it on unchanged.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the asynchronous add.
        /// </summary>
        public void addCruisecontrolAsync(string sessionHash, int project_id, string build_name, string build_description, int submitter_id) {
            this.addCruisecontrolAsync(sessionHash, project_id, build_name, build_description, submitter_id, null);
        }
        
        /// <summary>
        /// Queues the add and returns at once. The result comes through addCruisecontrolCompleted.
        /// </summary>
        public void addCruisecontrolAsync(string sessionHash, int project_id, string build_name, string build_description, int submitter_id, object userState) {
            // Delegate built once per proxy and reused.
            if ((this.addCruisecontrolOperationCompleted == null)) {
                this.addCruisecontrolOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddCruisecontrolOperationCompleted);
            }
            // Same five values, in the same order, as the blocking add.
            this.InvokeAsync("addCruisecontrol", new object[] {
                        sessionHash,
                        project_id,
                        build_name,
                        build_description,
                        submitter_id}, this.addCruisecontrolOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous add.
        /// </summary>
        private void OnaddCruisecontrolOperationCompleted(object arg) {
            // An unobserved add finishes silently, including on error.
            if ((this.addCruisecontrolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addCruisecontrolCompleted(this, new addCruisecontrolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// getProjectScmArray and getProjectScm share this SOAPAction and return element. Both send
        /// the same remote getProjectScm request and differ only in the result type.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getProjectScm", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjectScm")]
        public ProjectScm[] getProjectScmArray(string sessionHash, int project_id) {
            // The proxy method name selects the array-typed metadata. The wire operation name
            // still comes from the attribute.
            object[] results = this.Invoke("getProjectScmArray", new object[] {
                        sessionHash,
                        project_id});
            // Index 0 is read as an array of ProjectScm for the given project.
            return ((ProjectScm[])(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the array fetch.
        /// </summary>
        public void getProjectScmArrayAsync(string sessionHash, int project_id) {
            this.getProjectScmArrayAsync(sessionHash, project_id, null);
        }
        
        /// <summary>
        /// Non-blocking array fetch. It reports through getProjectScmArrayCompleted.
        /// </summary>
        public void getProjectScmArrayAsync(string sessionHash, int project_id, object userState) {
            // Separate cached delegate, so array and single completions stay apart.
            if ((this.getProjectScmArrayOperationCompleted == null)) {
                this.getProjectScmArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectScmArrayOperationCompleted);
            }
            // Names getProjectScmArray so the reply is deserialized as an array.
            this.InvokeAsync("getProjectScmArray", new object[] {
                        sessionHash,
                        project_id}, this.getProjectScmArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the array fetch.
        /// </summary>
        private void OngetProjectScmArrayOperationCompleted(object arg) {
            // The result is dropped when no handler is attached.
            if ((this.getProjectScmArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProjectScmArrayCompleted(this, new getProjectScmArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same remote operation as getProjectScmArray, read here as a single ProjectScm.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getProjectScm", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProjectScm")]
        public ProjectScm getProjectScm(string sessionHash, int project_id) {
            // Invoke uses this method's metadata, so the reply becomes one object.
            object[] results = this.Invoke("getProjectScm", new object[] {
                        sessionHash,
                        project_id});
            // Casts index 0 to a single ProjectScm.
            return ((ProjectScm)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the single fetch.
        /// </summary>
        public void getProjectScmAsync(string sessionHash, int project_id) {
            this.getProjectScmAsync(sessionHash, project_id, null);
        }
        
        /// <summary>
        /// Starts the single fetch. The result arrives through getProjectScmCompleted.
        /// </summary>
        public void getProjectScmAsync(string sessionHash, int project_id, object userState) {
            // Delegate cached on first use.
            if ((this.getProjectScmOperationCompleted == null)) {
                this.getProjectScmOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProjectScmOperationCompleted);
            }
            // Names getProjectScm to pick the single-object metadata.
            this.InvokeAsync("getProjectScm", new object[] {
                        sessionHash,
                        project_id}, this.getProjectScmOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the single fetch.
        /// </summary>
        private void OngetProjectScmOperationCompleted(object arg) {
            // Unobserved completions are discarded.
            if ((this.getProjectScmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProjectScmCompleted(this, new getProjectScmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// updateProjectScm and addProjectScm take identical ten-value parameter lists, so a call
        /// can switch between them without reshaping arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#updateProjectScm", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateProjectScm")]
        public int updateProjectScm(string sessionHash, int project_id, bool enable_anonread, int scm_server_id, bool controlled, string hostname, string root_directory, string external_browse_url, string browse_text, string access_text) {
            // The two bool values go out as SOAP booleans. The six strings are passed untouched,
            // with no validation of host name, path or URL in the proxy.
            object[] results = this.Invoke("updateProjectScm", new object[] {
                        sessionHash,
                        project_id,
                        enable_anonread,
                        scm_server_id,
                        controlled,
                        hostname,
                        root_directory,
                        external_browse_url,
                        browse_text,
                        access_text});
            // Unboxes the integer reply and returns it unchanged.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes all ten values on with a null userState.
        /// </summary>
        public void updateProjectScmAsync(string sessionHash, int project_id, bool enable_anonread, int scm_server_id, bool controlled, string hostname, string root_directory, string external_browse_url, string browse_text, string access_text) {
            this.updateProjectScmAsync(sessionHash, project_id, enable_anonread, scm_server_id, controlled, hostname, root_directory, external_browse_url, browse_text, access_text, null);
        }
        
        /// <summary>
        /// Non-blocking update of the settings. The outcome arrives through
        /// updateProjectScmCompleted.
        /// </summary>
        public void updateProjectScmAsync(string sessionHash, int project_id, bool enable_anonread, int scm_server_id, bool controlled, string hostname, string root_directory, string external_browse_url, string browse_text, string access_text, object userState) {
            // Callback created once and reused for every asynchronous update.
            if ((this.updateProjectScmOperationCompleted == null)) {
                this.updateProjectScmOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateProjectScmOperationCompleted);
            }
            // The ten values must keep the same order as the synchronous signature, since mixing
            // up the string fields would not be caught at compile time.
            this.InvokeAsync("updateProjectScm", new object[] {
                        sessionHash,
                        project_id,
                        enable_anonread,
                        scm_server_id,
                        controlled,
                        hostname,
                        root_directory,
                        external_browse_url,
                        browse_text,
                        access_text}, this.updateProjectScmOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous settings update.
        /// </summary>
        private void OnupdateProjectScmOperationCompleted(object arg) {
            // No subscriber means the reply and any error vanish.
            if ((this.updateProjectScmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateProjectScmCompleted(this, new updateProjectScmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Creates the settings with the same ten inputs that the update takes.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#addProjectScm", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addProjectScm")]
        public int addProjectScm(string sessionHash, int project_id, bool enable_anonread, int scm_server_id, bool controlled, string hostname, string root_directory, string external_browse_url, string browse_text, string access_text) {
            // Same order as updateProjectScm. Only the operation name differs on the wire.
            object[] results = this.Invoke("addProjectScm", new object[] {
                        sessionHash,
                        project_id,
                        enable_anonread,
                        scm_server_id,
                        controlled,
                        hostname,
                        root_directory,
                        external_browse_url,
                        browse_text,
                        access_text});
            // Integer reply returned without interpretation.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the asynchronous add.
        /// </summary>
        public void addProjectScmAsync(string sessionHash, int project_id, bool enable_anonread, int scm_server_id, bool controlled, string hostname, string root_directory, string external_browse_url, string browse_text, string access_text) {
            this.addProjectScmAsync(sessionHash, project_id, enable_anonread, scm_server_id, controlled, hostname, root_directory, external_browse_url, browse_text, access_text, null);
        }
        
        /// <summary>
        /// Queues the add. It reports through addProjectScmCompleted.
        /// </summary>
        public void addProjectScmAsync(string sessionHash, int project_id, bool enable_anonread, int scm_server_id, bool controlled, string hostname, string root_directory, string external_browse_url, string browse_text, string access_text, object userState) {
            // Delegate cached after the first asynchronous add.
            if ((this.addProjectScmOperationCompleted == null)) {
                this.addProjectScmOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddProjectScmOperationCompleted);
            }
            // Mirrors the blocking call's ten-value order.
            this.InvokeAsync("addProjectScm", new object[] {
                        sessionHash,
                        project_id,
                        enable_anonread,
                        scm_server_id,
                        controlled,
                        hostname,
                        root_directory,
                        external_browse_url,
                        browse_text,
                        access_text}, this.addProjectScmOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous add.
        /// </summary>
        private void OnaddProjectScmOperationCompleted(object arg) {
            // Result discarded when nobody subscribes.
            if ((this.addProjectScmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addProjectScmCompleted(this, new addProjectScmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Lists forums. Here is_public is an int, while updateForum and addForum take a bool, so
        /// callers holding a bool must convert it for this call.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getForums", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForums")]
        public Forum[] getForums(string sessionHash, string section, int ref_id, string forum_name, int is_public, string description, int msg_count_min, int msg_count_max, string recent_date_min, string recent_date_max) {
            // All ten values go out as given. The date bounds are strings the proxy never parses,
            // so their format is whatever the service accepts.
            object[] results = this.Invoke("getForums", new object[] {
                        sessionHash,
                        section,
                        ref_id,
                        forum_name,
                        is_public,
                        description,
                        msg_count_min,
                        msg_count_max,
                        recent_date_min,
                        recent_date_max});
            // Index 0 is read as an array of Forum.
            return ((Forum[])(results[0]));
        }
        
        /// <summary>
        /// Passes the ten values on with a null userState.
        /// </summary>
        public void getForumsAsync(string sessionHash, string section, int ref_id, string forum_name, int is_public, string description, int msg_count_min, int msg_count_max, string recent_date_min, string recent_date_max) {
            this.getForumsAsync(sessionHash, section, ref_id, forum_name, is_public, description, msg_count_min, msg_count_max, recent_date_min, recent_date_max, null);
        }
        
        /// <summary>
        /// Non-blocking listing. The array arrives through getForumsCompleted.
        /// </summary>
        public void getForumsAsync(string sessionHash, string section, int ref_id, string forum_name, int is_public, string description, int msg_count_min, int msg_count_max, string recent_date_min, string recent_date_max, object userState) {
            // Delegate created on first use and reused.
            if ((this.getForumsOperationCompleted == null)) {
                this.getForumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumsOperationCompleted);
            }
            // Same order as the synchronous signature. The two message-count bounds and the two
            // date bounds sit next to each other and are easy to swap.
            this.InvokeAsync("getForums", new object[] {
                        sessionHash,
                        section,
                        ref_id,
                        forum_name,
                        is_public,
                        description,
                        msg_count_min,
                        msg_count_max,
                        recent_date_min,
                        recent_date_max}, this.getForumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous listing.
        /// </summary>
        private void OngetForumsOperationCompleted(object arg) {
            // Without a subscriber, the listing and any error are dropped.
            if ((this.getForumsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumsCompleted(this, new getForumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// getForumArray and getForum share this SOAPAction and return element. Both send the
        /// remote getForum request and differ only in the result type.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getForum", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForum")]
        public Forum[] getForumArray(string sessionHash, int forum_id) {
            // The proxy method name chooses the array-typed reply metadata.
            object[] results = this.Invoke("getForumArray", new object[] {
                        sessionHash,
                        forum_id});
            // Index 0 is read as an array of Forum for the single forum_id.
            return ((Forum[])(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the array fetch.
        /// </summary>
        public void getForumArrayAsync(string sessionHash, int forum_id) {
            this.getForumArrayAsync(sessionHash, forum_id, null);
        }
        
        /// <summary>
        /// Non-blocking array fetch. It reports through getForumArrayCompleted.
        /// </summary>
        public void getForumArrayAsync(string sessionHash, int forum_id, object userState) {
            // Own cached delegate, separate from the single-object variant.
            if ((this.getForumArrayOperationCompleted == null)) {
                this.getForumArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumArrayOperationCompleted);
            }
            // Names getForumArray so the reply is deserialized as an array.
            this.InvokeAsync("getForumArray", new object[] {
                        sessionHash,
                        forum_id}, this.getForumArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the array fetch.
        /// </summary>
        private void OngetForumArrayOperationCompleted(object arg) {
            // Dropped silently when unobserved.
            if ((this.getForumArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumArrayCompleted(this, new getForumArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same remote request as getForumArray, read as one Forum.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#getForum", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForum")]
        public Forum getForum(string sessionHash, int forum_id) {
            // Invoke uses this method's metadata for a single-object reply.
            object[] results = this.Invoke("getForum", new object[] {
                        sessionHash,
                        forum_id});
            // Casts index 0 to a single Forum.
            return ((Forum)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the single fetch.
        /// </summary>
        public void getForumAsync(string sessionHash, int forum_id) {
            this.getForumAsync(sessionHash, forum_id, null);
        }
        
        /// <summary>
        /// Starts the single fetch. The result arrives through getForumCompleted.
        /// </summary>
        public void getForumAsync(string sessionHash, int forum_id, object userState) {
            // Delegate cached after first use.
            if ((this.getForumOperationCompleted == null)) {
                this.getForumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForumOperationCompleted);
            }
            // Names getForum to select the single-object metadata.
            this.InvokeAsync("getForum", new object[] {
                        sessionHash,
                        forum_id}, this.getForumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the single forum fetch.
        /// </summary>
        private void OngetForumOperationCompleted(object arg) {
            // No subscriber means the result is lost.
            if ((this.getForumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForumCompleted(this, new getForumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Update takes forum_id plus section and ref_id, which addForum does not take, and
        /// is_public here is a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#updateForum", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateForum")]
        public int updateForum(string sessionHash, int forum_id, string section, int ref_id, string forum_name, bool is_public, string description, string send_all_posts_to, int moderation_level) {
            // Nine values in fixed order. moderation_level and the text fields pass through
            // without range or format checks.
            object[] results = this.Invoke("updateForum", new object[] {
                        sessionHash,
                        forum_id,
                        section,
                        ref_id,
                        forum_name,
                        is_public,
                        description,
                        send_all_posts_to,
                        moderation_level});
            // Unboxes the integer reply and returns it unchanged.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes the nine values on with a null userState.
        /// </summary>
        public void updateForumAsync(string sessionHash, int forum_id, string section, int ref_id, string forum_name, bool is_public, string description, string send_all_posts_to, int moderation_level) {
            this.updateForumAsync(sessionHash, forum_id, section, ref_id, forum_name, is_public, description, send_all_posts_to, moderation_level, null);
        }
        
        /// <summary>
        /// Non-blocking forum update. The outcome arrives through updateForumCompleted.
        /// </summary>
        public void updateForumAsync(string sessionHash, int forum_id, string section, int ref_id, string forum_name, bool is_public, string description, string send_all_posts_to, int moderation_level, object userState) {
            // Callback built once and reused.
            if ((this.updateForumOperationCompleted == null)) {
                this.updateForumOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateForumOperationCompleted);
            }
            // Mirrors the synchronous order. A swap between the adjacent string fields would
            // compile and send wrong data.
            this.InvokeAsync("updateForum", new object[] {
                        sessionHash,
                        forum_id,
                        section,
                        ref_id,
                        forum_name,
                        is_public,
                        description,
                        send_all_posts_to,
                        moderation_level}, this.updateForumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion hook for the asynchronous forum update.
        /// </summary>
        private void OnupdateForumOperationCompleted(object arg) {
            // Unobserved completions, including errors, are discarded.
            if ((this.updateForumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateForumCompleted(this, new updateForumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Creates a forum under project_id. Unlike updateForum, it takes no forum_id, section or
        /// ref_id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projekti.elsalix.example#addForum", RequestNamespace="https://projekti.elsalix.example", ResponseNamespace="https://projekti.elsalix.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addForum")]
        public int addForum(string sessionHash, int project_id, string forum_name, bool is_public, string description, string send_all_posts_to, int moderation_level) {
            // Seven values go out in this order, with is_public sent as a SOAP boolean.
            object[] results = this.Invoke("addForum", new object[] {
                        sessionHash,
                        project_id,
                        forum_name,
                        is_public,
                        description,
                        send_all_posts_to,
                        moderation_level});
            // Integer reply from the service, returned unchanged.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut for the asynchronous add.
        /// </summary>
        public void addForumAsync(string sessionHash, int project_id, string forum_name, bool is_public, string description, string send_all_posts_to, int moderation_level) {
            this.addForumAsync(sessionHash, project_id, forum_name, is_public, description, send_all_posts_to, moderation_level, null);
        }
        
        /// <summary>
        /// Queues the add and returns at once. The outcome is delivered to the callback held in
        /// addForumOperationCompleted.
        /// </summary>
        public void addForumAsync(string sessionHash, int project_id, string forum_name, bool is_public, string description, string send_all_posts_to, int moderation_level, object userState) {
            // Delegate bound to OnaddForumOperationCompleted on first use and reused afterwards.
            if ((this.addForumOperationCompleted == null)) {
                this.addForumOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddForumOperationCompleted);
            }
            // Same seven values, in the same order, as the blocking addForum.
            this.InvokeAsync("addForum", new object[] {
                        sessionHash,
                        project_id,
                        forum_name,
                        is_public,
                        description,
                        send_all_posts_to,
                        moderation_level}, this.addForumOperationCompleted, userState);
        }
    }
}

#pragma warning restore 1591
