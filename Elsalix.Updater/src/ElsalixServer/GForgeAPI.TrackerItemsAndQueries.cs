/*
 * Wraps the tracker item and saved query operations of a SOAP RPC web service as methods on a
 * proxy derived from SoapHttpClientProtocol. Most operations come in three forms. A blocking
 * method packs its arguments into an object array in parameter order, calls Invoke with its own
 * name and casts the first reply part. An Async overload without userState forwards null. An Async
 * overload with userState creates a SendOrPostCallback in a per-operation field on first use and
 * then calls InvokeAsync. When a request finishes, the base class posts that callback to the
 * synchronization context captured at call time, and a private handler wraps the generic
 * completion args in an operation-specific type and raises the matching Completed event.
 */
namespace Elsalix.Updater.ElsalixServer {
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void getTrackerItemArrayAsync(string sessionHash, int[] tracker_item_id, object userState) {
            // The field stays null until the first asynchronous getTrackerItemArray call on this
            // proxy instance; after that, every call reuses the same delegate.
            if ((this.getTrackerItemArrayOperationCompleted == null)) {
                // The delegate targets the private handler below. InvokeAsync gives it to the base
                // class, which posts it to the synchronization context captured at this call, so a
                // UI caller receives the completion on its own thread.
                this.getTrackerItemArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemArrayOperationCompleted);
            }
            // The string must equal the name of a method on this class that carries
            // SoapRpcMethodAttribute, because the base class reads the action and parameter layout
            // from that method. The array must follow that method's parameter order. InvokeAsync
            // returns at once.
            this.InvokeAsync("getTrackerItemArray", new object[] {
                        sessionHash,
                        tracker_item_id}, this.getTrackerItemArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once the request has finished, whether it succeeded, failed or was cancelled; arg
        /// is the InvokeCompletedEventArgs built by the base class.
        /// </summary>
        private void OngetTrackerItemArrayOperationCompleted(object arg) {
            // With no subscriber the reply, including any error, is dropped without notice, so
            // callers must attach to getTrackerItemArrayCompleted before starting the call.
            if ((this.getTrackerItemArrayCompleted != null)) {
                // The base class passes InvokeCompletedEventArgs to this callback, which is why
                // the plain cast is used here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are handed over unchanged to the
                // operation-specific args type, and this proxy is passed as sender so one handler
                // can serve several proxies.
                this.getTrackerItemArrayCompleted(this, new getTrackerItemArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerItem")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerItem", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerItem getTrackerItem(string sessionHash, int tracker_item_id) {
            // Invoke blocks the calling thread until the reply arrives or the base class Timeout
            // expires. It sends sessionHash and the id as RPC parameters in this order and returns
            // the decoded reply parts, with the return value first.
            object[] results = this.Invoke("getTrackerItem", new object[] {
                        sessionHash,
                        tracker_item_id});
            // Only element zero is read because the method has no ref or out parameters; it holds
            // the return part named getTrackerItem by the SoapElementAttribute above.
            return ((TrackerItem)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerItemAsync(string sessionHash, int tracker_item_id) {
            // Passes null as userState, so the Completed handler cannot tell several concurrent
            // getTrackerItem calls apart by their UserState.
            this.getTrackerItemAsync(sessionHash, tracker_item_id, null);
        }
        
        /// <remarks/>
        public void getTrackerItemAsync(string sessionHash, int tracker_item_id, object userState) {
            // Each operation has its own callback field, so the lazy setup here is independent of
            // the other operations' fields.
            if ((this.getTrackerItemOperationCompleted == null)) {
                this.getTrackerItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemOperationCompleted);
            }
            // InvokeAsync looks up the synchronous getTrackerItem by this string, so the two
            // parameters must stay in that method's order: session hash first, then item id.
            this.InvokeAsync("getTrackerItem", new object[] {
                        sessionHash,
                        tracker_item_id}, this.getTrackerItemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Failures of the asynchronous call arrive here in the Error of the args and are not
        /// thrown, so handlers should check Error and Cancelled before using the result.
        /// </summary>
        private void OngetTrackerItemOperationCompleted(object arg) {
            if ((this.getTrackerItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerItemCompleted(this, new getTrackerItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerItemFull")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerItemFull", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerItemFull getTrackerItemFull(string sessionHash, int tracker_item_id) {
            // Takes the same inputs as getTrackerItem, a session hash and one item id, but uses a
            // different RPC action, and the reply is decoded as TrackerItemFull.
            object[] results = this.Invoke("getTrackerItemFull", new object[] {
                        sessionHash,
                        tracker_item_id});
            // The decoded return part is cast and handed back as is; its contents are not checked
            // on the client.
            return ((TrackerItemFull)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerItemFullAsync(string sessionHash, int tracker_item_id) {
            // Convenience form that forwards null as userState to the overload below.
            this.getTrackerItemFullAsync(sessionHash, tracker_item_id, null);
        }
        
        /// <remarks/>
        public void getTrackerItemFullAsync(string sessionHash, int tracker_item_id, object userState) {
            // The getTrackerItemFull callback is built once per proxy and kept for later calls.
            if ((this.getTrackerItemFullOperationCompleted == null)) {
                this.getTrackerItemFullOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemFullOperationCompleted);
            }
            // Nothing is validated before sending: tracker_item_id goes out as given, and a
            // rejection by the service comes back as the Error of the completion event.
            this.InvokeAsync("getTrackerItemFull", new object[] {
                        sessionHash,
                        tracker_item_id}, this.getTrackerItemFullOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the generic completion into getTrackerItemFullCompletedEventArgs and raises the
        /// event only if a handler is attached.
        /// </summary>
        private void OngetTrackerItemFullOperationCompleted(object arg) {
            if ((this.getTrackerItemFullCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerItemFullCompleted(this, new getTrackerItemFullCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("deleteTrackerItem")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteTrackerItem", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int deleteTrackerItem(string sessionHash, int tracker_item_id) {
            // This delete request blocks. A SOAP fault returned by the service surfaces as an
            // exception thrown from Invoke, not as a return value.
            object[] results = this.Invoke("deleteTrackerItem", new object[] {
                        sessionHash,
                        tracker_item_id});
            // The int is unboxed from the first reply part; its meaning is set by the service and
            // is not checked here.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteTrackerItemAsync(string sessionHash, int tracker_item_id) {
            // Sends null as userState; to tag the call, use the overload that takes a userState.
            this.deleteTrackerItemAsync(sessionHash, tracker_item_id, null);
        }
        
        /// <remarks/>
        public void deleteTrackerItemAsync(string sessionHash, int tracker_item_id, object userState) {
            // The first asynchronous delete creates the callback, and later deletes on this proxy
            // reuse it.
            if ((this.deleteTrackerItemOperationCompleted == null)) {
                this.deleteTrackerItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerItemOperationCompleted);
            }
            // Starts the delete without waiting; the item id travels as the second RPC parameter,
            // after the session hash.
            this.InvokeAsync("deleteTrackerItem", new object[] {
                        sessionHash,
                        tracker_item_id}, this.deleteTrackerItemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises deleteTrackerItemCompleted on the captured context. Cancelled is true when the
        /// call was stopped through the base class CancelAsync using the same userState.
        /// </summary>
        private void OndeleteTrackerItemOperationCompleted(object arg) {
            if ((this.deleteTrackerItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteTrackerItemCompleted(this, new deleteTrackerItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("updateTrackerItemFull")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#updateTrackerItemFull", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int updateTrackerItemFull(string sessionHash, int tracker_item_id, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, TrackerItemAssignee[] assignees, string open_date, string close_date) {
            // Sends twelve RPC parameters by position, so this array must follow the signature
            // exactly. Swapping two ints of the same type, such as status_id and priority, still
            // compiles but sends each value under the other's name. The dates go out as strings,
            // and assignees is serialized as a SOAP array.
            object[] results = this.Invoke("updateTrackerItemFull", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_id,
                        status_id,
                        priority,
                        summary,
                        details,
                        sort_order,
                        parent_id,
                        assignees,
                        open_date,
                        close_date});
            // Returns the service's int reply unboxed, without interpreting it.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateTrackerItemFullAsync(string sessionHash, int tracker_item_id, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, TrackerItemAssignee[] assignees, string open_date, string close_date) {
            // Passes all twelve values through unchanged and adds null as userState.
            this.updateTrackerItemFullAsync(sessionHash, tracker_item_id, tracker_id, status_id, priority, summary, details, sort_order, parent_id, assignees, open_date, close_date, null);
        }
        
        /// <remarks/>
        public void updateTrackerItemFullAsync(string sessionHash, int tracker_item_id, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, TrackerItemAssignee[] assignees, string open_date, string close_date, object userState) {
            // Sets up the updateTrackerItemFull completion callback the first time this proxy
            // sends the operation asynchronously.
            if ((this.updateTrackerItemFullOperationCompleted == null)) {
                this.updateTrackerItemFullOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerItemFullOperationCompleted);
            }
            // This list must match the order of the synchronous updateTrackerItemFull, whose
            // parameter layout InvokeAsync uses. If one list is edited without the other, values
            // are sent under the wrong parameter names.
            this.InvokeAsync("updateTrackerItemFull", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_id,
                        status_id,
                        priority,
                        summary,
                        details,
                        sort_order,
                        parent_id,
                        assignees,
                        open_date,
                        close_date}, this.updateTrackerItemFullOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion in updateTrackerItemFullCompletedEventArgs and raises the event
        /// when a handler exists; otherwise the reply is discarded.
        /// </summary>
        private void OnupdateTrackerItemFullOperationCompleted(object arg) {
            if ((this.updateTrackerItemFullCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateTrackerItemFullCompleted(this, new updateTrackerItemFullCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("addTrackerItem")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addTrackerItem", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int addTrackerItem(string sessionHash, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, string open_date, string close_date) {
            // Unlike addTrackerItemFull, this request carries no assignees and no extra field
            // data, only ten plain values in signature order, with tracker_id right after the
            // session hash.
            object[] results = this.Invoke("addTrackerItem", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        priority,
                        summary,
                        details,
                        sort_order,
                        parent_id,
                        open_date,
                        close_date});
            // The single int reply part is unboxed and returned to the caller.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addTrackerItemAsync(string sessionHash, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, string open_date, string close_date) {
            // Forwards all ten values with a null userState.
            this.addTrackerItemAsync(sessionHash, tracker_id, status_id, priority, summary, details, sort_order, parent_id, open_date, close_date, null);
        }
        
        /// <remarks/>
        public void addTrackerItemAsync(string sessionHash, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, string open_date, string close_date, object userState) {
            // The addTrackerItem callback field is filled once and then shared by every
            // asynchronous call of this operation on the instance.
            if ((this.addTrackerItemOperationCompleted == null)) {
                this.addTrackerItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemOperationCompleted);
            }
            // The order here must match the synchronous addTrackerItem: open_date and close_date
            // come last, after parent_id.
            this.InvokeAsync("addTrackerItem", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        priority,
                        summary,
                        details,
                        sort_order,
                        parent_id,
                        open_date,
                        close_date}, this.addTrackerItemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addTrackerItemCompleted with the reply, error, cancel flag and userState passed
        /// through unchanged.
        /// </summary>
        private void OnaddTrackerItemOperationCompleted(object arg) {
            if ((this.addTrackerItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerItemCompleted(this, new addTrackerItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("addTrackerItemFull")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addTrackerItemFull", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int addTrackerItemFull(string sessionHash, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, TrackerExtraFieldData[] extra_field_data, TrackerItemAssignee[] assignees, string open_date, string close_date) {
            // Extends the addTrackerItem request with two arrays: extra_field_data comes after
            // parent_id and is followed by assignees, and both are serialized as SOAP arrays of
            // their element types.
            object[] results = this.Invoke("addTrackerItemFull", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        priority,
                        summary,
                        details,
                        sort_order,
                        parent_id,
                        extra_field_data,
                        assignees,
                        open_date,
                        close_date});
            // The int result is the first reply part; no other parts are expected, since all
            // parameters are inputs.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addTrackerItemFullAsync(string sessionHash, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, TrackerExtraFieldData[] extra_field_data, TrackerItemAssignee[] assignees, string open_date, string close_date) {
            // Sends the twelve values through with null as userState.
            this.addTrackerItemFullAsync(sessionHash, tracker_id, status_id, priority, summary, details, sort_order, parent_id, extra_field_data, assignees, open_date, close_date, null);
        }
        
        /// <remarks/>
        public void addTrackerItemFullAsync(string sessionHash, int tracker_id, int status_id, int priority, string summary, string details, int sort_order, int parent_id, TrackerExtraFieldData[] extra_field_data, TrackerItemAssignee[] assignees, string open_date, string close_date, object userState) {
            // Creates the callback for addTrackerItemFull the first time it is needed.
            if ((this.addTrackerItemFullOperationCompleted == null)) {
                this.addTrackerItemFullOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemFullOperationCompleted);
            }
            // Keep the two arrays in the same positions as in the synchronous method, or the
            // service receives the extra field data under the name assignees.
            this.InvokeAsync("addTrackerItemFull", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        priority,
                        summary,
                        details,
                        sort_order,
                        parent_id,
                        extra_field_data,
                        assignees,
                        open_date,
                        close_date}, this.addTrackerItemFullOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the completion on as addTrackerItemFullCompletedEventArgs, but only when someone
        /// subscribes.
        /// </summary>
        private void OnaddTrackerItemFullOperationCompleted(object arg) {
            if ((this.addTrackerItemFullCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerItemFullCompleted(this, new addTrackerItemFullCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerItemsShort")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerItemsShort", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerItemShort[] getTrackerItemsShort(string sessionHash, int tracker_id, int status_id, int query_id, int limit, int offset) {
            // Asks for a page of short item records. limit and offset are sent unchanged with no
            // range check, so how they select a page is decided by the service.
            object[] results = this.Invoke("getTrackerItemsShort", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        query_id,
                        limit,
                        offset});
            // The reply is cast to an array of TrackerItemShort and returned as deserialized.
            return ((TrackerItemShort[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerItemsShortAsync(string sessionHash, int tracker_id, int status_id, int query_id, int limit, int offset) {
            // Forwards the six request values with a null userState.
            this.getTrackerItemsShortAsync(sessionHash, tracker_id, status_id, query_id, limit, offset, null);
        }
        
        /// <remarks/>
        public void getTrackerItemsShortAsync(string sessionHash, int tracker_id, int status_id, int query_id, int limit, int offset, object userState) {
            // The getTrackerItemsShort callback is cached in its field after the first
            // asynchronous request.
            if ((this.getTrackerItemsShortOperationCompleted == null)) {
                this.getTrackerItemsShortOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemsShortOperationCompleted);
            }
            // Sends tracker_id, status_id, query_id, limit and offset in the same order as the
            // blocking method.
            this.InvokeAsync("getTrackerItemsShort", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        query_id,
                        limit,
                        offset}, this.getTrackerItemsShortOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerItemsShortCompleted. Without a handler, the page of results fetched by
        /// the asynchronous call is lost.
        /// </summary>
        private void OngetTrackerItemsShortOperationCompleted(object arg) {
            if ((this.getTrackerItemsShortCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerItemsShortCompleted(this, new getTrackerItemsShortCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The name getTrackerQuerys appears in the return element, in the action and in the Invoke
        /// string, and all three must stay equal to the operation name the service expects.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerQuerys")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerQuerys", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerQuery[] getTrackerQuerys(string sessionHash, int tracker_id, int user_id, string query_name, bool is_shared) {
            // Sends tracker_id, user_id, query_name and the is_shared boolean after the session
            // hash; how these narrow the result is up to the service.
            object[] results = this.Invoke("getTrackerQuerys", new object[] {
                        sessionHash,
                        tracker_id,
                        user_id,
                        query_name,
                        is_shared});
            // Casts the reply to a TrackerQuery array.
            return ((TrackerQuery[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerQuerysAsync(string sessionHash, int tracker_id, int user_id, string query_name, bool is_shared) {
            // Calls the full overload with null as userState.
            this.getTrackerQuerysAsync(sessionHash, tracker_id, user_id, query_name, is_shared, null);
        }
        
        /// <remarks/>
        public void getTrackerQuerysAsync(string sessionHash, int tracker_id, int user_id, string query_name, bool is_shared, object userState) {
            // Lazy creation of the getTrackerQuerys callback, kept for reuse.
            if ((this.getTrackerQuerysOperationCompleted == null)) {
                this.getTrackerQuerysOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerQuerysOperationCompleted);
            }
            // The bool is_shared is sent fifth, as in the blocking getTrackerQuerys.
            this.InvokeAsync("getTrackerQuerys", new object[] {
                        sessionHash,
                        tracker_id,
                        user_id,
                        query_name,
                        is_shared}, this.getTrackerQuerysOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the completion to getTrackerQuerysCompleted subscribers as
        /// getTrackerQuerysCompletedEventArgs.
        /// </summary>
        private void OngetTrackerQuerysOperationCompleted(object arg) {
            if ((this.getTrackerQuerysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerQuerysCompleted(this, new getTrackerQuerysCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerQueryArray")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerQueryArray", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerQuery[] getTrackerQueryArray(string sessionHash, int[] tracker_query_id) {
            // The whole id array goes out in one request instead of one getTrackerQuery call per
            // id.
            object[] results = this.Invoke("getTrackerQueryArray", new object[] {
                        sessionHash,
                        tracker_query_id});
            // Returns the reply as a TrackerQuery array; matching entries to the requested ids is
            // left to the caller.
            return ((TrackerQuery[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerQueryArrayAsync(string sessionHash, int[] tracker_query_id) {
            // Passes the id array through with a null userState.
            this.getTrackerQueryArrayAsync(sessionHash, tracker_query_id, null);
        }
        
        /// <remarks/>
        public void getTrackerQueryArrayAsync(string sessionHash, int[] tracker_query_id, object userState) {
            // Builds the getTrackerQueryArray callback on first asynchronous use.
            if ((this.getTrackerQueryArrayOperationCompleted == null)) {
                this.getTrackerQueryArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerQueryArrayOperationCompleted);
            }
            // The array is not copied before it is passed to InvokeAsync, so changing it while the
            // call is pending may affect what is sent.
            this.InvokeAsync("getTrackerQueryArray", new object[] {
                        sessionHash,
                        tracker_query_id}, this.getTrackerQueryArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerQueryArrayCompleted with the typed args when a handler is attached.
        /// </summary>
        private void OngetTrackerQueryArrayOperationCompleted(object arg) {
            if ((this.getTrackerQueryArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerQueryArrayCompleted(this, new getTrackerQueryArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerQuery")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerQuery", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerQuery getTrackerQuery(string sessionHash, int tracker_query_id) {
            // Fetches one saved query by its id, with the session hash first.
            object[] results = this.Invoke("getTrackerQuery", new object[] {
                        sessionHash,
                        tracker_query_id});
            // The first reply part is cast to a single TrackerQuery.
            return ((TrackerQuery)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerQueryAsync(string sessionHash, int tracker_query_id) {
            // Forwards to the userState overload with null.
            this.getTrackerQueryAsync(sessionHash, tracker_query_id, null);
        }
        
        /// <remarks/>
        public void getTrackerQueryAsync(string sessionHash, int tracker_query_id, object userState) {
            // Creates the getTrackerQuery callback once per proxy.
            if ((this.getTrackerQueryOperationCompleted == null)) {
                this.getTrackerQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerQueryOperationCompleted);
            }
            // Starts the lookup and returns immediately; the result comes only through
            // getTrackerQueryCompleted.
            this.InvokeAsync("getTrackerQuery", new object[] {
                        sessionHash,
                        tracker_query_id}, this.getTrackerQueryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerQueryCompleted, passing this proxy as sender.
        /// </summary>
        private void OngetTrackerQueryOperationCompleted(object arg) {
            if ((this.getTrackerQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerQueryCompleted(this, new getTrackerQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Runs a saved query by id and returns a page of TrackerItem records; as with
        /// getTrackerItemsShort, limit and offset are interpreted by the service.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerItemsByQueryId")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerItemsByQueryId", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerItem[] getTrackerItemsByQueryId(string sessionHash, int tracker_query_id, int limit, int offset) {
            // The four values are sent in signature order: session hash, query id, limit, offset.
            object[] results = this.Invoke("getTrackerItemsByQueryId", new object[] {
                        sessionHash,
                        tracker_query_id,
                        limit,
                        offset});
            // The reply is cast to a TrackerItem array.
            return ((TrackerItem[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerItemsByQueryIdAsync(string sessionHash, int tracker_query_id, int limit, int offset) {
            // Sends the paging request with null as userState.
            this.getTrackerItemsByQueryIdAsync(sessionHash, tracker_query_id, limit, offset, null);
        }
        
        /// <remarks/>
        public void getTrackerItemsByQueryIdAsync(string sessionHash, int tracker_query_id, int limit, int offset, object userState) {
            // The callback for getTrackerItemsByQueryId is created lazily and then reused.
            if ((this.getTrackerItemsByQueryIdOperationCompleted == null)) {
                this.getTrackerItemsByQueryIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemsByQueryIdOperationCompleted);
            }
            // Because limit and offset are both ints, keeping their order in step with the
            // blocking method matters; a swap would still compile.
            this.InvokeAsync("getTrackerItemsByQueryId", new object[] {
                        sessionHash,
                        tracker_query_id,
                        limit,
                        offset}, this.getTrackerItemsByQueryIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion as getTrackerItemsByQueryIdCompletedEventArgs and raises the event.
        /// </summary>
        private void OngetTrackerItemsByQueryIdOperationCompleted(object arg) {
            if ((this.getTrackerItemsByQueryIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerItemsByQueryIdCompleted(this, new getTrackerItemsByQueryIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same request as getTrackerItemsByQueryId; only the action and the return type,
        /// TrackerItemFull array, differ.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerItemsFullByQueryId")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerItemsFullByQueryId", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerItemFull[] getTrackerItemsFullByQueryId(string sessionHash, int tracker_query_id, int limit, int offset) {
            // Session hash, query id, limit and offset are sent in that fixed order.
            object[] results = this.Invoke("getTrackerItemsFullByQueryId", new object[] {
                        sessionHash,
                        tracker_query_id,
                        limit,
                        offset});
            // Casts the reply to a TrackerItemFull array.
            return ((TrackerItemFull[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerItemsFullByQueryIdAsync(string sessionHash, int tracker_query_id, int limit, int offset) {
            // Null userState form of the asynchronous full-item query.
            this.getTrackerItemsFullByQueryIdAsync(sessionHash, tracker_query_id, limit, offset, null);
        }
        
        /// <remarks/>
        public void getTrackerItemsFullByQueryIdAsync(string sessionHash, int tracker_query_id, int limit, int offset, object userState) {
            // Sets up the getTrackerItemsFullByQueryId callback the first time.
            if ((this.getTrackerItemsFullByQueryIdOperationCompleted == null)) {
                this.getTrackerItemsFullByQueryIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemsFullByQueryIdOperationCompleted);
            }
            // The operation name string must match the blocking method name exactly, or the base
            // class cannot find its SOAP metadata.
            this.InvokeAsync("getTrackerItemsFullByQueryId", new object[] {
                        sessionHash,
                        tracker_query_id,
                        limit,
                        offset}, this.getTrackerItemsFullByQueryIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getTrackerItemsFullByQueryIdCompleted; errors from the request arrive in Error
        /// rather than being thrown.
        /// </summary>
        private void OngetTrackerItemsFullByQueryIdOperationCompleted(object arg) {
            if ((this.getTrackerItemsFullByQueryIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerItemsFullByQueryIdCompleted(this, new getTrackerItemsFullByQueryIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Deletes a saved query identified only by its id.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("deleteTrackerQuery")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteTrackerQuery", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int deleteTrackerQuery(string sessionHash, int tracker_query_id) {
            // Blocks until the service confirms or a fault is thrown.
            object[] results = this.Invoke("deleteTrackerQuery", new object[] {
                        sessionHash,
                        tracker_query_id});
            // Returns the int reply as the service sent it.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteTrackerQueryAsync(string sessionHash, int tracker_query_id) {
            // Forwards with null as userState.
            this.deleteTrackerQueryAsync(sessionHash, tracker_query_id, null);
        }
        
        /// <remarks/>
        public void deleteTrackerQueryAsync(string sessionHash, int tracker_query_id, object userState) {
            // Creates the deleteTrackerQuery callback once per proxy instance.
            if ((this.deleteTrackerQueryOperationCompleted == null)) {
                this.deleteTrackerQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerQueryOperationCompleted);
            }
            // Only the session hash and query id are sent.
            this.InvokeAsync("deleteTrackerQuery", new object[] {
                        sessionHash,
                        tracker_query_id}, this.deleteTrackerQueryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises deleteTrackerQueryCompleted with the typed args if subscribed.
        /// </summary>
        private void OndeleteTrackerQueryOperationCompleted(object arg) {
            if ((this.deleteTrackerQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteTrackerQueryCompleted(this, new deleteTrackerQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends only the new name and sharing flag for an existing query id; tracker and user are
        /// not part of this request.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("updateTrackerQuery")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#updateTrackerQuery", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int updateTrackerQuery(string sessionHash, int tracker_query_id, string query_name, bool is_shared) {
            // Parameter order: session hash, query id, name, is_shared.
            object[] results = this.Invoke("updateTrackerQuery", new object[] {
                        sessionHash,
                        tracker_query_id,
                        query_name,
                        is_shared});
            // The int reply is unboxed from element zero.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateTrackerQueryAsync(string sessionHash, int tracker_query_id, string query_name, bool is_shared) {
            // Null userState form of updateTrackerQueryAsync.
            this.updateTrackerQueryAsync(sessionHash, tracker_query_id, query_name, is_shared, null);
        }
        
        /// <remarks/>
        public void updateTrackerQueryAsync(string sessionHash, int tracker_query_id, string query_name, bool is_shared, object userState) {
            // Lazy setup of the updateTrackerQuery callback.
            if ((this.updateTrackerQueryOperationCompleted == null)) {
                this.updateTrackerQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerQueryOperationCompleted);
            }
            // Mirrors the blocking updateTrackerQuery argument order, which InvokeAsync relies on.
            this.InvokeAsync("updateTrackerQuery", new object[] {
                        sessionHash,
                        tracker_query_id,
                        query_name,
                        is_shared}, this.updateTrackerQueryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises updateTrackerQueryCompleted, or drops the reply if no handler is attached.
        /// </summary>
        private void OnupdateTrackerQueryOperationCompleted(object arg) {
            if ((this.updateTrackerQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateTrackerQueryCompleted(this, new updateTrackerQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes the same four values as getTrackerQuerys but sends them to the addTrackerQuery
        /// action.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("addTrackerQuery")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#addTrackerQuery", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int addTrackerQuery(string sessionHash, int tracker_id, int user_id, string query_name, bool is_shared) {
            // tracker_id and user_id are both ints, so their positions must match the signature.
            object[] results = this.Invoke("addTrackerQuery", new object[] {
                        sessionHash,
                        tracker_id,
                        user_id,
                        query_name,
                        is_shared});
            // Returns the service's int reply.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addTrackerQueryAsync(string sessionHash, int tracker_id, int user_id, string query_name, bool is_shared) {
            // Forwards with null userState.
            this.addTrackerQueryAsync(sessionHash, tracker_id, user_id, query_name, is_shared, null);
        }
        
        /// <remarks/>
        public void addTrackerQueryAsync(string sessionHash, int tracker_id, int user_id, string query_name, bool is_shared, object userState) {
            // The addTrackerQuery callback is created on the first asynchronous call and kept.
            if ((this.addTrackerQueryOperationCompleted == null)) {
                this.addTrackerQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerQueryOperationCompleted);
            }
            // Sent in the same order as the blocking addTrackerQuery.
            this.InvokeAsync("addTrackerQuery", new object[] {
                        sessionHash,
                        tracker_id,
                        user_id,
                        query_name,
                        is_shared}, this.addTrackerQueryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addTrackerQueryCompleted with the reply and any error.
        /// </summary>
        private void OnaddTrackerQueryOperationCompleted(object arg) {
            if ((this.addTrackerQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addTrackerQueryCompleted(this, new addTrackerQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Lists the fields of one saved query by its id.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("getTrackerQueryFields")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#getTrackerQueryFields", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public TrackerQueryField[] getTrackerQueryFields(string sessionHash, int tracker_query_id) {
            // Sends the session hash and query id.
            object[] results = this.Invoke("getTrackerQueryFields", new object[] {
                        sessionHash,
                        tracker_query_id});
            // Casts the reply to a TrackerQueryField array.
            return ((TrackerQueryField[])(results[0]));
        }
        
        /// <remarks/>
        public void getTrackerQueryFieldsAsync(string sessionHash, int tracker_query_id) {
            // Null userState form of getTrackerQueryFieldsAsync.
            this.getTrackerQueryFieldsAsync(sessionHash, tracker_query_id, null);
        }
        
        /// <remarks/>
        public void getTrackerQueryFieldsAsync(string sessionHash, int tracker_query_id, object userState) {
            // Lazily creates the getTrackerQueryFields callback.
            if ((this.getTrackerQueryFieldsOperationCompleted == null)) {
                this.getTrackerQueryFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerQueryFieldsOperationCompleted);
            }
            // Starts the request without blocking; the fields arrive through
            // getTrackerQueryFieldsCompleted.
            this.InvokeAsync("getTrackerQueryFields", new object[] {
                        sessionHash,
                        tracker_query_id}, this.getTrackerQueryFieldsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion as getTrackerQueryFieldsCompletedEventArgs and raises the event.
        /// </summary>
        private void OngetTrackerQueryFieldsOperationCompleted(object arg) {
            if ((this.getTrackerQueryFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackerQueryFieldsCompleted(this, new getTrackerQueryFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// A query field is addressed by three values, the query id, a type string and a field id;
        /// the type string is passed through without checking.
        /// </summary>
        [return: global::System.Xml.Serialization.SoapElementAttribute("deleteTrackerQueryField")]
        [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("https://projects.example#deleteTrackerQueryField", RequestNamespace="https://projects.example", ResponseNamespace="https://projects.example")]
        public int deleteTrackerQueryField(string sessionHash, int tracker_query_id, string query_field_type, int query_field_id) {
            // The string query_field_type is the third RPC parameter, between the two ints.
            object[] results = this.Invoke("deleteTrackerQueryField", new object[] {
                        sessionHash,
                        tracker_query_id,
                        query_field_type,
                        query_field_id});
            // The int reply is unboxed and returned.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteTrackerQueryFieldAsync(string sessionHash, int tracker_query_id, string query_field_type, int query_field_id) {
            // Forwards to the userState overload with null, like the other convenience overloads.
            this.deleteTrackerQueryFieldAsync(sessionHash, tracker_query_id, query_field_type, query_field_id, null);
        }
    }
}
