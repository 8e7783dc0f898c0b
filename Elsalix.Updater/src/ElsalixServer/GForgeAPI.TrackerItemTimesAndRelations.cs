#pragma warning disable 1591

namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Runs on the context captured when the call was started. With no handler attached, the
        /// outcome is dropped without notice, and that includes any error.
        /// </summary>
        private void OngetTrackerItemTimesOperationCompleted(object arg) {
            // The event field is read once for this test and again for the call below, so a
            // handler must stay attached between the two reads for the call to go through.
            if ((this.getTrackerItemTimesCompleted != null)) {
                // The direct cast needs arg to be an InvokeCompletedEventArgs, which is what the
                // protocol passes to a completion callback given to InvokeAsync; any other object
                // would throw InvalidCastException here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are passed through unchanged. Handlers need to
                // check Error and Cancelled before using the result.
                this.getTrackerItemTimesCompleted(this, new getTrackerItemTimesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The SOAPAction header and the request and response namespaces come from this attribute,
        /// not from the method name. The return attribute names the reply element that holds the
        /// result.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItemTime", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemTime")]
        public TrackerItemTime[] getTrackerItemTimeArray(string sessionHash, int tracker_item_id, int[] tracker_item_time_id) {
            // The first argument to Invoke is the C# method name, not the wire operation. The
            // protocol looks this method up by that string to read its SoapRpcMethod attribute and
            // its parameter list. Renaming the method without changing the string makes every call
            // fail with an ArgumentException.
            object[] results = this.Invoke("getTrackerItemTimeArray", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id});
            // Index 0 holds the return value. Any out or ref parameters would follow it, but this
            // method has none. A SOAP fault from the server is thrown by Invoke as a SoapException
            // before this line runs.
            return ((TrackerItemTime[])(results[0]));
        }
        
        /// <summary>
        /// This overload passes a null userState. Calls started through it carry nothing that tells
        /// them apart in the Completed handler or in CancelAsync.
        /// </summary>
        public void getTrackerItemTimeArrayAsync(string sessionHash, int tracker_item_id, int[] tracker_item_time_id) {
            // Only userState is added here, and every other argument is passed on unchanged. Two
            // calls started through this overload can be pending at once, because a null userState
            // is not checked for being unique.
            this.getTrackerItemTimeArrayAsync(sessionHash, tracker_item_id, tracker_item_time_id, null);
        }
        
        /// <summary>
        /// A non-null userState must differ from the userState of every call still pending on this
        /// proxy instance. The same value is the key CancelAsync uses to find the call.
        /// </summary>
        public void getTrackerItemTimeArrayAsync(string sessionHash, int tracker_item_id, int[] tracker_item_time_id, object userState) {
            // The callback is created once per proxy instance and reused by every later async call
            // of this operation. It is built lazily so that operations never called never allocate
            // one.
            if ((this.getTrackerItemTimeArrayOperationCompleted == null)) {
                // The delegate is bound to this proxy instance, so its completion events are
                // raised on the proxy that started the call and never on another instance.
                this.getTrackerItemTimeArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemTimeArrayOperationCompleted);
            }
            // InvokeAsync returns at once. Completion is posted through the SynchronizationContext
            // captured when the call starts, so a call started on a Windows Forms thread raises
            // its Completed event on that same thread.
            this.InvokeAsync("getTrackerItemTimeArray", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id}, this.getTrackerItemTimeArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same dispatch as the other completion callbacks: if no handler is attached, the array
        /// result and any error are discarded.
        /// </summary>
        private void OngetTrackerItemTimeArrayOperationCompleted(object arg) {
            // When no handler is attached, nothing is raised and the TrackerItemTime array or
            // error from this call is never seen by any code.
            if ((this.getTrackerItemTimeArrayCompleted != null)) {
                // This is the same cast as in the other completion methods, and it relies on the
                // protocol passing its own completion args as arg.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed as the raw object array, the same shape Invoke returns to the
                // blocking method, so the array sits at index 0 here as well.
                this.getTrackerItemTimeArrayCompleted(this, new getTrackerItemTimeArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// This action and reply element are the same ones getTrackerItemTimeArray uses, so on the
        /// wire the two calls differ only in whether the third value is a single int or an int
        /// array, and in the cast applied to the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItemTime", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemTime")]
        public TrackerItemTime getTrackerItemTime(string sessionHash, int tracker_item_id, int tracker_item_time_id) {
            // Because both methods share one wire action, this string is the only thing that picks
            // this method's metadata. If it pointed at getTrackerItemTimeArray, the int would be
            // matched against an int[] parameter.
            object[] results = this.Invoke("getTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id});
            // The cast assumes the reply element was deserialized as a TrackerItemTime. Any other
            // type in results[0] throws InvalidCastException here.
            return ((TrackerItemTime)(results[0]));
        }
        
        /// <summary>
        /// This passes a null userState, so calls started here cannot be singled out by CancelAsync
        /// and all arrive at the same handler with no state to tell them apart.
        /// </summary>
        public void getTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_item_time_id) {
            this.getTrackerItemTimeAsync(sessionHash, tracker_item_id, tracker_item_time_id, null);
        }
        
        /// <summary>
        /// A non-null userState must not match the state of any other call still pending on this
        /// proxy.
        /// </summary>
        public void getTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_item_time_id, object userState) {
            // The null test means only the first async call on this instance allocates the
            // delegate, and later calls reuse the same field.
            if ((this.getTrackerItemTimeOperationCompleted == null)) {
                // This field belongs to this operation only, so wiring getTrackerItemTime does not
                // create a callback for any other operation.
                this.getTrackerItemTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemTimeOperationCompleted);
            }
            // The argument order here must match the blocking getTrackerItemTime exactly, because
            // both are read against the same method's parameter list.
            this.InvokeAsync("getTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id}, this.getTrackerItemTimeOperationCompleted, userState);
        }
        
        /// <summary>
        /// This is called once for each async getTrackerItemTime call, including calls that failed
        /// or were cancelled.
        /// </summary>
        private void OngetTrackerItemTimeOperationCompleted(object arg) {
            // Without a subscriber, the single TrackerItemTime or any error from this call is
            // discarded with no notice.
            if ((this.getTrackerItemTimeCompleted != null)) {
                // The cast relies on arg being the completion args built by the protocol for this
                // operation.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState pass through unchanged, so a handler matches a
                // result to its request by the userState it supplied.
                this.getTrackerItemTimeCompleted(this, new getTrackerItemTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns the server's int as is; this client does not interpret its meaning.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#deleteTrackerItemTime", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerItemTime")]
        public int deleteTrackerItemTime(string sessionHash, int tracker_item_id, int tracker_item_time_id) {
            // The order is sessionHash, tracker_item_id, then tracker_item_time_id. Swapping the
            // two ints still compiles and is still sent, but it names a different entry.
            object[] results = this.Invoke("deleteTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id});
            // Unboxing requires results[0] to be a boxed int.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This forwards a null userState, so calls started here cannot be told apart when they
        /// complete.
        /// </summary>
        public void deleteTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_item_time_id) {
            this.deleteTrackerItemTimeAsync(sessionHash, tracker_item_id, tracker_item_time_id, null);
        }
        
        /// <summary>
        /// This overload accepts a caller token, which comes back as UserState in the Completed
        /// event and is the key CancelAsync uses for this delete.
        /// </summary>
        public void deleteTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_item_time_id, object userState) {
            // The delete callback is built once, on first use, and kept for every later
            // asynchronous delete on this proxy.
            if ((this.deleteTrackerItemTimeOperationCompleted == null)) {
                // The delegate targets OndeleteTrackerItemTimeOperationCompleted on this same
                // instance.
                this.deleteTrackerItemTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerItemTimeOperationCompleted);
            }
            // The argument array has the same order as the blocking deleteTrackerItemTime, because
            // the protocol reads it against that method's parameters.
            this.InvokeAsync("deleteTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id}, this.deleteTrackerItemTimeOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs after each asynchronous delete ends, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void OndeleteTrackerItemTimeOperationCompleted(object arg) {
            // With no handler attached, the int returned by the server is not reported to anyone.
            if ((this.deleteTrackerItemTimeCompleted != null)) {
                // The cast assumes the protocol supplied its own completion args for this
                // callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array is handed to the typed args, and the int stays boxed at
                // index 0.
                this.deleteTrackerItemTimeCompleted(this, new deleteTrackerItemTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action and reply element name the update operation, and its seven parameters are
        /// sent in the order shown in the signature.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#updateTrackerItemTime", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateTrackerItemTime")]
        public int updateTrackerItemTime(string sessionHash, int tracker_item_id, int tracker_item_time_id, string date_entry, int user_id, double hours, int tracker_time_code_id) {
            // date_entry is sent as the caller's string without any format check, and hours goes
            // out as a double.
            object[] results = this.Invoke("updateTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id,
                        date_entry,
                        user_id,
                        hours,
                        tracker_time_code_id});
            // If results[0] is null, unboxing throws NullReferenceException rather than returning
            // 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// All six values are passed on in the same order, with a null userState added.
        /// </summary>
        public void updateTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_item_time_id, string date_entry, int user_id, double hours, int tracker_time_code_id) {
            this.updateTrackerItemTimeAsync(sessionHash, tracker_item_id, tracker_item_time_id, date_entry, user_id, hours, tracker_time_code_id, null);
        }
        
        /// <summary>
        /// The parameter list matches the blocking update, with userState last, so the same values
        /// reach the same positions.
        /// </summary>
        public void updateTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_item_time_id, string date_entry, int user_id, double hours, int tracker_time_code_id, object userState) {
            // The callback is created on the first asynchronous update and reused after that.
            if ((this.updateTrackerItemTimeOperationCompleted == null)) {
                // The delegate is bound to this instance's update completion method.
                this.updateTrackerItemTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateTrackerItemTimeOperationCompleted);
            }
            // Each value must sit at the same index as in the blocking updateTrackerItemTime. For
            // example, moving hours ahead of user_id would put a double where the method metadata
            // expects the int.
            this.InvokeAsync("updateTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_item_time_id,
                        date_entry,
                        user_id,
                        hours,
                        tracker_time_code_id}, this.updateTrackerItemTimeOperationCompleted, userState);
        }
        
        /// <summary>
        /// This is the completion dispatch for the update, and it runs once for each asynchronous
        /// update call.
        /// </summary>
        private void OnupdateTrackerItemTimeOperationCompleted(object arg) {
            // If no handler is attached, both the result and any error from the update are
            // dropped.
            if ((this.updateTrackerItemTimeCompleted != null)) {
                // The cast expects the completion args that the protocol passes to callbacks
                // registered through InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState lets a handler pair this completion with the update that started it.
                this.updateTrackerItemTimeCompleted(this, new updateTrackerItemTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the update call, this takes no entry id, and tracker_time_code_id comes second
        /// instead of last.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#addTrackerItemTime", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerItemTime")]
        public int addTrackerItemTime(string sessionHash, int tracker_item_id, int tracker_time_code_id, string date_entry, int user_id, double hours) {
            // Positions here follow this method's own signature. Copying the array from
            // updateTrackerItemTime would shift every value after tracker_item_id.
            object[] results = this.Invoke("addTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_time_code_id,
                        date_entry,
                        user_id,
                        hours});
            // The returned int is handed back without interpretation.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The arguments are forwarded in addTrackerItemTime's own order, with tracker_time_code_id
        /// third, and a null userState is added.
        /// </summary>
        public void addTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_time_code_id, string date_entry, int user_id, double hours) {
            this.addTrackerItemTimeAsync(sessionHash, tracker_item_id, tracker_time_code_id, date_entry, user_id, hours, null);
        }
        
        /// <summary>
        /// This overload takes the same parameters as addTrackerItemTime, followed by userState.
        /// </summary>
        public void addTrackerItemTimeAsync(string sessionHash, int tracker_item_id, int tracker_time_code_id, string date_entry, int user_id, double hours, object userState) {
            // The add callback field is separate from the update callback field, so each operation
            // builds its own delegate.
            if ((this.addTrackerItemTimeOperationCompleted == null)) {
                // The delegate points at the add completion method and not at the update one.
                this.addTrackerItemTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemTimeOperationCompleted);
            }
            // As in the blocking call, the array follows addTrackerItemTime's signature. For
            // example, user_id goes in slot 4 here, while update puts it in slot 4 only after an
            // extra entry id.
            this.InvokeAsync("addTrackerItemTime", new object[] {
                        sessionHash,
                        tracker_item_id,
                        tracker_time_code_id,
                        date_entry,
                        user_id,
                        hours}, this.addTrackerItemTimeOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs once for each asynchronous add and passes the outcome to the
        /// addTrackerItemTimeCompleted subscribers.
        /// </summary>
        private void OnaddTrackerItemTimeOperationCompleted(object arg) {
            // Without a subscriber, the int from the server and any fault are both lost.
            if ((this.addTrackerItemTimeCompleted != null)) {
                // The cast relies on the protocol passing its completion args to this callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The boxed int stays in Results for the typed args to hold.
                this.addTrackerItemTimeCompleted(this, new addTrackerItemTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns the queue entries for the given user_id as deserialized from the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerMyQueues", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerMyQueues")]
        public TrackerMyQueue[] getTrackerMyQueues(string sessionHash, int user_id) {
            // Only two values go out, sessionHash and user_id, so the server alone decides which
            // queue entries come back.
            object[] results = this.Invoke("getTrackerMyQueues", new object[] {
                        sessionHash,
                        user_id});
            // If the deserialized slot is null, this cast yields null rather than an empty array,
            // so callers need to test for null before looping.
            return ((TrackerMyQueue[])(results[0]));
        }
        
        /// <summary>
        /// This adds a null userState and passes both arguments on unchanged.
        /// </summary>
        public void getTrackerMyQueuesAsync(string sessionHash, int user_id) {
            this.getTrackerMyQueuesAsync(sessionHash, user_id, null);
        }
        
        /// <summary>
        /// A non-null userState here must not match the state of another call still pending on this
        /// proxy.
        /// </summary>
        public void getTrackerMyQueuesAsync(string sessionHash, int user_id, object userState) {
            // The queue callback is made once, on the first async fetch.
            if ((this.getTrackerMyQueuesOperationCompleted == null)) {
                // The delegate targets the queue completion method on this instance.
                this.getTrackerMyQueuesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerMyQueuesOperationCompleted);
            }
            // The array order of sessionHash then user_id matches the blocking getTrackerMyQueues.
            this.InvokeAsync("getTrackerMyQueues", new object[] {
                        sessionHash,
                        user_id}, this.getTrackerMyQueuesOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs after each asynchronous queue fetch, whatever its outcome.
        /// </summary>
        private void OngetTrackerMyQueuesOperationCompleted(object arg) {
            // If nothing is subscribed, the queue array and any error are discarded.
            if ((this.getTrackerMyQueuesCompleted != null)) {
                // The cast assumes arg came from the protocol's completion path.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The array stays in Results at index 0, in the same place the blocking call reads
                // it.
                this.getTrackerMyQueuesCompleted(this, new getTrackerMyQueuesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adding a queue entry takes user_id, tracker_item_id and sort_order after the session, in
        /// that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#addTrackerMyQueue", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerMyQueue")]
        public int addTrackerMyQueue(string sessionHash, int user_id, int tracker_item_id, int sort_order) {
            // sort_order is sent as given, so this client does not check it for range or for
            // duplicates.
            object[] results = this.Invoke("addTrackerMyQueue", new object[] {
                        sessionHash,
                        user_id,
                        tracker_item_id,
                        sort_order});
            // The int reply is unboxed without any check, and a null slot would throw here.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This forwards a null userState together with the three ints.
        /// </summary>
        public void addTrackerMyQueueAsync(string sessionHash, int user_id, int tracker_item_id, int sort_order) {
            this.addTrackerMyQueueAsync(sessionHash, user_id, tracker_item_id, sort_order, null);
        }
        
        /// <summary>
        /// This overload lets the caller attach a token that comes back in the Completed event.
        /// </summary>
        public void addTrackerMyQueueAsync(string sessionHash, int user_id, int tracker_item_id, int sort_order, object userState) {
            // The callback field is filled only on the first asynchronous add to a queue.
            if ((this.addTrackerMyQueueOperationCompleted == null)) {
                // The delegate is bound to this proxy's queue-add completion method.
                this.addTrackerMyQueueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerMyQueueOperationCompleted);
            }
            // The four values follow the blocking method's order exactly.
            this.InvokeAsync("addTrackerMyQueue", new object[] {
                        sessionHash,
                        user_id,
                        tracker_item_id,
                        sort_order}, this.addTrackerMyQueueOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs once for each asynchronous queue add.
        /// </summary>
        private void OnaddTrackerMyQueueOperationCompleted(object arg) {
            // With no handler attached, the result of the add is never seen.
            if ((this.addTrackerMyQueueCompleted != null)) {
                // The cast expects the protocol's own completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed through for the handler to check before it reads
                // the result.
                this.addTrackerMyQueueCompleted(this, new addTrackerMyQueueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Both ids are always sent, and any filtering is left to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItemDuplicates", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemDuplicates")]
        public TrackerItemDuplicate[] getTrackerItemDuplicates(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id) {
            // Both tracker_item_id and duplicate_of_tracker_item_id go out as plain ints in this
            // order.
            object[] results = this.Invoke("getTrackerItemDuplicates", new object[] {
                        sessionHash,
                        tracker_item_id,
                        duplicate_of_tracker_item_id});
            // A null reply slot becomes a null array here and not an empty one.
            return ((TrackerItemDuplicate[])(results[0]));
        }
        
        /// <summary>
        /// This adds a null userState and nothing else.
        /// </summary>
        public void getTrackerItemDuplicatesAsync(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id) {
            this.getTrackerItemDuplicatesAsync(sessionHash, tracker_item_id, duplicate_of_tracker_item_id, null);
        }
        
        /// <summary>
        /// A token passed here must differ from the token of any other call still pending on this
        /// proxy.
        /// </summary>
        public void getTrackerItemDuplicatesAsync(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id, object userState) {
            // The duplicates callback is made lazily, once per proxy instance.
            if ((this.getTrackerItemDuplicatesOperationCompleted == null)) {
                // The delegate targets the duplicates completion method.
                this.getTrackerItemDuplicatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemDuplicatesOperationCompleted);
            }
            // The array matches the blocking getTrackerItemDuplicates in order.
            this.InvokeAsync("getTrackerItemDuplicates", new object[] {
                        sessionHash,
                        tracker_item_id,
                        duplicate_of_tracker_item_id}, this.getTrackerItemDuplicatesOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs for each asynchronous duplicates query when it completes.
        /// </summary>
        private void OngetTrackerItemDuplicatesOperationCompleted(object arg) {
            // If no handler is attached, the duplicates array is dropped.
            if ((this.getTrackerItemDuplicatesCompleted != null)) {
                // The cast relies on arg being the protocol's completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is handed over as is, with the array at index 0.
                this.getTrackerItemDuplicatesCompleted(this, new getTrackerItemDuplicatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The add and delete duplicate calls take the same two ids in the same order. Only the
        /// action and the reply element differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#addTrackerItemDuplicate", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerItemDuplicate")]
        public int addTrackerItemDuplicate(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id) {
            // The first id is the item being marked and the second is the item it duplicates.
            // Reversing them still sends a valid request, but for a different pair.
            object[] results = this.Invoke("addTrackerItemDuplicate", new object[] {
                        sessionHash,
                        tracker_item_id,
                        duplicate_of_tracker_item_id});
            // The int is unboxed from the first slot of the reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This forwards a null userState.
        /// </summary>
        public void addTrackerItemDuplicateAsync(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id) {
            this.addTrackerItemDuplicateAsync(sessionHash, tracker_item_id, duplicate_of_tracker_item_id, null);
        }
        
        /// <summary>
        /// This has the same shape as the add overloads above, with userState last.
        /// </summary>
        public void addTrackerItemDuplicateAsync(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id, object userState) {
            // The callback is built on the first asynchronous duplicate add.
            if ((this.addTrackerItemDuplicateOperationCompleted == null)) {
                // The delegate is bound to this instance's add-duplicate completion method.
                this.addTrackerItemDuplicateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemDuplicateOperationCompleted);
            }
            // The two ids keep the same order as in the blocking addTrackerItemDuplicate.
            this.InvokeAsync("addTrackerItemDuplicate", new object[] {
                        sessionHash,
                        tracker_item_id,
                        duplicate_of_tracker_item_id}, this.addTrackerItemDuplicateOperationCompleted, userState);
        }
        
        /// <summary>
        /// This is the completion dispatch for an asynchronous duplicate add.
        /// </summary>
        private void OnaddTrackerItemDuplicateOperationCompleted(object arg) {
            // Nothing is raised and the outcome is lost if no handler is attached.
            if ((this.addTrackerItemDuplicateCompleted != null)) {
                // The cast assumes the protocol supplied the completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState is passed through to pair the result with its request.
                this.addTrackerItemDuplicateCompleted(this, new addTrackerItemDuplicateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The delete takes the same pair of ids as the add, in the same order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#deleteTrackerItemDuplicate", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerItemDuplicate")]
        public int deleteTrackerItemDuplicate(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id) {
            // The ids go out in the same positions as in addTrackerItemDuplicate, so one pair of
            // values can be used for both.
            object[] results = this.Invoke("deleteTrackerItemDuplicate", new object[] {
                        sessionHash,
                        tracker_item_id,
                        duplicate_of_tracker_item_id});
            // The int comes back from slot 0 and is unboxed without a check.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This forwards a null userState.
        /// </summary>
        public void deleteTrackerItemDuplicateAsync(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id) {
            this.deleteTrackerItemDuplicateAsync(sessionHash, tracker_item_id, duplicate_of_tracker_item_id, null);
        }
        
        /// <summary>
        /// A non-null token must not match the token of another pending call.
        /// </summary>
        public void deleteTrackerItemDuplicateAsync(string sessionHash, int tracker_item_id, int duplicate_of_tracker_item_id, object userState) {
            // The callback field for the duplicate delete is set once.
            if ((this.deleteTrackerItemDuplicateOperationCompleted == null)) {
                // The delegate targets the delete-duplicate completion method.
                this.deleteTrackerItemDuplicateOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerItemDuplicateOperationCompleted);
            }
            // The array order matches the blocking delete.
            this.InvokeAsync("deleteTrackerItemDuplicate", new object[] {
                        sessionHash,
                        tracker_item_id,
                        duplicate_of_tracker_item_id}, this.deleteTrackerItemDuplicateOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs when an asynchronous duplicate delete ends.
        /// </summary>
        private void OndeleteTrackerItemDuplicateOperationCompleted(object arg) {
            // If no handler is attached, the result and any error are discarded.
            if ((this.deleteTrackerItemDuplicateCompleted != null)) {
                // The cast relies on the protocol's completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array goes to the typed args unchanged.
                this.deleteTrackerItemDuplicateCompleted(this, new deleteTrackerItemDuplicateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The get and add relation calls carry link_type as a fourth value, but the delete
        /// relation call does not.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItemRelations", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemRelations")]
        public TrackerItemRelation[] getTrackerItemRelations(string sessionHash, int tracker_item_id, int related_tracker_item_id, string link_type) {
            // link_type is sent as the caller's string, and this client does not check it.
            object[] results = this.Invoke("getTrackerItemRelations", new object[] {
                        sessionHash,
                        tracker_item_id,
                        related_tracker_item_id,
                        link_type});
            // A null reply slot gives a null array here.
            return ((TrackerItemRelation[])(results[0]));
        }

        /// <summary>
        /// This adds a null userState to the four arguments.
        /// </summary>
        public void getTrackerItemRelationsAsync(string sessionHash, int tracker_item_id, int related_tracker_item_id, string link_type) {
            this.getTrackerItemRelationsAsync(sessionHash, tracker_item_id, related_tracker_item_id, link_type, null);
        }
        
        /// <summary>
        /// This is the same signature as the blocking query, with userState appended.
        /// </summary>
        public void getTrackerItemRelationsAsync(string sessionHash, int tracker_item_id, int related_tracker_item_id, string link_type, object userState) {
            // The relations callback is created lazily and then reused.
            if ((this.getTrackerItemRelationsOperationCompleted == null)) {
                // The delegate is bound to the relations completion method.
                this.getTrackerItemRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemRelationsOperationCompleted);
            }
            // The four values keep the blocking method's order, with link_type last.
            this.InvokeAsync("getTrackerItemRelations", new object[] {
                        sessionHash,
                        tracker_item_id,
                        related_tracker_item_id,
                        link_type}, this.getTrackerItemRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs once when an asynchronous relations query completes.
        /// </summary>
        private void OngetTrackerItemRelationsOperationCompleted(object arg) {
            // With no subscriber, the relation array is dropped.
            if ((this.getTrackerItemRelationsCompleted != null)) {
                // The cast expects the completion args passed by the protocol.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The array stays at index 0 of Results.
                this.getTrackerItemRelationsCompleted(this, new getTrackerItemRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deleting a relation identifies it by the two item ids only, with no link_type.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#deleteTrackerItemRelation", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteTrackerItemRelation")]
        public int deleteTrackerItemRelation(string sessionHash, int tracker_item_id, int related_tracker_item_id) {
            // The order is tracker_item_id and then related_tracker_item_id, the same as in add
            // and get.
            object[] results = this.Invoke("deleteTrackerItemRelation", new object[] {
                        sessionHash,
                        tracker_item_id,
                        related_tracker_item_id});
            // The int is unboxed from slot 0 of the reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This forwards a null userState.
        /// </summary>
        public void deleteTrackerItemRelationAsync(string sessionHash, int tracker_item_id, int related_tracker_item_id) {
            this.deleteTrackerItemRelationAsync(sessionHash, tracker_item_id, related_tracker_item_id, null);
        }
        
        /// <summary>
        /// A caller token supplied here comes back in UserState.
        /// </summary>
        public void deleteTrackerItemRelationAsync(string sessionHash, int tracker_item_id, int related_tracker_item_id, object userState) {
            // The callback field for relation deletes is set once.
            if ((this.deleteTrackerItemRelationOperationCompleted == null)) {
                // The delegate targets the delete-relation completion method.
                this.deleteTrackerItemRelationOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteTrackerItemRelationOperationCompleted);
            }
            // The array order matches the blocking deleteTrackerItemRelation.
            this.InvokeAsync("deleteTrackerItemRelation", new object[] {
                        sessionHash,
                        tracker_item_id,
                        related_tracker_item_id}, this.deleteTrackerItemRelationOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs when an asynchronous relation delete ends.
        /// </summary>
        private void OndeleteTrackerItemRelationOperationCompleted(object arg) {
            // If no handler is attached, the result is lost.
            if ((this.deleteTrackerItemRelationCompleted != null)) {
                // The cast relies on arg being the protocol's completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results passes through unchanged.
                this.deleteTrackerItemRelationCompleted(this, new deleteTrackerItemRelationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adding a relation sends link_type as the fourth value, in the same slot
        /// getTrackerItemRelations uses.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#addTrackerItemRelation", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addTrackerItemRelation")]
        public int addTrackerItemRelation(string sessionHash, int tracker_item_id, int related_tracker_item_id, string link_type) {
            // The four values follow the signature, so link_type always lands after both ids.
            object[] results = this.Invoke("addTrackerItemRelation", new object[] {
                        sessionHash,
                        tracker_item_id,
                        related_tracker_item_id,
                        link_type});
            // If the server's reply slot is null, unboxing throws NullReferenceException.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This forwards a null userState.
        /// </summary>
        public void addTrackerItemRelationAsync(string sessionHash, int tracker_item_id, int related_tracker_item_id, string link_type) {
            this.addTrackerItemRelationAsync(sessionHash, tracker_item_id, related_tracker_item_id, link_type, null);
        }
        
        /// <summary>
        /// This overload adds userState after link_type.
        /// </summary>
        public void addTrackerItemRelationAsync(string sessionHash, int tracker_item_id, int related_tracker_item_id, string link_type, object userState) {
            // The callback for relation adds is built once, on first use.
            if ((this.addTrackerItemRelationOperationCompleted == null)) {
                // The delegate is bound to the add-relation completion method.
                this.addTrackerItemRelationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddTrackerItemRelationOperationCompleted);
            }
            // The array order is the same as in the blocking add.
            this.InvokeAsync("addTrackerItemRelation", new object[] {
                        sessionHash,
                        tracker_item_id,
                        related_tracker_item_id,
                        link_type}, this.addTrackerItemRelationOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs after each asynchronous relation add.
        /// </summary>
        private void OnaddTrackerItemRelationOperationCompleted(object arg) {
            // Nothing is reported if no handler is attached.
            if ((this.addTrackerItemRelationCompleted != null)) {
                // The cast expects the protocol's completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState lets a handler match this result to its request.
                this.addTrackerItemRelationCompleted(this, new addTrackerItemRelationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The return attribute names the reply element that carries the array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItems", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItems")]
        public TrackerItem[] getTrackerItems(string sessionHash, int tracker_id, int status_id, int priority, int submitted_by, string open_date, string close_date, 
                string last_modified_date, int last_modified_by, int sort_order, int parent_id, int[] assignees) {
            // All twelve filter values are always sent in signature order, and the date filters go
            // out as the caller's strings without parsing. An int[] of assignees is sent as given.
            object[] results = this.Invoke("getTrackerItems", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        priority,
                        submitted_by,
                        open_date,
                        close_date,
                        last_modified_date,
                        last_modified_by,
                        sort_order,
                        parent_id,
                        assignees});
            // A null reply slot becomes a null array instead of an empty one.
            return ((TrackerItem[])(results[0]));
        }
        
        /// <summary>
        /// This forwards all twelve filters and adds a null userState.
        /// </summary>
        public void getTrackerItemsAsync(string sessionHash, int tracker_id, int status_id, int priority, int submitted_by, string open_date, string close_date, string last_modified_date, int last_modified_by, int sort_order, int parent_id, int[] assignees) {
            this.getTrackerItemsAsync(sessionHash, tracker_id, status_id, priority, submitted_by, open_date, close_date, last_modified_date, last_modified_by, sort_order, parent_id, assignees, null);
        }
        
        /// <summary>
        /// The parameter list is the blocking one with userState appended.
        /// </summary>
        public void getTrackerItemsAsync(string sessionHash, int tracker_id, int status_id, int priority, int submitted_by, string open_date, string close_date, string last_modified_date, int last_modified_by, int sort_order, int parent_id, int[] assignees, object userState) {
            // The item-list callback is made once per proxy instance.
            if ((this.getTrackerItemsOperationCompleted == null)) {
                // The delegate targets the item-list completion method.
                this.getTrackerItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemsOperationCompleted);
            }
            // The twelve values must keep the blocking getTrackerItems order. For example,
            // open_date sits at index 5, ahead of close_date at index 6.
            this.InvokeAsync("getTrackerItems", new object[] {
                        sessionHash,
                        tracker_id,
                        status_id,
                        priority,
                        submitted_by,
                        open_date,
                        close_date,
                        last_modified_date,
                        last_modified_by,
                        sort_order,
                        parent_id,
                        assignees}, this.getTrackerItemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs when an asynchronous item-list query completes.
        /// </summary>
        private void OngetTrackerItemsOperationCompleted(object arg) {
            // If no handler is attached, the item array and any error are dropped.
            if ((this.getTrackerItemsCompleted != null)) {
                // The cast relies on the protocol's completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The array remains at index 0 of Results.
                this.getTrackerItemsCompleted(this, new getTrackerItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Like the other calls, the action and namespaces come from this attribute.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItemsFull", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItemsFull")]
        public TrackerItemFull[] getTrackerItemsFull(string sessionHash, int tracker_id, int tracker_item_id, int status_id, int priority, int submitted_by, string open_date, string close_date, string last_modified_date, int last_modified_by, int sort_order, int parent_id, int[] assignees) {
            // Unlike getTrackerItems, tracker_item_id is inserted right after tracker_id, which
            // moves every later filter down one slot. For example, status_id is at index 3 here
            // but at index 2 in getTrackerItems.
            object[] results = this.Invoke("getTrackerItemsFull", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_item_id,
                        status_id,
                        priority,
                        submitted_by,
                        open_date,
                        close_date,
                        last_modified_date,
                        last_modified_by,
                        sort_order,
                        parent_id,
                        assignees});
            // The reply is cast to TrackerItemFull[]; the item type differs from the one
            // getTrackerItems returns.
            return ((TrackerItemFull[])(results[0]));
        }
        
        /// <summary>
        /// This forwards all thirteen values and adds a null userState.
        /// </summary>
        public void getTrackerItemsFullAsync(string sessionHash, int tracker_id, int tracker_item_id, int status_id, int priority, int submitted_by, string open_date, string close_date, string last_modified_date, int last_modified_by, int sort_order, int parent_id, int[] assignees) {
            this.getTrackerItemsFullAsync(sessionHash, tracker_id, tracker_item_id, status_id, priority, submitted_by, open_date, close_date, last_modified_date, last_modified_by, sort_order, parent_id, assignees, null);
        }
        
        /// <summary>
        /// This overload appends userState to the thirteen-value signature.
        /// </summary>
        public void getTrackerItemsFullAsync(string sessionHash, int tracker_id, int tracker_item_id, int status_id, int priority, int submitted_by, string open_date, string close_date, string last_modified_date, int last_modified_by, int sort_order, int parent_id, int[] assignees, object userState) {
            // The callback for the full item list is built once.
            if ((this.getTrackerItemsFullOperationCompleted == null)) {
                // The delegate is bound to the full-list completion method.
                this.getTrackerItemsFullOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackerItemsFullOperationCompleted);
            }
            // The array keeps tracker_item_id at index 2, the same as the blocking
            // getTrackerItemsFull.
            this.InvokeAsync("getTrackerItemsFull", new object[] {
                        sessionHash,
                        tracker_id,
                        tracker_item_id,
                        status_id,
                        priority,
                        submitted_by,
                        open_date,
                        close_date,
                        last_modified_date,
                        last_modified_by,
                        sort_order,
                        parent_id,
                        assignees}, this.getTrackerItemsFullOperationCompleted, userState);
        }
        
        /// <summary>
        /// This runs after each asynchronous full-list query.
        /// </summary>
        private void OngetTrackerItemsFullOperationCompleted(object arg) {
            // With no handler attached, the TrackerItemFull array is discarded.
            if ((this.getTrackerItemsFullCompleted != null)) {
                // The cast assumes arg is the protocol's completion args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results goes to the typed args with the array at index 0.
                this.getTrackerItemsFullCompleted(this, new getTrackerItemsFullCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action and reply element are set here, independently of the C# method name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker-host.example#getTrackerItem", RequestNamespace="https://tracker-host.example", ResponseNamespace="https://tracker-host.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackerItem")]
        public TrackerItem[] getTrackerItemArray(string sessionHash, int[] tracker_item_id) {
            // The string must stay "getTrackerItemArray" to match this method's name, because that
            // is how Invoke finds its metadata.
            object[] results = this.Invoke("getTrackerItemArray", new object[] {
                        sessionHash,
                        tracker_item_id});
            // The same TrackerItem type as getTrackerItems is used here, and a null reply slot
            // gives a null array.
            return ((TrackerItem[])(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState, so a call started here cannot be told apart from others in
        /// CancelAsync.
        /// </summary>
        public void getTrackerItemArrayAsync(string sessionHash, int[] tracker_item_id) {
            // Both values are forwarded to the overload that takes userState.
            this.getTrackerItemArrayAsync(sessionHash, tracker_item_id, null);
        }
    }
}

#pragma warning restore 1591
