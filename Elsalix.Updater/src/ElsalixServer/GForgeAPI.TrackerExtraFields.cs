/*
 * Exposes the tracker's SOAP operations for docman folders, tracker extra fields, their elements
 * and per-item field data as typed methods on a SoapHttpClientProtocol proxy. Most operations come
 * as a blocking method plus a pair of Async overloads. The blocking method packs its arguments
 * into an object array in signature order, calls Invoke and casts the first result. The Async
 * overloads start the same call through InvokeAsync and return at once. Each operation keeps a
 * lazily created SendOrPostCallback field that routes completion to a private handler. That
 * handler wraps the framework's InvokeCompletedEventArgs in an operation-specific args object and
 * raises the matching public event, so async callers must subscribe before the call completes.
 * Warning 1591, for missing XML doc comments on public members, is switched off here and restored
 * at the end.
 */
#pragma warning disable 1591

namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion handler for the update-folder operation, reached through the
        /// SendOrPostCallback stored for it. The arg is cast to InvokeCompletedEventArgs, so
        /// whatever posts this callback must pass that type. Results, Error, Cancelled and
        /// UserState are handed unchanged to the operation-specific args. If nothing is attached to
        /// updateDocmanFolderCompleted, the outcome is dropped without notice, including any Error.
        /// </summary>
        private void OnupdateDocmanFolderOperationCompleted(object arg) {
            if ((this.updateDocmanFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateDocmanFolderCompleted(this, new updateDocmanFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The SoapRpcMethod attribute makes the call RPC style. The action URI and both namespaces
        /// come from it, and the request parts follow this method's parameters in order. The return
        /// element name tells the serializer which part of the response is the return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addDocmanFolder", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addDocmanFolder")]
        public int addDocmanFolder(string sessionHash, int project_id, string folder_name, bool is_public, int parent_folder_id, int sort_order) {
            // Invoke blocks until the response arrives. It looks up this method's SOAP metadata by
            // the name string, so renaming the C# method without changing the string breaks the
            // call. The array entries are matched to parameters by position, so their order must
            // follow the signature. A SOAP fault from the server comes out of this call as a
            // SoapException, not as a return value.
            object[] results = this.Invoke("addDocmanFolder", new object[] {
                        sessionHash,
                        project_id,
                        folder_name,
                        is_public,
                        parent_folder_id,
                        sort_order});
            // The return value is the first entry of results. Unboxing to int throws
            // InvalidCastException if the response holds another type, and NullReferenceException
            // if that entry is null.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so completion still raises addDocmanFolderCompleted, but the
        /// caller cannot tell concurrent calls apart by their state.
        /// </summary>
        public void addDocmanFolderAsync(string sessionHash, int project_id, string folder_name, bool is_public, int parent_folder_id, int sort_order) {
            this.addDocmanFolderAsync(sessionHash, project_id, folder_name, is_public, parent_folder_id, sort_order, null);
        }
        
        /// <summary>
        /// Starts the same request as addDocmanFolder without blocking; the int result arrives
        /// later through addDocmanFolderCompleted. userState is carried through to the event args'
        /// UserState and is the token CancelAsync takes to cancel this particular call.
        /// </summary>
        public void addDocmanFolderAsync(string sessionHash, int project_id, string folder_name, bool is_public, int parent_folder_id, int sort_order, object userState) {
            // The delegate is built on first use and kept in a field, so every later call reuses
            // one delegate pointing at OnaddDocmanFolderOperationCompleted.
            if ((this.addDocmanFolderOperationCompleted == null)) {
                this.addDocmanFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddDocmanFolderOperationCompleted);
            }
            // InvokeAsync gets the operation name, the arguments in signature order, the cached
            // callback and the caller's state. The framework posts the callback when the call
            // finishes, on the context that was current when InvokeAsync was called.
            this.InvokeAsync("addDocmanFolder", new object[] {
                        sessionHash,
                        project_id,
                        folder_name,
                        is_public,
                        parent_folder_id,
                        sort_order}, this.addDocmanFolderOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same shape as the handler above: the outcome of addDocmanFolder goes to
        /// addDocmanFolderCompleted and is discarded when nobody has subscribed.
        /// </summary>
        private void OnaddDocmanFolderOperationCompleted(object arg) {
            if ((this.addDocmanFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addDocmanFolderCompleted(this, new addDocmanFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Lists the extra fields of one tracker, passing a field type, five flags and an alias
        /// along with the tracker id. Every argument is always sent, so each bool travels as true
        /// or false and cannot be left out of the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraFields", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraFields")]
        public TrackerExtraField[] getTrackerExtraFields(string sessionHash, int tracker_id, int field_type, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule, string alias) {
            // Nine values in signature order: sessionHash, tracker_id, field_type, the five flags,
            // then alias. The five flags share one type, so swapping two of them here would still
            // serialize without error.
            object[] results = this.Invoke("getTrackerExtraFields", new object[] {
                        sessionHash,
                        tracker_id,
                        field_type,
                        use_in_quick_browse,
                        show_on_submit,
                        use_auto_assign,
                        use_workflow,
                        use_commit_rule,
                        alias});
            // A null first result passes the array cast and is returned as null, so callers should
            // check before iterating. A response of any other type throws InvalidCastException.
            return ((TrackerExtraField[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState; the array arrives through
        /// getTrackerExtraFieldsCompleted.
        /// </summary>
        public void getTrackerExtraFieldsAsync(string sessionHash, int tracker_id, int field_type, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule, string alias) {
            this.getTrackerExtraFieldsAsync(sessionHash, tracker_id, field_type, use_in_quick_browse, show_on_submit, use_auto_assign, use_workflow, use_commit_rule, alias, null);
        }
        
        /// <summary>
        /// Non-blocking form of getTrackerExtraFields. The same nine values go out in the same
        /// order, and userState comes back in the completed event's UserState.
        /// </summary>
        public void getTrackerExtraFieldsAsync(string sessionHash, int tracker_id, int field_type, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule, string alias, object userState) {
            // Created once on first use, then reused for every async call of this operation.
            if ((this.getTrackerExtraFieldsOperationCompleted == null)) {
                this.getTrackerExtraFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldsOperationCompleted);
            }
            // The argument order here must stay identical to the synchronous method's array,
            // because both are matched to the same parameter list.
            this.InvokeAsync("getTrackerExtraFields", new object[] {
                        sessionHash,
                        tracker_id,
                        field_type,
                        use_in_quick_browse,
                        show_on_submit,
                        use_auto_assign,
                        use_workflow,
                        use_commit_rule,
                        alias}, this.getTrackerExtraFieldsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome of getTrackerExtraFields to its event. A failed call shows up in
        /// Error rather than as an exception thrown here.
        /// </summary>
        private void OngetTrackerExtraFieldsOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldsCompleted(this, new getTrackerExtraFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches several extra fields of one tracker by id in a single round trip. The int array
        /// is serialized as one SOAP array part, and the response is read as an array of
        /// TrackerExtraField.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraField", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraField")]
        public TrackerExtraField[] getTrackerExtraFieldArray(string sessionHash, int tracker_id, int[] tracker_extra_field_id) {
            // Three values in order: session, tracker id, and the array of field ids. The
            // operation name string matches this C# method, not the single-field method below.
            object[] results = this.Invoke("getTrackerExtraFieldArray", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id});
            // As with the other array results, a null first result returns null and a non-array
            // result throws InvalidCastException.
            return ((TrackerExtraField[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the four-argument overload.
        /// </summary>
        public void getTrackerExtraFieldArrayAsync(string sessionHash, int tracker_id, int[] tracker_extra_field_id) {
            this.getTrackerExtraFieldArrayAsync(sessionHash, tracker_id, tracker_extra_field_id, null);
        }
        
        /// <summary>
        /// Starts getTrackerExtraFieldArray without blocking; the id array is sent as given, and
        /// the result arrives through getTrackerExtraFieldArrayCompleted.
        /// </summary>
        public void getTrackerExtraFieldArrayAsync(string sessionHash, int tracker_id, int[] tracker_extra_field_id, object userState) {
            // Lazy creation keeps one callback delegate per operation for the proxy's lifetime.
            if ((this.getTrackerExtraFieldArrayOperationCompleted == null)) {
                this.getTrackerExtraFieldArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldArrayOperationCompleted);
            }
            // The name here must be the same string the synchronous method passes, so both paths
            // use the same metadata.
            this.InvokeAsync("getTrackerExtraFieldArray", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id}, this.getTrackerExtraFieldArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the finished call's results, error, cancel flag and state for
        /// getTrackerExtraFieldArrayCompleted, doing nothing when the event has no subscribers.
        /// </summary>
        private void OngetTrackerExtraFieldArrayOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldArrayCompleted(this, new getTrackerExtraFieldArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Reads one extra field, given its tracker id and its own id. The result is a single
        /// TrackerExtraField rather than an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraField", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraField")]
        public TrackerExtraField getTrackerExtraField(string sessionHash, int tracker_id, int tracker_extra_field_id) {
            // Three values in order: session, tracker id, field id. Swapping tracker_id and
            // tracker_extra_field_id compiles and serializes without error because both are int.
            object[] results = this.Invoke("getTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id});
            // A null response part passes this reference cast and comes back as null instead of
            // throwing.
            return ((TrackerExtraField)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload of getTrackerExtraFieldAsync.
        /// </summary>
        public void getTrackerExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id) {
            this.getTrackerExtraFieldAsync(sessionHash, tracker_id, tracker_extra_field_id, null);
        }
        
        /// <summary>
        /// Non-blocking form of getTrackerExtraField; the single field is delivered through
        /// getTrackerExtraFieldCompleted.
        /// </summary>
        public void getTrackerExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, object userState) {
            // The cached callback points at OngetTrackerExtraFieldOperationCompleted and is built
            // only on the first call.
            if ((this.getTrackerExtraFieldOperationCompleted == null)) {
                this.getTrackerExtraFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldOperationCompleted);
            }
            this.InvokeAsync("getTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id}, this.getTrackerExtraFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerExtraFieldCompleted with the wrapped outcome when someone is
        /// subscribed.
        /// </summary>
        private void OngetTrackerExtraFieldOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldCompleted(this, new getTrackerExtraFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes an extra field, addressed by tracker id and field id. The int response is
        /// returned as is, with no meaning assigned to it on this side.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteTrackerExtraField", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerExtraField")]
        public int deleteTrackerExtraField(string sessionHash, int tracker_id, int tracker_extra_field_id) {
            // Same three-value layout as getTrackerExtraField: session, tracker id, field id.
            object[] results = this.Invoke("deleteTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id});
            // Unboxing a null or non-int result throws instead of returning a default.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void deleteTrackerExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id) {
            this.deleteTrackerExtraFieldAsync(sessionHash, tracker_id, tracker_extra_field_id, null);
        }
        
        /// <summary>
        /// Starts the delete without blocking; the int result arrives in
        /// deleteTrackerExtraFieldCompleted.
        /// </summary>
        public void deleteTrackerExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, object userState) {
            // Built once on first use, then reused.
            if ((this.deleteTrackerExtraFieldOperationCompleted == null)) {
                this.deleteTrackerExtraFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerExtraFieldOperationCompleted);
            }
            this.InvokeAsync("deleteTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id}, this.deleteTrackerExtraFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the delete outcome to deleteTrackerExtraFieldCompleted; with no subscriber, a
        /// failure goes unnoticed.
        /// </summary>
        private void OndeleteTrackerExtraFieldOperationCompleted(object arg) {
            if ((this.deleteTrackerExtraFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteTrackerExtraFieldCompleted(this, new deleteTrackerExtraFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Updates an extra field with fourteen values. The field id comes third and there is no
        /// field_type parameter, so a field's type cannot be changed through this call. Every
        /// setting is always sent, so a caller changing one flag must still supply current values
        /// for all the others.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#updateTrackerExtraField", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTrackerExtraField")]
        public int updateTrackerExtraField(string sessionHash, int tracker_id, int tracker_extra_field_id, string field_name, int attribute1, int attribute2, bool is_required, string alias, int field_order, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule) {
            // Fourteen values in signature order. attribute1 and attribute2 are both int, as are
            // field_order and the ids, so a reordering among them would not be caught by
            // serialization.
            object[] results = this.Invoke("updateTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id,
                        field_name,
                        attribute1,
                        attribute2,
                        is_required,
                        alias,
                        field_order,
                        use_in_quick_browse,
                        show_on_submit,
                        use_auto_assign,
                        use_workflow,
                        use_commit_rule});
            // The int response is unboxed directly; a null or non-int result throws.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload that forwards all fourteen values unchanged.
        /// </summary>
        public void updateTrackerExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, string field_name, int attribute1, int attribute2, bool is_required, string alias, int field_order, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule) {
            this.updateTrackerExtraFieldAsync(sessionHash, tracker_id, tracker_extra_field_id, field_name, attribute1, attribute2, is_required, alias, field_order, use_in_quick_browse, show_on_submit, use_auto_assign, use_workflow, use_commit_rule, null);
        }
        
        /// <summary>
        /// Non-blocking update. The argument list matches updateTrackerExtraField with userState
        /// added last, and the result arrives via updateTrackerExtraFieldCompleted.
        /// </summary>
        public void updateTrackerExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, string field_name, int attribute1, int attribute2, bool is_required, string alias, int field_order, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule, object userState) {
            // Lazily caches the callback delegate for this operation.
            if ((this.updateTrackerExtraFieldOperationCompleted == null)) {
                this.updateTrackerExtraFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerExtraFieldOperationCompleted);
            }
            // Must list the same fourteen values in the same order as the synchronous array above.
            this.InvokeAsync("updateTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id,
                        field_name,
                        attribute1,
                        attribute2,
                        is_required,
                        alias,
                        field_order,
                        use_in_quick_browse,
                        show_on_submit,
                        use_auto_assign,
                        use_workflow,
                        use_commit_rule}, this.updateTrackerExtraFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the update outcome to updateTrackerExtraFieldCompleted when it has subscribers.
        /// </summary>
        private void OnupdateTrackerExtraFieldOperationCompleted(object arg) {
            if ((this.updateTrackerExtraFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateTrackerExtraFieldCompleted(this, new updateTrackerExtraFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adds an extra field to a tracker. Unlike the update call, there is no field id, and
        /// field_type takes fourth place after field_name. Both calls carry fourteen values, so
        /// copying an argument list from one to the other misplaces fields.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addTrackerExtraField", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerExtraField")]
        public int addTrackerExtraField(string sessionHash, int tracker_id, string field_name, int field_type, int attribute1, int attribute2, bool is_required, string alias, int field_order, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule) {
            // Order: session, tracker id, name, type, the two attributes, is_required, alias,
            // field_order, then the five flags.
            object[] results = this.Invoke("addTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        field_name,
                        field_type,
                        attribute1,
                        attribute2,
                        is_required,
                        alias,
                        field_order,
                        use_in_quick_browse,
                        show_on_submit,
                        use_auto_assign,
                        use_workflow,
                        use_commit_rule});
            // The int result is unboxed directly; a null or non-int result throws.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void addTrackerExtraFieldAsync(string sessionHash, int tracker_id, string field_name, int field_type, int attribute1, int attribute2, bool is_required, string alias, int field_order, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule) {
            this.addTrackerExtraFieldAsync(sessionHash, tracker_id, field_name, field_type, attribute1, attribute2, is_required, alias, field_order, use_in_quick_browse, show_on_submit, use_auto_assign, use_workflow, use_commit_rule, null);
        }
        
        /// <summary>
        /// Non-blocking add; the int result is delivered via addTrackerExtraFieldCompleted.
        /// </summary>
        public void addTrackerExtraFieldAsync(string sessionHash, int tracker_id, string field_name, int field_type, int attribute1, int attribute2, bool is_required, string alias, int field_order, bool use_in_quick_browse, bool show_on_submit, bool use_auto_assign, bool use_workflow, bool use_commit_rule, object userState) {
            // Created on first use and reused afterwards.
            if ((this.addTrackerExtraFieldOperationCompleted == null)) {
                this.addTrackerExtraFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerExtraFieldOperationCompleted);
            }
            // The same fourteen values, in the synchronous method's order.
            this.InvokeAsync("addTrackerExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        field_name,
                        field_type,
                        attribute1,
                        attribute2,
                        is_required,
                        alias,
                        field_order,
                        use_in_quick_browse,
                        show_on_submit,
                        use_auto_assign,
                        use_workflow,
                        use_commit_rule}, this.addTrackerExtraFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the add outcome to addTrackerExtraFieldCompleted, or drops it when nothing is
        /// subscribed.
        /// </summary>
        private void OnaddTrackerExtraFieldOperationCompleted(object arg) {
            if ((this.addTrackerExtraFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerExtraFieldCompleted(this, new addTrackerExtraFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Lists the elements of one extra field, keyed by field id alone, with no tracker id. A
        /// name, a status id and an auto-assign value are always sent alongside it.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraFieldElements", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraFieldElements")]
        public TrackerExtraFieldElement[] getTrackerExtraFieldElements(string sessionHash, int tracker_extra_field_id, string element_name, int status_id, int auto_assign_to) {
            // Five values in order: session, field id, element_name, status_id, auto_assign_to.
            object[] results = this.Invoke("getTrackerExtraFieldElements", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_name,
                        status_id,
                        auto_assign_to});
            // A null array result is returned as null; callers iterating it must check first.
            return ((TrackerExtraFieldElement[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getTrackerExtraFieldElementsAsync(string sessionHash, int tracker_extra_field_id, string element_name, int status_id, int auto_assign_to) {
            this.getTrackerExtraFieldElementsAsync(sessionHash, tracker_extra_field_id, element_name, status_id, auto_assign_to, null);
        }
        
        /// <summary>
        /// Non-blocking form; elements arrive through getTrackerExtraFieldElementsCompleted.
        /// </summary>
        public void getTrackerExtraFieldElementsAsync(string sessionHash, int tracker_extra_field_id, string element_name, int status_id, int auto_assign_to, object userState) {
            // Cached delegate, created once.
            if ((this.getTrackerExtraFieldElementsOperationCompleted == null)) {
                this.getTrackerExtraFieldElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldElementsOperationCompleted);
            }
            this.InvokeAsync("getTrackerExtraFieldElements", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_name,
                        status_id,
                        auto_assign_to}, this.getTrackerExtraFieldElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerExtraFieldElementsCompleted with the wrapped result when anyone is
        /// listening.
        /// </summary>
        private void OngetTrackerExtraFieldElementsOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldElementsCompleted(this, new getTrackerExtraFieldElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches several elements of one extra field by id in one request. The id array is sent
        /// as a single array part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraFieldElement", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraFieldElement")]
        public TrackerExtraFieldElement[] getTrackerExtraFieldElementArray(string sessionHash, int tracker_extra_field_id, int[] element_id) {
            // Three values in order: session, field id, element id array. The name string must
            // match this C# method.
            object[] results = this.Invoke("getTrackerExtraFieldElementArray", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_id});
            // The result is an element array; null passes the cast unchanged.
            return ((TrackerExtraFieldElement[])(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void getTrackerExtraFieldElementArrayAsync(string sessionHash, int tracker_extra_field_id, int[] element_id) {
            this.getTrackerExtraFieldElementArrayAsync(sessionHash, tracker_extra_field_id, element_id, null);
        }
        
        /// <summary>
        /// Non-blocking form; the array arrives via getTrackerExtraFieldElementArrayCompleted.
        /// </summary>
        public void getTrackerExtraFieldElementArrayAsync(string sessionHash, int tracker_extra_field_id, int[] element_id, object userState) {
            // Built on first use, then reused.
            if ((this.getTrackerExtraFieldElementArrayOperationCompleted == null)) {
                this.getTrackerExtraFieldElementArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldElementArrayOperationCompleted);
            }
            this.InvokeAsync("getTrackerExtraFieldElementArray", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_id}, this.getTrackerExtraFieldElementArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the wrapped outcome to getTrackerExtraFieldElementArrayCompleted, or does nothing
        /// without subscribers.
        /// </summary>
        private void OngetTrackerExtraFieldElementArrayOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldElementArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldElementArrayCompleted(this, new getTrackerExtraFieldElementArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Reads one element by its id alone. Unlike the delete and update calls below, it takes no
        /// extra-field id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraFieldElement", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraFieldElement")]
        public TrackerExtraFieldElement getTrackerExtraFieldElement(string sessionHash, int element_id) {
            // Only two values are sent: session and element id.
            object[] results = this.Invoke("getTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        element_id});
            // A null response part yields null rather than an exception.
            return ((TrackerExtraFieldElement)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getTrackerExtraFieldElementAsync(string sessionHash, int element_id) {
            this.getTrackerExtraFieldElementAsync(sessionHash, element_id, null);
        }
        
        /// <summary>
        /// Non-blocking form; the element arrives via getTrackerExtraFieldElementCompleted.
        /// </summary>
        public void getTrackerExtraFieldElementAsync(string sessionHash, int element_id, object userState) {
            // Lazily cached delegate for this operation.
            if ((this.getTrackerExtraFieldElementOperationCompleted == null)) {
                this.getTrackerExtraFieldElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldElementOperationCompleted);
            }
            this.InvokeAsync("getTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        element_id}, this.getTrackerExtraFieldElementOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerExtraFieldElementCompleted with the outcome when subscribed.
        /// </summary>
        private void OngetTrackerExtraFieldElementOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldElementCompleted(this, new getTrackerExtraFieldElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes an element, addressed by both its extra-field id and its own id, in that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteTrackerExtraFieldElement", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerExtraFieldElement")]
        public int deleteTrackerExtraFieldElement(string sessionHash, int tracker_extra_field_id, int element_id) {
            // Both ids are int, so passing them the other way round is not caught here.
            object[] results = this.Invoke("deleteTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_id});
            // The int result is unboxed directly; a null or non-int result throws.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void deleteTrackerExtraFieldElementAsync(string sessionHash, int tracker_extra_field_id, int element_id) {
            this.deleteTrackerExtraFieldElementAsync(sessionHash, tracker_extra_field_id, element_id, null);
        }
        
        /// <summary>
        /// Non-blocking delete; the result arrives in deleteTrackerExtraFieldElementCompleted.
        /// </summary>
        public void deleteTrackerExtraFieldElementAsync(string sessionHash, int tracker_extra_field_id, int element_id, object userState) {
            // Created once on first use.
            if ((this.deleteTrackerExtraFieldElementOperationCompleted == null)) {
                this.deleteTrackerExtraFieldElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerExtraFieldElementOperationCompleted);
            }
            this.InvokeAsync("deleteTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_id}, this.deleteTrackerExtraFieldElementOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the delete outcome; it is dropped if the event has no handlers.
        /// </summary>
        private void OndeleteTrackerExtraFieldElementOperationCompleted(object arg) {
            if ((this.deleteTrackerExtraFieldElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteTrackerExtraFieldElementCompleted(this, new deleteTrackerExtraFieldElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Updates an element with nine values. The field id and element id come first, then every
        /// setting in full, so unchanged settings must be resent with their current values.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#updateTrackerExtraFieldElement", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTrackerExtraFieldElement")]
        public int updateTrackerExtraFieldElement(string sessionHash, int tracker_extra_field_id, int element_id, string element_name, int status_id, bool default_selected, int sort_order, int auto_assign_to, bool can_commit) {
            // Order: session, field id, element id, name, status_id, default_selected, sort_order,
            // auto_assign_to, can_commit.
            object[] results = this.Invoke("updateTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_id,
                        element_name,
                        status_id,
                        default_selected,
                        sort_order,
                        auto_assign_to,
                        can_commit});
            // The int result is unboxed directly; a null or non-int result throws.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload forwarding all nine values.
        /// </summary>
        public void updateTrackerExtraFieldElementAsync(string sessionHash, int tracker_extra_field_id, int element_id, string element_name, int status_id, bool default_selected, int sort_order, int auto_assign_to, bool can_commit) {
            this.updateTrackerExtraFieldElementAsync(sessionHash, tracker_extra_field_id, element_id, element_name, status_id, default_selected, sort_order, auto_assign_to, can_commit, null);
        }
        
        /// <summary>
        /// Non-blocking update of an element; the result comes through
        /// updateTrackerExtraFieldElementCompleted.
        /// </summary>
        public void updateTrackerExtraFieldElementAsync(string sessionHash, int tracker_extra_field_id, int element_id, string element_name, int status_id, bool default_selected, int sort_order, int auto_assign_to, bool can_commit, object userState) {
            // Cached on first use.
            if ((this.updateTrackerExtraFieldElementOperationCompleted == null)) {
                this.updateTrackerExtraFieldElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerExtraFieldElementOperationCompleted);
            }
            // Same nine values in the same order as the synchronous array.
            this.InvokeAsync("updateTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_id,
                        element_name,
                        status_id,
                        default_selected,
                        sort_order,
                        auto_assign_to,
                        can_commit}, this.updateTrackerExtraFieldElementOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the outcome to updateTrackerExtraFieldElementCompleted when it has subscribers.
        /// </summary>
        private void OnupdateTrackerExtraFieldElementOperationCompleted(object arg) {
            if ((this.updateTrackerExtraFieldElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateTrackerExtraFieldElementCompleted(this, new updateTrackerExtraFieldElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adds an element to an extra field with eight values: the update call's list without
        /// element_id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addTrackerExtraFieldElement", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerExtraFieldElement")]
        public int addTrackerExtraFieldElement(string sessionHash, int tracker_extra_field_id, string element_name, int status_id, bool default_selected, int sort_order, int auto_assign_to, bool can_commit) {
            // Order: session, field id, name, status_id, default_selected, sort_order,
            // auto_assign_to, can_commit.
            object[] results = this.Invoke("addTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_name,
                        status_id,
                        default_selected,
                        sort_order,
                        auto_assign_to,
                        can_commit});
            // The int result is unboxed directly; a null or non-int result throws.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void addTrackerExtraFieldElementAsync(string sessionHash, int tracker_extra_field_id, string element_name, int status_id, bool default_selected, int sort_order, int auto_assign_to, bool can_commit) {
            this.addTrackerExtraFieldElementAsync(sessionHash, tracker_extra_field_id, element_name, status_id, default_selected, sort_order, auto_assign_to, can_commit, null);
        }
        
        /// <summary>
        /// Non-blocking add; the result is delivered by addTrackerExtraFieldElementCompleted.
        /// </summary>
        public void addTrackerExtraFieldElementAsync(string sessionHash, int tracker_extra_field_id, string element_name, int status_id, bool default_selected, int sort_order, int auto_assign_to, bool can_commit, object userState) {
            // Delegate built once and reused.
            if ((this.addTrackerExtraFieldElementOperationCompleted == null)) {
                this.addTrackerExtraFieldElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerExtraFieldElementOperationCompleted);
            }
            this.InvokeAsync("addTrackerExtraFieldElement", new object[] {
                        sessionHash,
                        tracker_extra_field_id,
                        element_name,
                        status_id,
                        default_selected,
                        sort_order,
                        auto_assign_to,
                        can_commit}, this.addTrackerExtraFieldElementOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addTrackerExtraFieldElementCompleted with the wrapped outcome, if subscribed.
        /// </summary>
        private void OnaddTrackerExtraFieldElementOperationCompleted(object arg) {
            if ((this.addTrackerExtraFieldElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerExtraFieldElementCompleted(this, new addTrackerExtraFieldElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Reads the stored values of one extra field for one tracker item. The key is the item id,
        /// not a tracker id, and the result is an array of TrackerExtraFieldData.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraFieldDatas", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraFieldDatas")]
        public TrackerExtraFieldData[] getTrackerExtraFieldDatas(string sessionHash, int tracker_item_id, int tracker_extra_field_id) {
            // Order: session, tracker_item_id, tracker_extra_field_id. Both ids are int, so
            // swapping them is not detected.
            object[] results = this.Invoke("getTrackerExtraFieldDatas", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_id});
            // A null array result is returned as null.
            return ((TrackerExtraFieldData[])(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void getTrackerExtraFieldDatasAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_id) {
            this.getTrackerExtraFieldDatasAsync(sessionHash, tracker_item_id, tracker_extra_field_id, null);
        }
        
        /// <summary>
        /// Non-blocking form; the data array arrives via getTrackerExtraFieldDatasCompleted.
        /// </summary>
        public void getTrackerExtraFieldDatasAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_id, object userState) {
            // Created on first use, then reused by every later call.
            if ((this.getTrackerExtraFieldDatasOperationCompleted == null)) {
                this.getTrackerExtraFieldDatasOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldDatasOperationCompleted);
            }
            this.InvokeAsync("getTrackerExtraFieldDatas", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_id}, this.getTrackerExtraFieldDatasOperationCompleted, userState);
        }
        
        /// <summary>
        /// Last completion handler: it wraps the outcome for getTrackerExtraFieldDatasCompleted,
        /// and any Error stays unseen when nothing is subscribed.
        /// </summary>
        private void OngetTrackerExtraFieldDatasOperationCompleted(object arg) {
            if ((this.getTrackerExtraFieldDatasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerExtraFieldDatasCompleted(this, new getTrackerExtraFieldDatasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
