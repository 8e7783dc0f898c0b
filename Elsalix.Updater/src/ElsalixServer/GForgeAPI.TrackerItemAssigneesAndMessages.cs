/*
 * Exposes a group of remote tracker operations as methods on the GForgeAPI SOAP client proxy. The
 * operations cover extra field data, item lookups by extra field, assignees, messages, SCM commits
 * and time entries. Each operation gets a blocking method that packs its arguments positionally
 * into an object array, calls the inherited Invoke and casts the first returned element to the
 * declared type. Two Async overloads start the same request through InvokeAsync, and most
 * operations also have a private handler that turns the completion into a typed event. The async
 * path lazily creates one cached callback field per operation, and every call sends the session
 * hash first.
 */
namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Marks the call as RPC-style SOAP. The action string is sent as the SOAPAction header,
        /// and the request and response wrapper elements are qualified with the tracker namespace.
        /// The return attribute names the response element that the result is read from.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerExtraFieldData", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerExtraFieldData")]
        public TrackerExtraFieldData getTrackerExtraFieldData(string sessionHash, int tracker_item_id, int tracker_extra_field_data_id) {
            // Invoke serializes the array elements positionally as the operation's parameters, so
            // the order must follow the method signature. The name passed must equal this method's
            // own name, because the protocol looks up the SOAP attribute metadata by that name. A
            // SOAP fault from the server surfaces as a thrown exception, not as a return value.
            object[] results = this.Invoke("getTrackerExtraFieldData", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_data_id});
            // results[0] holds the decoded return element. Any further elements would be out
            // parameters, and this operation has none. A mismatched type throws
            // InvalidCastException, while a null result is returned as null.
            return ((TrackerExtraFieldData)(results[0]));
        }

        /// <summary>
        /// Convenience overload that passes a null user state. Calls started this way cannot be
        /// told apart in the completion event by their state object, and they cannot be cancelled
        /// individually through CancelAsync.
        /// </summary>
        public void getTrackerExtraFieldDataAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_data_id) {
            this.getTrackerExtraFieldDataAsync(sessionHash, tracker_item_id, tracker_extra_field_data_id, null);
        }

        /// <summary>
        /// Returns as soon as the request is started, and the outcome arrives later through the
        /// getTrackerExtraFieldDataCompleted event. userState is handed back unchanged in the event
        /// arguments. The inherited CancelAsync also uses it as the key to cancel this particular
        /// call.
        /// </summary>
        public void getTrackerExtraFieldDataAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_data_id, object userState) {
            // The delegate is built on the first async call only and kept in the field, so later
            // calls reuse the same instance instead of allocating a new one each time.
            if ((this.getTrackerExtraFieldDataOperationCompleted == null)) {
                this.getTrackerExtraFieldDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerExtraFieldDataOperationCompleted);
            }
            // Sends the same positional argument array as the blocking method. InvokeAsync runs
            // the cached callback with an InvokeCompletedEventArgs once the exchange succeeds,
            // fails or is cancelled.
            this.InvokeAsync("getTrackerExtraFieldData", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_data_id}, this.getTrackerExtraFieldDataOperationCompleted, userState);
        }

        /// <summary>
        /// Receives the completion from InvokeAsync. The SendOrPostCallback signature types the
        /// argument as object, which is why it is cast back to InvokeCompletedEventArgs below.
        /// </summary>
        private void OngetTrackerExtraFieldDataOperationCompleted(object arg) {
            // With no subscriber the result is discarded, and so is any error, so a failed async
            // call goes unnoticed unless someone has attached to the event.
            if ((this.getTrackerExtraFieldDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Re-raises the completion with this proxy as sender. It forwards the raw results
                // array together with the error, the cancelled flag and the caller's user state.
                this.getTrackerExtraFieldDataCompleted(this, new getTrackerExtraFieldDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The update identifies the stored value by item id, extra field id and data row id
        /// together. field_data always travels as a string, so callers must format numbers or dates
        /// themselves before calling.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#updateTrackerExtraFieldData", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTrackerExtraFieldData")]
        public int updateTrackerExtraFieldData(string sessionHash, int tracker_item_id, int tracker_extra_field_id, int tracker_extra_field_data_id, string field_data) {
            // Arguments go out in declared order. For session "s", item 12, field 3, data row 7
            // and value "Done", the array is {"s", 12, 3, 7, "Done"}.
            object[] results = this.Invoke("updateTrackerExtraFieldData", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_id,
                        tracker_extra_field_data_id,
                        field_data});
            // The int is unboxed directly from the result element, so a missing (null) or
            // non-integer element throws instead of yielding 0.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Starts the update with no user state. The overload below does the actual work.
        /// </summary>
        public void updateTrackerExtraFieldDataAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_id, int tracker_extra_field_data_id, string field_data) {
            this.updateTrackerExtraFieldDataAsync(sessionHash, tracker_item_id, tracker_extra_field_id, tracker_extra_field_data_id, field_data, null);
        }

        /// <summary>
        /// Non-blocking form of the update. Completion is reported through
        /// updateTrackerExtraFieldDataCompleted, with userState echoed back.
        /// </summary>
        public void updateTrackerExtraFieldDataAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_id, int tracker_extra_field_data_id, string field_data, object userState) {
            // Creates the cached completion callback on first use only, and every later update
            // call reuses it.
            if ((this.updateTrackerExtraFieldDataOperationCompleted == null)) {
                this.updateTrackerExtraFieldDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerExtraFieldDataOperationCompleted);
            }
            // Same five-element argument array as the blocking update, paired with the cached
            // callback and the caller's state.
            this.InvokeAsync("updateTrackerExtraFieldData", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_id,
                        tracker_extra_field_data_id,
                        field_data}, this.updateTrackerExtraFieldDataOperationCompleted, userState);
        }

        /// <summary>
        /// Runs when the async update finishes and converts the untyped argument into the typed
        /// completion event.
        /// </summary>
        private void OnupdateTrackerExtraFieldDataOperationCompleted(object arg) {
            // No subscriber means the server's int result and any error are dropped.
            if ((this.updateTrackerExtraFieldDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw results, error, cancelled flag and user state into
                // updateTrackerExtraFieldDataCompletedEventArgs, with this proxy as sender.
                this.updateTrackerExtraFieldDataCompleted(this, new updateTrackerExtraFieldDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Unlike the update, no data row id is sent. Only the item id, the extra field id and the
        /// string value identify what is added.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addTrackerExtraFieldData", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerExtraFieldData")]
        public int addTrackerExtraFieldData(string sessionHash, int tracker_item_id, int tracker_extra_field_id, string field_data) {
            // Four arguments in order. Item 12, field 3 and value "x" give {sessionHash, 12, 3,
            // "x"}.
            object[] results = this.Invoke("addTrackerExtraFieldData", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_id,
                        field_data});
            // Unboxes the server's int reply. A null or non-int element throws rather than
            // producing a default.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Delegates to the full overload with a null user state.
        /// </summary>
        public void addTrackerExtraFieldDataAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_id, string field_data) {
            this.addTrackerExtraFieldDataAsync(sessionHash, tracker_item_id, tracker_extra_field_id, field_data, null);
        }

        /// <summary>
        /// Starts the add without blocking. The result is delivered through
        /// addTrackerExtraFieldDataCompleted.
        /// </summary>
        public void addTrackerExtraFieldDataAsync(string sessionHash, int tracker_item_id, int tracker_extra_field_id, string field_data, object userState) {
            // The callback field is filled once and then reused for every later async add.
            if ((this.addTrackerExtraFieldDataOperationCompleted == null)) {
                this.addTrackerExtraFieldDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerExtraFieldDataOperationCompleted);
            }
            // Sends the same positional arguments as the blocking add.
            this.InvokeAsync("addTrackerExtraFieldData", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_extra_field_id,
                        field_data}, this.addTrackerExtraFieldDataOperationCompleted, userState);
        }

        /// <summary>
        /// Completion hook for the async add, invoked with an InvokeCompletedEventArgs boxed as
        /// object.
        /// </summary>
        private void OnaddTrackerExtraFieldDataOperationCompleted(object arg) {
            // Without a handler attached, the outcome of the async add is lost.
            if ((this.addTrackerExtraFieldDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data into addTrackerExtraFieldDataCompletedEventArgs and
                // raises the event.
                this.addTrackerExtraFieldDataCompleted(this, new addTrackerExtraFieldDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends a tracker id, an extra field id, an alias string and a data string, and gets back
        /// an array of TrackerItem. Both the numeric id and the alias are always sent, and nothing
        /// in this method chooses between them.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemByExtraFieldData", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemByExtraFieldData")]
        public TrackerItem[] getTrackerItemByExtraFieldData(string sessionHash, int tracker_id, int tracker_extra_field_id, string tracker_extra_field_alias, string tracker_extra_field_data) {
            // The two strings follow the two ints in this exact order. Swapping the alias and the
            // data would silently send each value in the other's parameter slot.
            object[] results = this.Invoke("getTrackerItemByExtraFieldData", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id,
                        tracker_extra_field_alias,
                        tracker_extra_field_data});
            // Returns the decoded array unchanged. An empty or null array from the server reaches
            // the caller as it is, so callers need to handle both.
            return ((TrackerItem[])(results[0]));
        }

        /// <summary>
        /// Null user state variant of the async lookup.
        /// </summary>
        public void getTrackerItemByExtraFieldDataAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, string tracker_extra_field_alias, string tracker_extra_field_data) {
            this.getTrackerItemByExtraFieldDataAsync(sessionHash, tracker_id, tracker_extra_field_id, tracker_extra_field_alias, tracker_extra_field_data, null);
        }

        /// <summary>
        /// Starts the lookup without blocking. The matching items arrive later through
        /// getTrackerItemByExtraFieldDataCompleted.
        /// </summary>
        public void getTrackerItemByExtraFieldDataAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, string tracker_extra_field_alias, string tracker_extra_field_data, object userState) {
            // Builds the callback delegate the first time an async lookup runs and keeps it for
            // reuse.
            if ((this.getTrackerItemByExtraFieldDataOperationCompleted == null)) {
                this.getTrackerItemByExtraFieldDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemByExtraFieldDataOperationCompleted);
            }
            // Same five arguments as the blocking lookup, in the same order.
            this.InvokeAsync("getTrackerItemByExtraFieldData", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id,
                        tracker_extra_field_alias,
                        tracker_extra_field_data}, this.getTrackerItemByExtraFieldDataOperationCompleted, userState);
        }

        /// <summary>
        /// Handles completion of the async lookup.
        /// </summary>
        private void OngetTrackerItemByExtraFieldDataOperationCompleted(object arg) {
            // Skips raising the event when nobody has subscribed.
            if ((this.getTrackerItemByExtraFieldDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the raw result array, error, cancellation flag and user state to
                // subscribers via getTrackerItemByExtraFieldDataCompletedEventArgs.
                this.getTrackerItemByExtraFieldDataCompleted(this, new getTrackerItemByExtraFieldDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes the same tracker, field id and alias inputs as the lookup above but no data
        /// string, and returns an array of TrackerItem.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemsNewerThanExtraField", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemsNewerThanExtraField")]
        public TrackerItem[] getTrackerItemsNewerThanExtraField(string sessionHash, int tracker_id, int tracker_extra_field_id, string tracker_extra_field_alias) {
            // Four positional arguments: the session, then tracker id, extra field id and alias.
            object[] results = this.Invoke("getTrackerItemsNewerThanExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id,
                        tracker_extra_field_alias});
            // The cast expects an array of TrackerItem, and any other returned type throws
            // InvalidCastException.
            return ((TrackerItem[])(results[0]));
        }

        /// <summary>
        /// Starts the async form with a null user state.
        /// </summary>
        public void getTrackerItemsNewerThanExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, string tracker_extra_field_alias) {
            this.getTrackerItemsNewerThanExtraFieldAsync(sessionHash, tracker_id, tracker_extra_field_id, tracker_extra_field_alias, null);
        }

        /// <summary>
        /// Non-blocking variant. Results are reported through
        /// getTrackerItemsNewerThanExtraFieldCompleted.
        /// </summary>
        public void getTrackerItemsNewerThanExtraFieldAsync(string sessionHash, int tracker_id, int tracker_extra_field_id, string tracker_extra_field_alias, object userState) {
            // Lazily initialises the cached completion delegate for this operation.
            if ((this.getTrackerItemsNewerThanExtraFieldOperationCompleted == null)) {
                this.getTrackerItemsNewerThanExtraFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemsNewerThanExtraFieldOperationCompleted);
            }
            // Reuses the blocking method's argument order for the async request.
            this.InvokeAsync("getTrackerItemsNewerThanExtraField", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_extra_field_id,
                        tracker_extra_field_alias}, this.getTrackerItemsNewerThanExtraFieldOperationCompleted, userState);
        }

        /// <summary>
        /// Completion callback for the async query.
        /// </summary>
        private void OngetTrackerItemsNewerThanExtraFieldOperationCompleted(object arg) {
            // Nothing is raised when the event has no handlers.
            if ((this.getTrackerItemsNewerThanExtraFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises the typed completion event carrying the raw results and the call's
                // outcome flags.
                this.getTrackerItemsNewerThanExtraFieldCompleted(this, new getTrackerItemsNewerThanExtraFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Asks for the assignees of one tracker item, identified by item id alone, and returns an
        /// array of TrackerItemAssignee.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemAssignees", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemAssignees")]
        public TrackerItemAssignee[] getTrackerItemAssignees(string sessionHash, int tracker_item_id) {
            // Only two arguments are sent, the session hash and the item id, so for item 42 the
            // array is {sessionHash, 42}.
            object[] results = this.Invoke("getTrackerItemAssignees", new object[] {
                        sessionHash,
                        tracker_item_id});
            // Returns the decoded assignee array, which may be null or empty depending on the
            // response.
            return ((TrackerItemAssignee[])(results[0]));
        }

        /// <summary>
        /// Null user state shortcut for the async assignee query.
        /// </summary>
        public void getTrackerItemAssigneesAsync(string sessionHash, int tracker_item_id) {
            this.getTrackerItemAssigneesAsync(sessionHash, tracker_item_id, null);
        }

        /// <summary>
        /// Starts the assignee query asynchronously. Completion is signalled through
        /// getTrackerItemAssigneesCompleted.
        /// </summary>
        public void getTrackerItemAssigneesAsync(string sessionHash, int tracker_item_id, object userState) {
            // Creates and caches the callback on the first async assignee query.
            if ((this.getTrackerItemAssigneesOperationCompleted == null)) {
                this.getTrackerItemAssigneesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemAssigneesOperationCompleted);
            }
            // Same two-element argument array as the blocking call.
            this.InvokeAsync("getTrackerItemAssignees", new object[] {
                        sessionHash,
                        tracker_item_id}, this.getTrackerItemAssigneesOperationCompleted, userState);
        }

        /// <summary>
        /// Receives completion of the async assignee query.
        /// </summary>
        private void OngetTrackerItemAssigneesOperationCompleted(object arg) {
            // If no subscriber is attached, the assignee list is discarded.
            if ((this.getTrackerItemAssigneesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the results into getTrackerItemAssigneesCompletedEventArgs for
                // subscribers.
                this.getTrackerItemAssigneesCompleted(this, new getTrackerItemAssigneesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Removes one assignee, given as an int id, from one item. The int reply is returned to
        /// the caller without interpretation.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteTrackerItemAssignee", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerItemAssignee")]
        public int deleteTrackerItemAssignee(string sessionHash, int tracker_item_id, int assignee) {
            // Order is session, item id, then assignee id, so deleting assignee 5 from item 42
            // sends {sessionHash, 42, 5}.
            object[] results = this.Invoke("deleteTrackerItemAssignee", new object[] {
                        sessionHash,
                        tracker_item_id,
                        assignee});
            // Direct unboxing, so a null or non-int reply throws.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Delegates with a null user state.
        /// </summary>
        public void deleteTrackerItemAssigneeAsync(string sessionHash, int tracker_item_id, int assignee) {
            this.deleteTrackerItemAssigneeAsync(sessionHash, tracker_item_id, assignee, null);
        }

        /// <summary>
        /// Async removal, reported through deleteTrackerItemAssigneeCompleted.
        /// </summary>
        public void deleteTrackerItemAssigneeAsync(string sessionHash, int tracker_item_id, int assignee, object userState) {
            // The completion delegate is created only on the first call and then shared.
            if ((this.deleteTrackerItemAssigneeOperationCompleted == null)) {
                this.deleteTrackerItemAssigneeOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerItemAssigneeOperationCompleted);
            }
            // Sends the same three arguments as the blocking delete.
            this.InvokeAsync("deleteTrackerItemAssignee", new object[] {
                        sessionHash,
                        tracker_item_id,
                        assignee}, this.deleteTrackerItemAssigneeOperationCompleted, userState);
        }

        /// <summary>
        /// Completion hook for the async delete.
        /// </summary>
        private void OndeleteTrackerItemAssigneeOperationCompleted(object arg) {
            // Results of the async delete are dropped when the event has no subscribers.
            if ((this.deleteTrackerItemAssigneeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises deleteTrackerItemAssigneeCompleted with the raw results and outcome
                // flags.
                this.deleteTrackerItemAssigneeCompleted(this, new deleteTrackerItemAssigneeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes the same four inputs as addTrackerItemAssignee and differs only in the operation
        /// name sent. percent_utilization is passed without any range check, so values such as 150
        /// or -5 reach the server unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#updateTrackerItemAssignee", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTrackerItemAssignee")]
        public int updateTrackerItemAssignee(string sessionHash, int tracker_item_id, int assignee, int percent_utilization) {
            // For item 42, assignee 5 and 50 percent, the array is {sessionHash, 42, 5, 50}.
            object[] results = this.Invoke("updateTrackerItemAssignee", new object[] {
                        sessionHash,
                        tracker_item_id,
                        assignee,
                        percent_utilization});
            // Returns the server's int reply by unboxing results[0].
            return ((int)(results[0]));
        }

        /// <summary>
        /// Null user state variant of the async update.
        /// </summary>
        public void updateTrackerItemAssigneeAsync(string sessionHash, int tracker_item_id, int assignee, int percent_utilization) {
            this.updateTrackerItemAssigneeAsync(sessionHash, tracker_item_id, assignee, percent_utilization, null);
        }

        /// <summary>
        /// Starts the assignee update without blocking. The outcome comes back through
        /// updateTrackerItemAssigneeCompleted.
        /// </summary>
        public void updateTrackerItemAssigneeAsync(string sessionHash, int tracker_item_id, int assignee, int percent_utilization, object userState) {
            // Lazily caches the callback for async assignee updates.
            if ((this.updateTrackerItemAssigneeOperationCompleted == null)) {
                this.updateTrackerItemAssigneeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerItemAssigneeOperationCompleted);
            }
            // Positional arguments match the blocking update exactly.
            this.InvokeAsync("updateTrackerItemAssignee", new object[] {
                        sessionHash,
                        tracker_item_id,
                        assignee,
                        percent_utilization}, this.updateTrackerItemAssigneeOperationCompleted, userState);
        }

        /// <summary>
        /// Called when the async assignee update completes.
        /// </summary>
        private void OnupdateTrackerItemAssigneeOperationCompleted(object arg) {
            // No handlers means the outcome is ignored.
            if ((this.updateTrackerItemAssigneeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds updateTrackerItemAssigneeCompletedEventArgs from the completion data and
                // raises the event.
                this.updateTrackerItemAssigneeCompleted(this, new updateTrackerItemAssigneeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Adds an assignee to an item with a utilization percentage. As with the update, the
        /// percentage is not validated here.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addTrackerItemAssignee", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerItemAssignee")]
        public int addTrackerItemAssignee(string sessionHash, int tracker_item_id, int assignee, int percent_utilization) {
            // Same argument layout as the update: session, item, assignee, percent.
            object[] results = this.Invoke("addTrackerItemAssignee", new object[] {
                        sessionHash,
                        tracker_item_id,
                        assignee,
                        percent_utilization});
            // Unboxes the int reply, which throws if the element is null.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Shortcut that passes a null user state.
        /// </summary>
        public void addTrackerItemAssigneeAsync(string sessionHash, int tracker_item_id, int assignee, int percent_utilization) {
            this.addTrackerItemAssigneeAsync(sessionHash, tracker_item_id, assignee, percent_utilization, null);
        }

        /// <summary>
        /// Async add, reported through addTrackerItemAssigneeCompleted.
        /// </summary>
        public void addTrackerItemAssigneeAsync(string sessionHash, int tracker_item_id, int assignee, int percent_utilization, object userState) {
            // Caches the completion delegate on first use.
            if ((this.addTrackerItemAssigneeOperationCompleted == null)) {
                this.addTrackerItemAssigneeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemAssigneeOperationCompleted);
            }
            // Same four arguments as the blocking add.
            this.InvokeAsync("addTrackerItemAssignee", new object[] {
                        sessionHash,
                        tracker_item_id,
                        assignee,
                        percent_utilization}, this.addTrackerItemAssigneeOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the async assignee add.
        /// </summary>
        private void OnaddTrackerItemAssigneeOperationCompleted(object arg) {
            // Skips notification when no one listens.
            if ((this.addTrackerItemAssigneeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards results and outcome flags in addTrackerItemAssigneeCompletedEventArgs.
                this.addTrackerItemAssigneeCompleted(this, new addTrackerItemAssigneeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Returns the messages of one item as an array. submitted_by is always sent as an int, so
        /// there is no way here to leave it out.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemMessages", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemMessages")]
        public TrackerItemMessage[] getTrackerItemMessages(string sessionHash, int tracker_item_id, int submitted_by) {
            // Order is session, item id, then submitter id.
            object[] results = this.Invoke("getTrackerItemMessages", new object[] {
                        sessionHash,
                        tracker_item_id,
                        submitted_by});
            // Casts the decoded element to an array of TrackerItemMessage.
            return ((TrackerItemMessage[])(results[0]));
        }

        /// <summary>
        /// Starts the async message query with a null user state.
        /// </summary>
        public void getTrackerItemMessagesAsync(string sessionHash, int tracker_item_id, int submitted_by) {
            this.getTrackerItemMessagesAsync(sessionHash, tracker_item_id, submitted_by, null);
        }

        /// <summary>
        /// Non-blocking message query. The result arrives through getTrackerItemMessagesCompleted.
        /// </summary>
        public void getTrackerItemMessagesAsync(string sessionHash, int tracker_item_id, int submitted_by, object userState) {
            // Creates the cached delegate on the first async message query.
            if ((this.getTrackerItemMessagesOperationCompleted == null)) {
                this.getTrackerItemMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemMessagesOperationCompleted);
            }
            // Sends the same three arguments as the blocking query.
            this.InvokeAsync("getTrackerItemMessages", new object[] {
                        sessionHash,
                        tracker_item_id,
                        submitted_by}, this.getTrackerItemMessagesOperationCompleted, userState);
        }

        /// <summary>
        /// Completion callback for the async message query.
        /// </summary>
        private void OngetTrackerItemMessagesOperationCompleted(object arg) {
            // The message list is dropped if the event has no subscribers.
            if ((this.getTrackerItemMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises getTrackerItemMessagesCompleted with the raw results and outcome flags.
                this.getTrackerItemMessagesCompleted(this, new getTrackerItemMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes two int arrays, item ids and message ids, and returns an array of
        /// TrackerItemMessage. Nothing here checks that the two arrays have the same length or
        /// pairs their entries.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemMessage", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemMessage")]
        public TrackerItemMessage[] getTrackerItemMessageArray(string sessionHash, int[] tracker_item_id, int[] tracker_item_message_id) {
            // Each array travels as a single positional argument, so the request carries three
            // parameters however many ids are given.
            object[] results = this.Invoke("getTrackerItemMessageArray", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_message_id});
            // Returns the decoded message array without any post-processing.
            return ((TrackerItemMessage[])(results[0]));
        }

        /// <summary>
        /// Null user state form of the async array query.
        /// </summary>
        public void getTrackerItemMessageArrayAsync(string sessionHash, int[] tracker_item_id, int[] tracker_item_message_id) {
            this.getTrackerItemMessageArrayAsync(sessionHash, tracker_item_id, tracker_item_message_id, null);
        }

        /// <summary>
        /// Starts the array query asynchronously. Completion is reported through
        /// getTrackerItemMessageArrayCompleted.
        /// </summary>
        public void getTrackerItemMessageArrayAsync(string sessionHash, int[] tracker_item_id, int[] tracker_item_message_id, object userState) {
            // Lazily creates the shared callback for this operation.
            if ((this.getTrackerItemMessageArrayOperationCompleted == null)) {
                this.getTrackerItemMessageArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemMessageArrayOperationCompleted);
            }
            // Uses the same three-element argument array as the blocking call.
            this.InvokeAsync("getTrackerItemMessageArray", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_message_id}, this.getTrackerItemMessageArrayOperationCompleted, userState);
        }

        /// <summary>
        /// Receives the completion of the async array query.
        /// </summary>
        private void OngetTrackerItemMessageArrayOperationCompleted(object arg) {
            // Without subscribers, the returned messages are discarded.
            if ((this.getTrackerItemMessageArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the results into getTrackerItemMessageArrayCompletedEventArgs and raises
                // the event.
                this.getTrackerItemMessageArrayCompleted(this, new getTrackerItemMessageArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Fetches a single message by item id and message id. Unlike the array forms, it returns
        /// one TrackerItemMessage rather than an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemMessage", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemMessage")]
        public TrackerItemMessage getTrackerItemMessage(string sessionHash, int tracker_item_id, int tracker_item_message_id) {
            // Session, item id, then message id, in that order.
            object[] results = this.Invoke("getTrackerItemMessage", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_message_id});
            // Casts the single decoded element, so a null reply yields null.
            return ((TrackerItemMessage)(results[0]));
        }

        /// <summary>
        /// Delegates with a null user state.
        /// </summary>
        public void getTrackerItemMessageAsync(string sessionHash, int tracker_item_id, int tracker_item_message_id) {
            this.getTrackerItemMessageAsync(sessionHash, tracker_item_id, tracker_item_message_id, null);
        }

        /// <summary>
        /// Async single-message fetch, reported through getTrackerItemMessageCompleted.
        /// </summary>
        public void getTrackerItemMessageAsync(string sessionHash, int tracker_item_id, int tracker_item_message_id, object userState) {
            // Caches the callback on the first call.
            if ((this.getTrackerItemMessageOperationCompleted == null)) {
                this.getTrackerItemMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemMessageOperationCompleted);
            }
            // Same arguments as the blocking fetch.
            this.InvokeAsync("getTrackerItemMessage", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_message_id}, this.getTrackerItemMessageOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the async single-message fetch.
        /// </summary>
        private void OngetTrackerItemMessageOperationCompleted(object arg) {
            // Does nothing when no handler is attached.
            if ((this.getTrackerItemMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises getTrackerItemMessageCompleted with the completion data.
                this.getTrackerItemMessageCompleted(this, new getTrackerItemMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Deletes one message of one item. Both ids are required, and the int reply is returned
        /// unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteTrackerItemMessage", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerItemMessage")]
        public int deleteTrackerItemMessage(string sessionHash, int tracker_item_id, int tracker_item_message_id) {
            // For item 42 and message 9, the array is {sessionHash, 42, 9}.
            object[] results = this.Invoke("deleteTrackerItemMessage", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_message_id});
            // Unboxes the int reply, which throws on a null or non-int element.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Null user state shortcut.
        /// </summary>
        public void deleteTrackerItemMessageAsync(string sessionHash, int tracker_item_id, int tracker_item_message_id) {
            this.deleteTrackerItemMessageAsync(sessionHash, tracker_item_id, tracker_item_message_id, null);
        }

        /// <summary>
        /// Async delete, completed through deleteTrackerItemMessageCompleted.
        /// </summary>
        public void deleteTrackerItemMessageAsync(string sessionHash, int tracker_item_id, int tracker_item_message_id, object userState) {
            // Builds the callback once and reuses it.
            if ((this.deleteTrackerItemMessageOperationCompleted == null)) {
                this.deleteTrackerItemMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerItemMessageOperationCompleted);
            }
            // Same three arguments as the blocking delete.
            this.InvokeAsync("deleteTrackerItemMessage", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_message_id}, this.deleteTrackerItemMessageOperationCompleted, userState);
        }

        /// <summary>
        /// Completion hook for the async message delete.
        /// </summary>
        private void OndeleteTrackerItemMessageOperationCompleted(object arg) {
            // The result is lost if nobody subscribes.
            if ((this.deleteTrackerItemMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards results and flags in deleteTrackerItemMessageCompletedEventArgs.
                this.deleteTrackerItemMessageCompleted(this, new deleteTrackerItemMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Posts a message body to an item. The body is passed as given, with no trimming or length
        /// check in this method.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addTrackerItemMessage", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerItemMessage")]
        public int addTrackerItemMessage(string sessionHash, int tracker_item_id, string body) {
            // Order is session, item id, then body.
            object[] results = this.Invoke("addTrackerItemMessage", new object[] {
                        sessionHash,
                        tracker_item_id,
                        body});
            // Returns the int from the server reply by unboxing.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Starts the async post with a null user state.
        /// </summary>
        public void addTrackerItemMessageAsync(string sessionHash, int tracker_item_id, string body) {
            this.addTrackerItemMessageAsync(sessionHash, tracker_item_id, body, null);
        }

        /// <summary>
        /// Async post, reported through addTrackerItemMessageCompleted.
        /// </summary>
        public void addTrackerItemMessageAsync(string sessionHash, int tracker_item_id, string body, object userState) {
            // Caches the completion delegate on first use.
            if ((this.addTrackerItemMessageOperationCompleted == null)) {
                this.addTrackerItemMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemMessageOperationCompleted);
            }
            // Sends the same three arguments as the blocking post.
            this.InvokeAsync("addTrackerItemMessage", new object[] {
                        sessionHash,
                        tracker_item_id,
                        body}, this.addTrackerItemMessageOperationCompleted, userState);
        }

        /// <summary>
        /// Completion callback for the async message post.
        /// </summary>
        private void OnaddTrackerItemMessageOperationCompleted(object arg) {
            // Skips the event when no handler is attached.
            if ((this.addTrackerItemMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises addTrackerItemMessageCompleted with the raw results and outcome flags.
                this.addTrackerItemMessageCompleted(this, new addTrackerItemMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends an item id and an SCM commit id and returns an array of TrackerItemScmCommit. Both
        /// ids are always sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemScmCommits", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemScmCommits")]
        public TrackerItemScmCommit[] getTrackerItemScmCommits(string sessionHash, int tracker_item_id, int scm_commit_id) {
            // Positional order: session, item id, commit id.
            object[] results = this.Invoke("getTrackerItemScmCommits", new object[] {
                        sessionHash,
                        tracker_item_id,
                        scm_commit_id});
            // Casts the decoded element to the commit array type.
            return ((TrackerItemScmCommit[])(results[0]));
        }

        /// <summary>
        /// Null user state variant of the async commit query.
        /// </summary>
        public void getTrackerItemScmCommitsAsync(string sessionHash, int tracker_item_id, int scm_commit_id) {
            this.getTrackerItemScmCommitsAsync(sessionHash, tracker_item_id, scm_commit_id, null);
        }

        /// <summary>
        /// Starts the commit query asynchronously. Completion arrives through
        /// getTrackerItemScmCommitsCompleted.
        /// </summary>
        public void getTrackerItemScmCommitsAsync(string sessionHash, int tracker_item_id, int scm_commit_id, object userState) {
            // Creates the callback field's delegate on the first async query only.
            if ((this.getTrackerItemScmCommitsOperationCompleted == null)) {
                this.getTrackerItemScmCommitsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemScmCommitsOperationCompleted);
            }
            // Same three arguments as the blocking commit query.
            this.InvokeAsync("getTrackerItemScmCommits", new object[] {
                        sessionHash,
                        tracker_item_id,
                        scm_commit_id}, this.getTrackerItemScmCommitsOperationCompleted, userState);
        }

        /// <summary>
        /// Handles completion of the async commit query.
        /// </summary>
        private void OngetTrackerItemScmCommitsOperationCompleted(object arg) {
            // Returned commits are discarded when no one subscribes.
            if ((this.getTrackerItemScmCommitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion into getTrackerItemScmCommitsCompletedEventArgs and raises
                // the event.
                this.getTrackerItemScmCommitsCompleted(this, new getTrackerItemScmCommitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends six values, including a date as a plain string and hours as a double, and returns
        /// an array of TrackerItemTime. The date string is passed as is, so its format must be one
        /// the server accepts.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getTrackerItemTimes", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemTimes")]
        public TrackerItemTime[] getTrackerItemTimes(string sessionHash, int tracker_item_id, int tracker_time_code_id, string date_entry, int user_id, double hours) {
            // For item 12, time code 2, date "d", user 5 and 1.5 hours, the array is {sessionHash,
            // 12, 2, "d", 5, 1.5}.
            object[] results = this.Invoke("getTrackerItemTimes", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_time_code_id,
                        date_entry,
                        user_id,
                        hours});
            // Casts the decoded element to an array of TrackerItemTime.
            return ((TrackerItemTime[])(results[0]));
        }

        /// <summary>
        /// Starts the async time query with a null user state.
        /// </summary>
        public void getTrackerItemTimesAsync(string sessionHash, int tracker_item_id, int tracker_time_code_id, string date_entry, int user_id, double hours) {
            this.getTrackerItemTimesAsync(sessionHash, tracker_item_id, tracker_time_code_id, date_entry, user_id, hours, null);
        }

        /// <summary>
        /// Non-blocking variant of the time query. The cached callback is bound to
        /// OngetTrackerItemTimesOperationCompleted.
        /// </summary>
        public void getTrackerItemTimesAsync(string sessionHash, int tracker_item_id, int tracker_time_code_id, string date_entry, int user_id, double hours, object userState) {
            // Creates the delegate the first time an async time query runs and keeps it in the
            // field for reuse.
            if ((this.getTrackerItemTimesOperationCompleted == null)) {
                this.getTrackerItemTimesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemTimesOperationCompleted);
            }
            // Sends the same six positional arguments as the blocking call, with the caller's
            // state for matching and cancellation.
            this.InvokeAsync("getTrackerItemTimes", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_time_code_id,
                        date_entry,
                        user_id,
                        hours}, this.getTrackerItemTimesOperationCompleted, userState);
        }
    }
}
