#pragma warning disable 1591

namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public void deleteTrackerQueryFieldAsync(string sessionHash, int tracker_query_id, string query_field_type, int query_field_id, object userState) {
            // The completion delegate is built once, on the first asynchronous
            // deleteTrackerQueryField call, and kept in a field so later calls reuse it;
            // InvokeAsync needs a non-null callback to route the reply back to this class.
            if ((this.deleteTrackerQueryFieldOperationCompleted == null)) {
                this.deleteTrackerQueryFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerQueryFieldOperationCompleted);
            }
            // InvokeAsync returns at once and sends the request in the background; the string
            // names the proxy method whose parameter list and SOAP attributes drive serialization,
            // so the four values must stay in this order, and userState is handed back in the
            // completion args so overlapping calls can be told apart or cancelled with
            // CancelAsync.
            this.InvokeAsync("deleteTrackerQueryField", new object[] {
                        sessionHash,
                        tracker_query_id,
                        query_field_type,
                        query_field_id}, this.deleteTrackerQueryFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an asynchronous deleteTrackerQueryField request ends by success, fault or
        /// cancellation; the base class posts it through the synchronization context captured when
        /// the call began, so in a UI application subscribers run on the thread that started the
        /// call.
        /// </summary>
        private void OndeleteTrackerQueryFieldOperationCompleted(object arg) {
            // With no subscriber attached the reply is discarded, including any exception, so a
            // failed asynchronous delete goes unnoticed unless someone listens.
            if ((this.deleteTrackerQueryFieldCompleted != null)) {
                // InvokeAsync hands its callback an InvokeCompletedEventArgs carrying the results
                // array, the exception if any, the cancelled flag and the caller's userState; the
                // parameter is typed object only because SendOrPostCallback requires it.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The four values are rewrapped in the operation-specific args type so subscribers
                // get a typed event; the sender passed is this proxy instance, not the background
                // worker.
                this.deleteTrackerQueryFieldCompleted(this, new deleteTrackerQueryFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addTrackerQueryField", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerQueryField")]
        public int addTrackerQueryField(string sessionHash, int tracker_query_id, string query_field_type, int query_field_id, string query_field_values) {
            // Invoke blocks the calling thread until the server answers; the five arguments are
            // serialized positionally as SOAP RPC parameters under the namespace set in the
            // attribute, and a server fault surfaces as a thrown SoapException rather than a
            // return value.
            object[] results = this.Invoke("addTrackerQueryField", new object[] {
                        sessionHash,
                        tracker_query_id,
                        query_field_type,
                        query_field_id,
                        query_field_values});
            // Element zero of the reply array holds the operation's return value, deserialized as
            // the method's declared int; output parameters would follow it, but this operation has
            // none.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addTrackerQueryFieldAsync(string sessionHash, int tracker_query_id, string query_field_type, int query_field_id, string query_field_values) {
            // Forwards with a null userState, so the completion event reports null state and the
            // caller cannot single out this request among several pending ones of the same kind.
            this.addTrackerQueryFieldAsync(sessionHash, tracker_query_id, query_field_type, query_field_id, query_field_values, null);
        }

        /// <remarks/>
        public void addTrackerQueryFieldAsync(string sessionHash, int tracker_query_id, string query_field_type, int query_field_id, string query_field_values, object userState) {
            // Shares the lazy-creation rule of the other operations: the field stays null until
            // the first asynchronous addTrackerQueryField call and then holds the same delegate
            // for the life of the proxy.
            if ((this.addTrackerQueryFieldOperationCompleted == null)) {
                this.addTrackerQueryFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerQueryFieldOperationCompleted);
            }
            // Packs the same five values, in the same order, as the blocking addTrackerQueryField,
            // so the request on the wire is identical; only the delivery of the reply differs.
            this.InvokeAsync("addTrackerQueryField", new object[] {
                        sessionHash,
                        tracker_query_id,
                        query_field_type,
                        query_field_id,
                        query_field_values}, this.addTrackerQueryFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for addTrackerQueryField; the typed args it raises let subscribers
        /// read the returned int, or the Error and Cancelled flags when the call did not succeed.
        /// </summary>
        private void OnaddTrackerQueryFieldOperationCompleted(object arg) {
            // Dropping the reply when nobody subscribes means the integer the server returned is
            // lost; attach the handler before starting the call.
            if ((this.addTrackerQueryFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerQueryFieldCompleted(this, new addTrackerQueryFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackers", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackers")]
        public Tracker[] getTrackers(string sessionHash, int project_id, bool is_public, int datatype) {
            // Sends the four filters for getTrackers in this order; for example project_id 12,
            // is_public true and datatype 1 go out as the second, third and fourth RPC parameters
            // after the session hash.
            object[] results = this.Invoke("getTrackers", new object[] {
                        sessionHash,
                        project_id,
                        is_public,
                        datatype});
            // The cast only retypes the deserialized element as Tracker[], the element type the
            // proxy method declares.
            return ((Tracker[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackersAsync(string sessionHash, int project_id, bool is_public, int datatype) {
            // Convenience overload with null state; use the fuller overload when several
            // getTrackers requests may be pending at once.
            this.getTrackersAsync(sessionHash, project_id, is_public, datatype, null);
        }

        /// <remarks/>
        public void getTrackersAsync(string sessionHash, int project_id, bool is_public, int datatype, object userState) {
            // Creates the getTrackers completion delegate on first use; every later asynchronous
            // getTrackers call on this proxy reuses it.
            if ((this.getTrackersOperationCompleted == null)) {
                this.getTrackersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackersOperationCompleted);
            }
            // The argument array mirrors the blocking getTrackers exactly; changing order or count
            // here without changing the blocking method would make the two forms send different
            // requests.
            this.InvokeAsync("getTrackers", new object[] {
                        sessionHash,
                        project_id,
                        is_public,
                        datatype}, this.getTrackersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised on the captured context when getTrackers finishes; the results array is passed
        /// whole into the typed args.
        /// </summary>
        private void OngetTrackersOperationCompleted(object arg) {
            if ((this.getTrackersCompleted != null)) {
                // The cast matches the type InvokeAsync passes to its callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackersCompleted(this, new getTrackersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTracker", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTracker")]
        public Tracker[] getTrackerArray(string sessionHash, int[] tracker_id) {
            // The string here names this proxy method, getTrackerArray, which Invoke looks up by
            // reflection; the SOAP action and element names actually sent come from the attributes
            // above it, and the int array travels as one SOAP-encoded array parameter.
            object[] results = this.Invoke("getTrackerArray", new object[] {
                        sessionHash,
                        tracker_id});
            // One Tracker is expected per id requested, returned as an array in element zero of
            // the reply.
            return ((Tracker[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerArrayAsync(string sessionHash, int[] tracker_id) {
            // Forwards to the overload below with no state object.
            this.getTrackerArrayAsync(sessionHash, tracker_id, null);
        }

        /// <remarks/>
        public void getTrackerArrayAsync(string sessionHash, int[] tracker_id, object userState) {
            // Lazily builds the getTrackerArray completion delegate, as for the other operations.
            if ((this.getTrackerArrayOperationCompleted == null)) {
                this.getTrackerArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerArrayOperationCompleted);
            }
            // The id array is put into the parameter list by reference, so modifying it before the
            // background request is serialized could change what is sent.
            this.InvokeAsync("getTrackerArray", new object[] {
                        sessionHash,
                        tracker_id}, this.getTrackerArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the getTrackerArray outcome to subscribers through the typed args.
        /// </summary>
        private void OngetTrackerArrayOperationCompleted(object arg) {
            if ((this.getTrackerArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results, Error, Cancelled and UserState unchanged so a subscriber can
                // check Error before reading the trackers.
                this.getTrackerArrayCompleted(this, new getTrackerArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTracker", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTracker")]
        public Tracker getTracker(string sessionHash, int tracker_id) {
            // Single-tracker lookup: sends the session hash and one tracker id and blocks until
            // the server replies or faults.
            object[] results = this.Invoke("getTracker", new object[] {
                        sessionHash,
                        tracker_id});
            // Element zero is cast to a single Tracker rather than an array, matching the declared
            // return type of this proxy method.
            return ((Tracker)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerAsync(string sessionHash, int tracker_id) {
            // Same forwarding pattern with a null userState.
            this.getTrackerAsync(sessionHash, tracker_id, null);
        }

        /// <remarks/>
        public void getTrackerAsync(string sessionHash, int tracker_id, object userState) {
            // The getTracker completion delegate is separate from the getTrackerArray one, so each
            // kind of call raises only its own event.
            if ((this.getTrackerOperationCompleted == null)) {
                this.getTrackerOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerOperationCompleted);
            }
            // Serializes the same two arguments as the blocking getTracker.
            this.InvokeAsync("getTracker", new object[] {
                        sessionHash,
                        tracker_id}, this.getTrackerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when getTracker ends and raises getTrackerCompleted if anyone is subscribed.
        /// </summary>
        private void OngetTrackerOperationCompleted(object arg) {
            if ((this.getTrackerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerCompleted(this, new getTrackerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerFull", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerFull")]
        public TrackerFull getTrackerFull(string sessionHash, int tracker_id) {
            // Requests the full form of one tracker by id; the reply is deserialized into a
            // TrackerFull rather than a Tracker.
            object[] results = this.Invoke("getTrackerFull", new object[] {
                        sessionHash,
                        tracker_id});
            // The cast retypes element zero to TrackerFull, the declared return type.
            return ((TrackerFull)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerFullAsync(string sessionHash, int tracker_id) {
            // Null-state forwarding overload for getTrackerFull.
            this.getTrackerFullAsync(sessionHash, tracker_id, null);
        }

        /// <remarks/>
        public void getTrackerFullAsync(string sessionHash, int tracker_id, object userState) {
            // Caches the getTrackerFull delegate on first use.
            if ((this.getTrackerFullOperationCompleted == null)) {
                this.getTrackerFullOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerFullOperationCompleted);
            }
            // Sends the session hash and tracker id in the same order as the blocking call.
            this.InvokeAsync("getTrackerFull", new object[] {
                        sessionHash,
                        tracker_id}, this.getTrackerFullOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getTrackerFull; a fault appears in Error and is not thrown here.
        /// </summary>
        private void OngetTrackerFullOperationCompleted(object arg) {
            if ((this.getTrackerFullCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerFullCompleted(this, new getTrackerFullCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteTracker", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTracker")]
        public int deleteTracker(string sessionHash, int tracker_id) {
            // Deletes one tracker by id; this blocking form throws on a SOAP fault, while the int
            // it returns is whatever the server reports.
            object[] results = this.Invoke("deleteTracker", new object[] {
                        sessionHash,
                        tracker_id});
            // The status integer is passed through as received; nothing here interprets its value.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteTrackerAsync(string sessionHash, int tracker_id) {
            // Forwards deleteTracker with a null state object.
            this.deleteTrackerAsync(sessionHash, tracker_id, null);
        }

        /// <remarks/>
        public void deleteTrackerAsync(string sessionHash, int tracker_id, object userState) {
            // Creates and caches the deleteTracker completion delegate.
            if ((this.deleteTrackerOperationCompleted == null)) {
                this.deleteTrackerOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerOperationCompleted);
            }
            // The asynchronous delete sends the same two parameters; its outcome arrives only
            // through deleteTrackerCompleted.
            this.InvokeAsync("deleteTracker", new object[] {
                        sessionHash,
                        tracker_id}, this.deleteTrackerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises deleteTrackerCompleted so subscribers can inspect Error, since an asynchronous
        /// fault is not thrown to the caller of deleteTrackerAsync.
        /// </summary>
        private void OndeleteTrackerOperationCompleted(object arg) {
            if ((this.deleteTrackerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteTrackerCompleted(this, new deleteTrackerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#updateTracker", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTracker")]
        public int updateTracker(string sessionHash, int tracker_id, int project_id, string tracker_name, string description, bool is_public, bool restrict_browse, bool email_all_updates, string email_address, int due_period, string submit_instructions, string browse_instructions) {
            // Twelve values are sent positionally, tracker_id second and project_id third;
            // swapping two same-typed values such as description and tracker_name, or the three
            // bools, would still compile but send the wrong data.
            object[] results = this.Invoke("updateTracker", new object[] {
                        sessionHash,
                        tracker_id,
                        project_id,
                        tracker_name,
                        description,
                        is_public,
                        restrict_browse,
                        email_all_updates,
                        email_address,
                        due_period,
                        submit_instructions,
                        browse_instructions});
            // Returns the server's integer reply from element zero without checking it.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateTrackerAsync(string sessionHash, int tracker_id, int project_id, string tracker_name, string description, bool is_public, bool restrict_browse, bool email_all_updates, string email_address, int due_period, string submit_instructions, string browse_instructions) {
            // Passes all eleven update fields plus the session hash on with a null userState.
            this.updateTrackerAsync(sessionHash, tracker_id, project_id, tracker_name, description, is_public, restrict_browse, email_all_updates, email_address, due_period, submit_instructions, browse_instructions, null);
        }

        /// <remarks/>
        public void updateTrackerAsync(string sessionHash, int tracker_id, int project_id, string tracker_name, string description, bool is_public, bool restrict_browse, bool email_all_updates, string email_address, int due_period, string submit_instructions, string browse_instructions, object userState) {
            // Lazily builds the updateTracker completion delegate.
            if ((this.updateTrackerOperationCompleted == null)) {
                this.updateTrackerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerOperationCompleted);
            }
            // Must list the twelve arguments in the same order as the blocking updateTracker so
            // both forms produce the same request.
            this.InvokeAsync("updateTracker", new object[] {
                        sessionHash,
                        tracker_id,
                        project_id,
                        tracker_name,
                        description,
                        is_public,
                        restrict_browse,
                        email_all_updates,
                        email_address,
                        due_period,
                        submit_instructions,
                        browse_instructions}, this.updateTrackerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for updateTracker; the integer result is read by subscribers from the
        /// typed args.
        /// </summary>
        private void OnupdateTrackerOperationCompleted(object arg) {
            if ((this.updateTrackerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateTrackerCompleted(this, new updateTrackerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addTracker", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTracker")]
        public int addTracker(string sessionHash, int project_id, string tracker_name, string description, bool is_public, bool restrict_browse, bool email_all_updates, string email_address, int due_period, string submit_instructions, string browse_instructions, int datatype) {
            // Unlike updateTracker there is no tracker_id, and datatype is added last; the twelve
            // values go out in this order after being boxed into the object array.
            object[] results = this.Invoke("addTracker", new object[] {
                        sessionHash,
                        project_id,
                        tracker_name,
                        description,
                        is_public,
                        restrict_browse,
                        email_all_updates,
                        email_address,
                        due_period,
                        submit_instructions,
                        browse_instructions,
                        datatype});
            // The int returned by addTracker is taken as-is from element zero of the reply.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addTrackerAsync(string sessionHash, int project_id, string tracker_name, string description, bool is_public, bool restrict_browse, bool email_all_updates, string email_address, int due_period, string submit_instructions, string browse_instructions, int datatype) {
            // Null-state forwarding overload for addTracker.
            this.addTrackerAsync(sessionHash, project_id, tracker_name, description, is_public, restrict_browse, email_all_updates, email_address, due_period, submit_instructions, browse_instructions, datatype, null);
        }

        /// <remarks/>
        public void addTrackerAsync(string sessionHash, int project_id, string tracker_name, string description, bool is_public, bool restrict_browse, bool email_all_updates, string email_address, int due_period, string submit_instructions, string browse_instructions, int datatype, object userState) {
            // Creates the addTracker completion delegate once and keeps it.
            if ((this.addTrackerOperationCompleted == null)) {
                this.addTrackerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerOperationCompleted);
            }
            // Sends the same twelve arguments as the blocking addTracker, ending with datatype.
            this.InvokeAsync("addTracker", new object[] {
                        sessionHash,
                        project_id,
                        tracker_name,
                        description,
                        is_public,
                        restrict_browse,
                        email_all_updates,
                        email_address,
                        due_period,
                        submit_instructions,
                        browse_instructions,
                        datatype}, this.addTrackerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addTrackerCompleted with the reply so subscribers can read the returned integer.
        /// </summary>
        private void OnaddTrackerOperationCompleted(object arg) {
            if ((this.addTrackerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerCompleted(this, new addTrackerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerTechnicians", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerTechnicians")]
        public User[] getTrackerTechnicians(string sessionHash, int tracker_id) {
            // Fetches the technicians of one tracker; the reply is deserialized as an array of
            // User.
            object[] results = this.Invoke("getTrackerTechnicians", new object[] {
                        sessionHash,
                        tracker_id});
            // The cast retypes element zero to User[].
            return ((User[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerTechniciansAsync(string sessionHash, int tracker_id) {
            // Forwards with null state.
            this.getTrackerTechniciansAsync(sessionHash, tracker_id, null);
        }

        /// <remarks/>
        public void getTrackerTechniciansAsync(string sessionHash, int tracker_id, object userState) {
            // Builds and caches the getTrackerTechnicians delegate on first use.
            if ((this.getTrackerTechniciansOperationCompleted == null)) {
                this.getTrackerTechniciansOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerTechniciansOperationCompleted);
            }
            // Sends the session hash and tracker id, matching the blocking call.
            this.InvokeAsync("getTrackerTechnicians", new object[] {
                        sessionHash,
                        tracker_id}, this.getTrackerTechniciansOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getTrackerTechnicians; the User array reaches subscribers through
        /// the typed args.
        /// </summary>
        private void OngetTrackerTechniciansOperationCompleted(object arg) {
            if ((this.getTrackerTechniciansCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerTechniciansCompleted(this, new getTrackerTechniciansCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerTimeCodes", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerTimeCodes")]
        public TrackerTimeCode[] getTrackerTimeCodes(string sessionHash) {
            // Takes only the session hash, with no filter, so the object array holds one element.
            object[] results = this.Invoke("getTrackerTimeCodes", new object[] {
                        sessionHash});
            // The TrackerTimeCode array is taken from element zero.
            return ((TrackerTimeCode[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerTimeCodesAsync(string sessionHash) {
            // Null-state forwarding overload for the time-code listing.
            this.getTrackerTimeCodesAsync(sessionHash, null);
        }

        /// <remarks/>
        public void getTrackerTimeCodesAsync(string sessionHash, object userState) {
            // Caches the getTrackerTimeCodes completion delegate.
            if ((this.getTrackerTimeCodesOperationCompleted == null)) {
                this.getTrackerTimeCodesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerTimeCodesOperationCompleted);
            }
            // Sends a one-element parameter list holding just the session hash.
            this.InvokeAsync("getTrackerTimeCodes", new object[] {
                        sessionHash}, this.getTrackerTimeCodesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerTimeCodesCompleted when the listing finishes, fails or is cancelled.
        /// </summary>
        private void OngetTrackerTimeCodesOperationCompleted(object arg) {
            if ((this.getTrackerTimeCodesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerTimeCodesCompleted(this, new getTrackerTimeCodesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerTimeCode", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerTimeCode")]
        public TrackerTimeCode[] getTrackerTimeCodeArray(string sessionHash, int[] tracker_time_code_id) {
            // As with getTrackerArray, the string names this proxy method while the attributes
            // supply the wire action; the id array goes out as one encoded array parameter.
            object[] results = this.Invoke("getTrackerTimeCodeArray", new object[] {
                        sessionHash,
                        tracker_time_code_id});
            // Returns the deserialized TrackerTimeCode array from element zero.
            return ((TrackerTimeCode[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerTimeCodeArrayAsync(string sessionHash, int[] tracker_time_code_id) {
            // Forwards with a null userState.
            this.getTrackerTimeCodeArrayAsync(sessionHash, tracker_time_code_id, null);
        }

        /// <remarks/>
        public void getTrackerTimeCodeArrayAsync(string sessionHash, int[] tracker_time_code_id, object userState) {
            // Builds the getTrackerTimeCodeArray delegate once per proxy.
            if ((this.getTrackerTimeCodeArrayOperationCompleted == null)) {
                this.getTrackerTimeCodeArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerTimeCodeArrayOperationCompleted);
            }
            // Sends the session hash and the id array in the same order as the blocking call.
            this.InvokeAsync("getTrackerTimeCodeArray", new object[] {
                        sessionHash,
                        tracker_time_code_id}, this.getTrackerTimeCodeArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getTrackerTimeCodeArray.
        /// </summary>
        private void OngetTrackerTimeCodeArrayOperationCompleted(object arg) {
            if ((this.getTrackerTimeCodeArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerTimeCodeArrayCompleted(this, new getTrackerTimeCodeArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerTimeCode", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerTimeCode")]
        public TrackerTimeCode getTrackerTimeCode(string sessionHash, int tracker_time_code_id) {
            // Looks up one time code by id and blocks until the reply arrives.
            object[] results = this.Invoke("getTrackerTimeCode", new object[] {
                        sessionHash,
                        tracker_time_code_id});
            // Element zero is cast to a single TrackerTimeCode.
            return ((TrackerTimeCode)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerTimeCodeAsync(string sessionHash, int tracker_time_code_id) {
            // Null-state forwarding overload.
            this.getTrackerTimeCodeAsync(sessionHash, tracker_time_code_id, null);
        }

        /// <remarks/>
        public void getTrackerTimeCodeAsync(string sessionHash, int tracker_time_code_id, object userState) {
            // Caches the getTrackerTimeCode completion delegate.
            if ((this.getTrackerTimeCodeOperationCompleted == null)) {
                this.getTrackerTimeCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerTimeCodeOperationCompleted);
            }
            // Same two arguments as the blocking getTrackerTimeCode.
            this.InvokeAsync("getTrackerTimeCode", new object[] {
                        sessionHash,
                        tracker_time_code_id}, this.getTrackerTimeCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerTimeCodeCompleted with the result or error.
        /// </summary>
        private void OngetTrackerTimeCodeOperationCompleted(object arg) {
            if ((this.getTrackerTimeCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerTimeCodeCompleted(this, new getTrackerTimeCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteTrackerTimeCode", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerTimeCode")]
        public int deleteTrackerTimeCode(string sessionHash, int tracker_time_code_id) {
            // Deletes one time code by id; a SOAP fault is thrown, otherwise the server's integer
            // is returned.
            object[] results = this.Invoke("deleteTrackerTimeCode", new object[] {
                        sessionHash,
                        tracker_time_code_id});
            // The integer is passed back without interpretation.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteTrackerTimeCodeAsync(string sessionHash, int tracker_time_code_id) {
            // Forwards with no state object.
            this.deleteTrackerTimeCodeAsync(sessionHash, tracker_time_code_id, null);
        }

        /// <remarks/>
        public void deleteTrackerTimeCodeAsync(string sessionHash, int tracker_time_code_id, object userState) {
            // Lazily creates the deleteTrackerTimeCode delegate.
            if ((this.deleteTrackerTimeCodeOperationCompleted == null)) {
                this.deleteTrackerTimeCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerTimeCodeOperationCompleted);
            }
            // Sends the session hash and the time code id.
            this.InvokeAsync("deleteTrackerTimeCode", new object[] {
                        sessionHash,
                        tracker_time_code_id}, this.deleteTrackerTimeCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for deleteTrackerTimeCode; errors reach only subscribers of the
        /// event.
        /// </summary>
        private void OndeleteTrackerTimeCodeOperationCompleted(object arg) {
            if ((this.deleteTrackerTimeCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteTrackerTimeCodeCompleted(this, new deleteTrackerTimeCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#updateTrackerTimeCode", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTrackerTimeCode")]
        public int updateTrackerTimeCode(string sessionHash, int tracker_time_code_id, string time_name) {
            // Renaming a time code sends three values: session hash, id and the new name.
            object[] results = this.Invoke("updateTrackerTimeCode", new object[] {
                        sessionHash,
                        tracker_time_code_id,
                        time_name});
            // Returns the server's integer reply.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateTrackerTimeCodeAsync(string sessionHash, int tracker_time_code_id, string time_name) {
            // Forwards updateTrackerTimeCode with null state.
            this.updateTrackerTimeCodeAsync(sessionHash, tracker_time_code_id, time_name, null);
        }

        /// <remarks/>
        public void updateTrackerTimeCodeAsync(string sessionHash, int tracker_time_code_id, string time_name, object userState) {
            // Builds and caches the updateTrackerTimeCode delegate.
            if ((this.updateTrackerTimeCodeOperationCompleted == null)) {
                this.updateTrackerTimeCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerTimeCodeOperationCompleted);
            }
            // Same three arguments in the same order as the blocking form.
            this.InvokeAsync("updateTrackerTimeCode", new object[] {
                        sessionHash,
                        tracker_time_code_id,
                        time_name}, this.updateTrackerTimeCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises updateTrackerTimeCodeCompleted when the rename request ends.
        /// </summary>
        private void OnupdateTrackerTimeCodeOperationCompleted(object arg) {
            if ((this.updateTrackerTimeCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateTrackerTimeCodeCompleted(this, new updateTrackerTimeCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addTrackerTimeCode", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerTimeCode")]
        public int addTrackerTimeCode(string sessionHash, string time_name) {
            // Creates a time code from just a name; no id is sent, so any id the server assigns
            // can only come back through the returned integer.
            object[] results = this.Invoke("addTrackerTimeCode", new object[] {
                        sessionHash,
                        time_name});
            // The int in element zero is returned as the server sent it.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addTrackerTimeCodeAsync(string sessionHash, string time_name) {
            // Null-state forwarding overload for addTrackerTimeCode.
            this.addTrackerTimeCodeAsync(sessionHash, time_name, null);
        }

        /// <remarks/>
        public void addTrackerTimeCodeAsync(string sessionHash, string time_name, object userState) {
            // Caches the addTrackerTimeCode completion delegate.
            if ((this.addTrackerTimeCodeOperationCompleted == null)) {
                this.addTrackerTimeCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerTimeCodeOperationCompleted);
            }
            // Sends the session hash and name, as the blocking call does.
            this.InvokeAsync("addTrackerTimeCode", new object[] {
                        sessionHash,
                        time_name}, this.addTrackerTimeCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler that raises addTrackerTimeCodeCompleted.
        /// </summary>
        private void OnaddTrackerTimeCodeOperationCompleted(object arg) {
            if ((this.addTrackerTimeCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerTimeCodeCompleted(this, new addTrackerTimeCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getCruisecontrolAssignees", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolAssignees")]
        public CruisecontrolAssignee[] getCruisecontrolAssignees(string sessionHash, int cruisecontrol_id, int assignee) {
            // Queries cruisecontrol assignees with two integer filters, cruisecontrol_id then
            // assignee, sent in that order after the session hash.
            object[] results = this.Invoke("getCruisecontrolAssignees", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        assignee});
            // Returns element zero cast to a CruisecontrolAssignee array.
            return ((CruisecontrolAssignee[])(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolAssigneesAsync(string sessionHash, int cruisecontrol_id, int assignee) {
            // Forwards with a null state object.
            this.getCruisecontrolAssigneesAsync(sessionHash, cruisecontrol_id, assignee, null);
        }

        /// <remarks/>
        public void getCruisecontrolAssigneesAsync(string sessionHash, int cruisecontrol_id, int assignee, object userState) {
            // Builds the getCruisecontrolAssignees delegate on first use and reuses it.
            if ((this.getCruisecontrolAssigneesOperationCompleted == null)) {
                this.getCruisecontrolAssigneesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolAssigneesOperationCompleted);
            }
            // Same three values in the same order as the blocking query.
            this.InvokeAsync("getCruisecontrolAssignees", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        assignee}, this.getCruisecontrolAssigneesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getCruisecontrolAssigneesCompleted with the outcome.
        /// </summary>
        private void OngetCruisecontrolAssigneesOperationCompleted(object arg) {
            if ((this.getCruisecontrolAssigneesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCruisecontrolAssigneesCompleted(this, new getCruisecontrolAssigneesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addCruisecontrolAssignee", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addCruisecontrolAssignee")]
        public int addCruisecontrolAssignee(string sessionHash, int cruisecontrol_id, int assignee) {
            // Links an assignee to a cruisecontrol entry; both ids are plain ints and are sent
            // unchecked.
            object[] results = this.Invoke("addCruisecontrolAssignee", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        assignee});
            // The integer reply is returned unchanged.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addCruisecontrolAssigneeAsync(string sessionHash, int cruisecontrol_id, int assignee) {
            // Forwards addCruisecontrolAssignee with null state.
            this.addCruisecontrolAssigneeAsync(sessionHash, cruisecontrol_id, assignee, null);
        }

        /// <remarks/>
        public void addCruisecontrolAssigneeAsync(string sessionHash, int cruisecontrol_id, int assignee, object userState) {
            // Caches the addCruisecontrolAssignee completion delegate.
            if ((this.addCruisecontrolAssigneeOperationCompleted == null)) {
                this.addCruisecontrolAssigneeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddCruisecontrolAssigneeOperationCompleted);
            }
            // Sends the three arguments in the same order as the blocking add.
            this.InvokeAsync("addCruisecontrolAssignee", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        assignee}, this.addCruisecontrolAssigneeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addCruisecontrolAssigneeCompleted when the add request ends.
        /// </summary>
        private void OnaddCruisecontrolAssigneeOperationCompleted(object arg) {
            if ((this.addCruisecontrolAssigneeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addCruisecontrolAssigneeCompleted(this, new addCruisecontrolAssigneeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteCruisecontrolAssignee", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteCruisecontrolAssignee")]
        public int deleteCruisecontrolAssignee(string sessionHash, int cruisecontrol_id, int assignee) {
            // Removes an assignee link, taking the same three arguments as the add, and blocks
            // until the server answers or a SOAP fault is thrown.
            object[] results = this.Invoke("deleteCruisecontrolAssignee", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        assignee});
            // Returns the integer from element zero of the reply without checking it.
            return ((int)(results[0]));
        }
    }
}

#pragma warning restore 1591
