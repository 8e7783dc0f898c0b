/*
 * Client-side SOAP RPC calls for continuous-integration builds, the users linked to a build, and
 * defects, all made through the SoapHttpClientProtocol base class. Each remote operation has up to
 * four parts: a blocking method that calls Invoke and casts the first returned value, two Async
 * overloads that call InvokeAsync, and a private handler that turns the finished call into a typed
 * Completed event. Each operation has its own SendOrPostCallback field, created on first async use
 * and then reused, and its own event. A caller must subscribe to an operation's event before
 * starting the async call, or the outcome is lost. Compiler warning 1591 (missing XML comment on a
 * public member) is turned off for this file and turned back on at its end.
 */
#pragma warning disable 1591

namespace Elsalix.Updater.ElsalixServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void deleteCruisecontrolAssigneeAsync(string sessionHash, int cruisecontrol_id, int assignee) {
            // Forwards with a null userState, so the Completed handler sees UserState as null and
            // cannot tell this call apart from other calls made through this overload.
            this.deleteCruisecontrolAssigneeAsync(sessionHash, cruisecontrol_id, assignee, null);
        }
        
        /// <remarks/>
        public void deleteCruisecontrolAssigneeAsync(string sessionHash, int cruisecontrol_id, int assignee, object userState) {
            // The completion delegate is built only on the first async call of this operation and
            // kept in a field, so later calls reuse one SendOrPostCallback instead of allocating a
            // new one each time.
            if ((this.deleteCruisecontrolAssigneeOperationCompleted == null)) {
                this.deleteCruisecontrolAssigneeOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCruisecontrolAssigneeOperationCompleted);
            }
            // InvokeAsync returns at once and sends the request in the background. The base class
            // posts the outcome to the stored callback through the synchronization context
            // captured at this call, so a call started on a UI thread reports back on that thread.
            // The userState is the key that CancelAsync(userState) uses to find this call.
            this.InvokeAsync("deleteCruisecontrolAssignee", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        assignee}, this.deleteCruisecontrolAssigneeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once for each finished deleteCruisecontrolAssignee call, whether it succeeded,
        /// failed or was cancelled, and only forwards the outcome.
        /// </summary>
        private void OndeleteCruisecontrolAssigneeOperationCompleted(object arg) {
            // With no subscriber, the result and any error are dropped without notice; nothing is
            // thrown to the caller of the Async method.
            if ((this.deleteCruisecontrolAssigneeCompleted != null)) {
                // The base class posts an InvokeCompletedEventArgs as the callback argument, so
                // this cast holds for calls started above.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied unchanged into the
                // operation's own event-args type, and the event is raised with this proxy as the
                // sender.
                this.deleteCruisecontrolAssigneeCompleted(this, new deleteCruisecontrolAssigneeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolBuildChangeUsers", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolBuildChangeUsers")]
        public CruisecontrolBuildChangeUser[] getCruisecontrolBuildChangeUsers(string sessionHash, int cruisecontrol_build_id, int user_id) {
            // Invoke blocks until the response arrives. The string names this client method, and
            // the base class reads the SoapRpcMethod and SoapElement attributes above from it to
            // get the action, the namespaces and the response element. The array items are matched
            // to the method's parameters by position, so their order must stay sessionHash,
            // cruisecontrol_build_id, user_id, as in the signature. A SOAP fault comes back as an
            // exception from Invoke.
            object[] results = this.Invoke("getCruisecontrolBuildChangeUsers", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        user_id});
            // The single return value is results[0]. A null element passes through the cast as a
            // null array, and an element of another type throws InvalidCastException.
            return ((CruisecontrolBuildChangeUser[])(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildChangeUsersAsync(string sessionHash, int cruisecontrol_build_id, int user_id) {
            // Uses the same null-userState forwarding as the other three-argument overloads, so
            // results can only be matched to requests by order or by the handler's own
            // bookkeeping.
            this.getCruisecontrolBuildChangeUsersAsync(sessionHash, cruisecontrol_build_id, user_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildChangeUsersAsync(string sessionHash, int cruisecontrol_build_id, int user_id, object userState) {
            // This callback field belongs to getCruisecontrolBuildChangeUsers alone, so
            // completions of different operations never share a handler delegate.
            if ((this.getCruisecontrolBuildChangeUsersOperationCompleted == null)) {
                this.getCruisecontrolBuildChangeUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolBuildChangeUsersOperationCompleted);
            }
            // Builds the same three-item argument array as the blocking method, and adds the
            // callback and the caller's userState for the background call.
            this.InvokeAsync("getCruisecontrolBuildChangeUsers", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        user_id}, this.getCruisecontrolBuildChangeUsersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked on the captured context when a getCruisecontrolBuildChangeUsers request ends.
        /// </summary>
        private void OngetCruisecontrolBuildChangeUsersOperationCompleted(object arg) {
            // Reading the event once into the test and again for the call means a handler removed
            // in between on another thread could be null at the call.
            if ((this.getCruisecontrolBuildChangeUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results holds the deserialized response parts. For this operation its first item
                // is the returned array, or null when Error is set.
                this.getCruisecontrolBuildChangeUsersCompleted(this, new getCruisecontrolBuildChangeUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addCruisecontrolBuildChangeUser", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addCruisecontrolBuildChangeUser")]
        public int addCruisecontrolBuildChangeUser(string sessionHash, int cruisecontrol_build_id, int user_id) {
            // Same call shape as the lookup above, but the response element named in the attribute
            // is read as a single int.
            object[] results = this.Invoke("addCruisecontrolBuildChangeUser", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        user_id});
            // Unboxing requires results[0] to be a boxed int. A null element throws
            // NullReferenceException here, and a boxed value of any other type throws
            // InvalidCastException.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addCruisecontrolBuildChangeUserAsync(string sessionHash, int cruisecontrol_build_id, int user_id) {
            // Supplies null for userState. Calls made this way all report UserState null to the
            // addCruisecontrolBuildChangeUserCompleted handler.
            this.addCruisecontrolBuildChangeUserAsync(sessionHash, cruisecontrol_build_id, user_id, null);
        }
        
        /// <remarks/>
        public void addCruisecontrolBuildChangeUserAsync(string sessionHash, int cruisecontrol_build_id, int user_id, object userState) {
            // The callback is created once per proxy instance. A second proxy object builds and
            // keeps its own.
            if ((this.addCruisecontrolBuildChangeUserOperationCompleted == null)) {
                this.addCruisecontrolBuildChangeUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddCruisecontrolBuildChangeUserOperationCompleted);
            }
            // Argument order must match the blocking addCruisecontrolBuildChangeUser parameters,
            // because the base class serializes by the method's declared parameter list.
            this.InvokeAsync("addCruisecontrolBuildChangeUser", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        user_id}, this.addCruisecontrolBuildChangeUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base-class completion into
        /// addCruisecontrolBuildChangeUserCompletedEventArgs for subscribers.
        /// </summary>
        private void OnaddCruisecontrolBuildChangeUserOperationCompleted(object arg) {
            if ((this.addCruisecontrolBuildChangeUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState is passed back unchanged, so a caller that passed a distinct object
                // per request can match each completion to its request.
                this.addCruisecontrolBuildChangeUserCompleted(this, new addCruisecontrolBuildChangeUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteCruisecontrolBuildChangeUser", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteCruisecontrolBuildChangeUser")]
        public int deleteCruisecontrolBuildChangeUser(string sessionHash, int cruisecontrol_build_id, int user_id) {
            // Sends the same three values as addCruisecontrolBuildChangeUser, in the same order,
            // under the deleteCruisecontrolBuildChangeUser action from the attribute above.
            object[] results = this.Invoke("deleteCruisecontrolBuildChangeUser", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        user_id});
            // The int is returned exactly as the service sent it. This method does not check it,
            // so any meaning of its value is left to the caller.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteCruisecontrolBuildChangeUserAsync(string sessionHash, int cruisecontrol_build_id, int user_id) {
            // Short form with a null userState, like the other overloads without a state argument.
            this.deleteCruisecontrolBuildChangeUserAsync(sessionHash, cruisecontrol_build_id, user_id, null);
        }
        
        /// <remarks/>
        public void deleteCruisecontrolBuildChangeUserAsync(string sessionHash, int cruisecontrol_build_id, int user_id, object userState) {
            // Created lazily like the other callback fields. The null check is the only guard, so
            // calls racing on first use may each assign a delegate, and the last one assigned
            // stays.
            if ((this.deleteCruisecontrolBuildChangeUserOperationCompleted == null)) {
                this.deleteCruisecontrolBuildChangeUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCruisecontrolBuildChangeUserOperationCompleted);
            }
            // Queues the remote delete. Any failure is reported only through the event's Error,
            // not thrown here.
            this.InvokeAsync("deleteCruisecontrolBuildChangeUser", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        user_id}, this.deleteCruisecontrolBuildChangeUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// The completion path for deleteCruisecontrolBuildChangeUser, which only forwards the
        /// base-class results.
        /// </summary>
        private void OndeleteCruisecontrolBuildChangeUserOperationCompleted(object arg) {
            if ((this.deleteCruisecontrolBuildChangeUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The new args object wraps the same Results array the base class produced; no
                // copy of its items is made here.
                this.deleteCruisecontrolBuildChangeUserCompleted(this, new deleteCruisecontrolBuildChangeUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolBuilds", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolBuilds")]
        public CruisecontrolBuild[] getCruisecontrolBuilds(string sessionHash, int cruisecontrol_id) {
            // Two-value call: the array is sessionHash then cruisecontrol_id, matching the
            // signature. The builds come back in whatever order the service sends them.
            object[] results = this.Invoke("getCruisecontrolBuilds", new object[] {
                        sessionHash,
                        cruisecontrol_id});
            // A null results[0] is returned as a null array rather than an empty one, so callers
            // should check for both.
            return ((CruisecontrolBuild[])(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildsAsync(string sessionHash, int cruisecontrol_id) {
            // Passes null as userState to the three-argument overload below.
            this.getCruisecontrolBuildsAsync(sessionHash, cruisecontrol_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildsAsync(string sessionHash, int cruisecontrol_id, object userState) {
            // Callback reused for every getCruisecontrolBuildsAsync call on this instance.
            if ((this.getCruisecontrolBuildsOperationCompleted == null)) {
                this.getCruisecontrolBuildsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolBuildsOperationCompleted);
            }
            // The two-item array here must stay in step with the blocking getCruisecontrolBuilds
            // above if its parameters change.
            this.InvokeAsync("getCruisecontrolBuilds", new object[] {
                        sessionHash,
                        cruisecontrol_id}, this.getCruisecontrolBuildsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards getCruisecontrolBuilds outcomes. Cancelled is true when the call was stopped
        /// through CancelAsync with its userState.
        /// </summary>
        private void OngetCruisecontrolBuildsOperationCompleted(object arg) {
            if ((this.getCruisecontrolBuildsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args carry the raw Results; the typed result is read from them by the
                // args class.
                this.getCruisecontrolBuildsCompleted(this, new getCruisecontrolBuildsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolBuild", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolBuild")]
        public CruisecontrolBuild[] getCruisecontrolBuildArray(string sessionHash, int cruisecontrol_build_id) {
            // Invoke is given this method's own name, so its attributes apply. They name the
            // getCruisecontrolBuild action and response element, the same ones used by
            // getCruisecontrolBuild below, so both methods reach the same remote operation and
            // differ only in reading the response as an array here.
            object[] results = this.Invoke("getCruisecontrolBuildArray", new object[] {
                        sessionHash,
                        cruisecontrol_build_id});
            // The response is cast to an array of builds. If the service returns a single build
            // structure rather than an array, the response is read against the array return type
            // declared here.
            return ((CruisecontrolBuild[])(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildArrayAsync(string sessionHash, int cruisecontrol_build_id) {
            // Null userState, as in the other short overloads.
            this.getCruisecontrolBuildArrayAsync(sessionHash, cruisecontrol_build_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildArrayAsync(string sessionHash, int cruisecontrol_build_id, object userState) {
            // This field is separate from getCruisecontrolBuildOperationCompleted, even though
            // both operations call the same remote action.
            if ((this.getCruisecontrolBuildArrayOperationCompleted == null)) {
                this.getCruisecontrolBuildArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolBuildArrayOperationCompleted);
            }
            // Looked up by this method's name like the blocking call, so the async path uses the
            // same array-typed response.
            this.InvokeAsync("getCruisecontrolBuildArray", new object[] {
                        sessionHash,
                        cruisecontrol_build_id}, this.getCruisecontrolBuildArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised only for calls started through getCruisecontrolBuildArrayAsync; calls through
        /// getCruisecontrolBuildAsync report on their own event.
        /// </summary>
        private void OngetCruisecontrolBuildArrayOperationCompleted(object arg) {
            if ((this.getCruisecontrolBuildArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get getCruisecontrolBuildArrayCompletedEventArgs built from the
                // base-class results.
                this.getCruisecontrolBuildArrayCompleted(this, new getCruisecontrolBuildArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolBuild", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolBuild")]
        public CruisecontrolBuild getCruisecontrolBuild(string sessionHash, int cruisecontrol_build_id) {
            // Same action, namespaces and arguments as getCruisecontrolBuildArray, but the
            // response is read as one CruisecontrolBuild.
            object[] results = this.Invoke("getCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_build_id});
            // A null results[0] yields a null build, so a missing build shows up as null rather
            // than an exception from this cast.
            return ((CruisecontrolBuild)(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_build_id) {
            // Forwards with userState null.
            this.getCruisecontrolBuildAsync(sessionHash, cruisecontrol_build_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_build_id, object userState) {
            // Lazily created callback, kept for later getCruisecontrolBuildAsync calls.
            if ((this.getCruisecontrolBuildOperationCompleted == null)) {
                this.getCruisecontrolBuildOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolBuildOperationCompleted);
            }
            // Uses this method's name, so the single-object response reading applies to the async
            // result too.
            this.InvokeAsync("getCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_build_id}, this.getCruisecontrolBuildOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for getCruisecontrolBuild requests.
        /// </summary>
        private void OngetCruisecontrolBuildOperationCompleted(object arg) {
            if ((this.getCruisecontrolBuildCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is set instead of a result when the request failed, such as on a SOAP
                // fault or a network failure.
                this.getCruisecontrolBuildCompleted(this, new getCruisecontrolBuildCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteCruisecontrolBuild", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteCruisecontrolBuild")]
        public int deleteCruisecontrolBuild(string sessionHash, int cruisecontrol_build_id) {
            // Sends only the session value and the build id; the build is identified by
            // cruisecontrol_build_id alone.
            object[] results = this.Invoke("deleteCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_build_id});
            // Unboxes the reply. A reply that is not a boxed int stops here with an exception
            // instead of returning.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_build_id) {
            // Null userState forwarding.
            this.deleteCruisecontrolBuildAsync(sessionHash, cruisecontrol_build_id, null);
        }
        
        /// <remarks/>
        public void deleteCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_build_id, object userState) {
            // The delete's callback, created once and reused.
            if ((this.deleteCruisecontrolBuildOperationCompleted == null)) {
                this.deleteCruisecontrolBuildOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCruisecontrolBuildOperationCompleted);
            }
            // Argument order sessionHash, cruisecontrol_build_id, as in the blocking
            // deleteCruisecontrolBuild.
            this.InvokeAsync("deleteCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_build_id}, this.deleteCruisecontrolBuildOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the deleteCruisecontrolBuild result, error or cancellation to subscribers.
        /// </summary>
        private void OndeleteCruisecontrolBuildOperationCompleted(object arg) {
            if ((this.deleteCruisecontrolBuildCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The int reply stays boxed inside Results until the args class reads it.
                this.deleteCruisecontrolBuildCompleted(this, new deleteCruisecontrolBuildCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#updateCruisecontrolBuild", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateCruisecontrolBuild")]
        public int updateCruisecontrolBuild(string sessionHash, int cruisecontrol_build_id, int cruisecontrol_id, int cruisecontrol_defect_id, string build_date, bool was_successful, bool was_fix, bool was_necessary, string description) {
            // Nine values, one per parameter and in signature order. For example, a call with
            // build id 12, cruisecontrol_id 3 and defect id 7 sends the items as hash, 12, 3, 7,
            // then the date, the three flags and the description. build_date travels as the
            // caller's string with no parsing or formatting here, so its format is the caller's
            // concern.
            object[] results = this.Invoke("updateCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        cruisecontrol_id,
                        cruisecontrol_defect_id,
                        build_date,
                        was_successful,
                        was_fix,
                        was_necessary,
                        description});
            // Returns the service's int reply after unboxing.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_build_id, int cruisecontrol_id, int cruisecontrol_defect_id, string build_date, bool was_successful, bool was_fix, bool was_necessary, string description) {
            // Forwards all nine values unchanged, plus null for userState.
            this.updateCruisecontrolBuildAsync(sessionHash, cruisecontrol_build_id, cruisecontrol_id, cruisecontrol_defect_id, build_date, was_successful, was_fix, was_necessary, description, null);
        }
        
        /// <remarks/>
        public void updateCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_build_id, int cruisecontrol_id, int cruisecontrol_defect_id, string build_date, bool was_successful, bool was_fix, bool was_necessary, string description, object userState) {
            // Created on the first async update and reused after that.
            if ((this.updateCruisecontrolBuildOperationCompleted == null)) {
                this.updateCruisecontrolBuildOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateCruisecontrolBuildOperationCompleted);
            }
            // Must list the same nine values in the same order as the blocking
            // updateCruisecontrolBuild; a swapped pair of same-typed items, such as two ints or
            // two bools, would still serialize but would send the wrong values.
            this.InvokeAsync("updateCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_build_id,
                        cruisecontrol_id,
                        cruisecontrol_defect_id,
                        build_date,
                        was_successful,
                        was_fix,
                        was_necessary,
                        description}, this.updateCruisecontrolBuildOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for updateCruisecontrolBuild.
        /// </summary>
        private void OnupdateCruisecontrolBuildOperationCompleted(object arg) {
            if ((this.updateCruisecontrolBuildCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the outcome on as updateCruisecontrolBuildCompletedEventArgs with this
                // proxy as the sender.
                this.updateCruisecontrolBuildCompleted(this, new updateCruisecontrolBuildCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addCruisecontrolBuild", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addCruisecontrolBuild")]
        public int addCruisecontrolBuild(string sessionHash, int cruisecontrol_id, int cruisecontrol_defect_id, string build_date, bool was_successful, bool was_fix, bool was_necessary, string description) {
            // Eight values: the update's list without cruisecontrol_build_id, so the item after
            // the hash is cruisecontrol_id here but the build id in the update call.
            object[] results = this.Invoke("addCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        cruisecontrol_defect_id,
                        build_date,
                        was_successful,
                        was_fix,
                        was_necessary,
                        description});
            // The int reply is unboxed and returned as is; this method gives it no meaning.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_id, int cruisecontrol_defect_id, string build_date, bool was_successful, bool was_fix, bool was_necessary, string description) {
            // Forwards the eight build values with a null userState.
            this.addCruisecontrolBuildAsync(sessionHash, cruisecontrol_id, cruisecontrol_defect_id, build_date, was_successful, was_fix, was_necessary, description, null);
        }
        
        /// <remarks/>
        public void addCruisecontrolBuildAsync(string sessionHash, int cruisecontrol_id, int cruisecontrol_defect_id, string build_date, bool was_successful, bool was_fix, bool was_necessary, string description, object userState) {
            // Separate callback from the update operation, though the argument lists overlap.
            if ((this.addCruisecontrolBuildOperationCompleted == null)) {
                this.addCruisecontrolBuildOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddCruisecontrolBuildOperationCompleted);
            }
            // Same eight items in the same order as the blocking addCruisecontrolBuild.
            this.InvokeAsync("addCruisecontrolBuild", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        cruisecontrol_defect_id,
                        build_date,
                        was_successful,
                        was_fix,
                        was_necessary,
                        description}, this.addCruisecontrolBuildOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for addCruisecontrolBuild.
        /// </summary>
        private void OnaddCruisecontrolBuildOperationCompleted(object arg) {
            if ((this.addCruisecontrolBuildCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only runs the event when a subscriber exists, as in every handler here.
                this.addCruisecontrolBuildCompleted(this, new addCruisecontrolBuildCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolDefects", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolDefects")]
        public CruisecontrolDefect[] getCruisecontrolDefects(string sessionHash, int cruisecontrol_id, int tracker_item_id) {
            // Both ids go to the service together; this method adds no filtering and returns
            // whatever the service sends.
            object[] results = this.Invoke("getCruisecontrolDefects", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_item_id});
            // The reply is cast to a defect array. A null element gives a null array, not an empty
            // one.
            return ((CruisecontrolDefect[])(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolDefectsAsync(string sessionHash, int cruisecontrol_id, int tracker_item_id) {
            // userState null.
            this.getCruisecontrolDefectsAsync(sessionHash, cruisecontrol_id, tracker_item_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolDefectsAsync(string sessionHash, int cruisecontrol_id, int tracker_item_id, object userState) {
            // Callback for getCruisecontrolDefects, made once.
            if ((this.getCruisecontrolDefectsOperationCompleted == null)) {
                this.getCruisecontrolDefectsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolDefectsOperationCompleted);
            }
            // Argument order sessionHash, cruisecontrol_id, tracker_item_id.
            this.InvokeAsync("getCruisecontrolDefects", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_item_id}, this.getCruisecontrolDefectsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the getCruisecontrolDefects outcome.
        /// </summary>
        private void OngetCruisecontrolDefectsOperationCompleted(object arg) {
            if ((this.getCruisecontrolDefectsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get the raw result array and error state wrapped in
                // getCruisecontrolDefectsCompletedEventArgs.
                this.getCruisecontrolDefectsCompleted(this, new getCruisecontrolDefectsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolDefect", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolDefect")]
        public CruisecontrolDefect[] getCruisecontrolDefectArray(string sessionHash, int cruisecontrol_defect_id) {
            // Like getCruisecontrolBuildArray, this method's attributes name the
            // getCruisecontrolDefect action and element. It therefore reaches the same remote
            // operation as getCruisecontrolDefect below, and only the response type differs.
            object[] results = this.Invoke("getCruisecontrolDefectArray", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id});
            // Reads the response as an array of defects.
            return ((CruisecontrolDefect[])(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolDefectArrayAsync(string sessionHash, int cruisecontrol_defect_id) {
            // Null-userState form of the call below.
            this.getCruisecontrolDefectArrayAsync(sessionHash, cruisecontrol_defect_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolDefectArrayAsync(string sessionHash, int cruisecontrol_defect_id, object userState) {
            // Separate callback from getCruisecontrolDefect's, although both reach one action.
            if ((this.getCruisecontrolDefectArrayOperationCompleted == null)) {
                this.getCruisecontrolDefectArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolDefectArrayOperationCompleted);
            }
            // Resolved through this method's name, so the async reply is read as an array too.
            this.InvokeAsync("getCruisecontrolDefectArray", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id}, this.getCruisecontrolDefectArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for the array form of the defect lookup.
        /// </summary>
        private void OngetCruisecontrolDefectArrayOperationCompleted(object arg) {
            if ((this.getCruisecontrolDefectArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised on the array event only, never on getCruisecontrolDefectCompleted.
                this.getCruisecontrolDefectArrayCompleted(this, new getCruisecontrolDefectArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#getCruisecontrolDefect", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCruisecontrolDefect")]
        public CruisecontrolDefect getCruisecontrolDefect(string sessionHash, int cruisecontrol_defect_id) {
            // Single-object reading of the getCruisecontrolDefect action.
            object[] results = this.Invoke("getCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id});
            // A null reply gives a null defect.
            return ((CruisecontrolDefect)(results[0]));
        }
        
        /// <remarks/>
        public void getCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_defect_id) {
            // Forwards with null userState.
            this.getCruisecontrolDefectAsync(sessionHash, cruisecontrol_defect_id, null);
        }
        
        /// <remarks/>
        public void getCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_defect_id, object userState) {
            // Created once for getCruisecontrolDefectAsync calls.
            if ((this.getCruisecontrolDefectOperationCompleted == null)) {
                this.getCruisecontrolDefectOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCruisecontrolDefectOperationCompleted);
            }
            // Two items, sessionHash then cruisecontrol_defect_id.
            this.InvokeAsync("getCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id}, this.getCruisecontrolDefectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for getCruisecontrolDefect.
        /// </summary>
        private void OngetCruisecontrolDefectOperationCompleted(object arg) {
            if ((this.getCruisecontrolDefectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The same four completion values are forwarded, as in the other handlers.
                this.getCruisecontrolDefectCompleted(this, new getCruisecontrolDefectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#deleteCruisecontrolDefect", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteCruisecontrolDefect")]
        public int deleteCruisecontrolDefect(string sessionHash, int cruisecontrol_defect_id) {
            // Identifies the defect by cruisecontrol_defect_id alone.
            object[] results = this.Invoke("deleteCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id});
            // Unboxes the service's int; a missing value throws here.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_defect_id) {
            // Null userState.
            this.deleteCruisecontrolDefectAsync(sessionHash, cruisecontrol_defect_id, null);
        }
        
        /// <remarks/>
        public void deleteCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_defect_id, object userState) {
            // Callback for deleteCruisecontrolDefect, reused after its first creation.
            if ((this.deleteCruisecontrolDefectOperationCompleted == null)) {
                this.deleteCruisecontrolDefectOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteCruisecontrolDefectOperationCompleted);
            }
            // Argument order sessionHash, cruisecontrol_defect_id.
            this.InvokeAsync("deleteCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id}, this.deleteCruisecontrolDefectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards delete results to subscribers.
        /// </summary>
        private void OndeleteCruisecontrolDefectOperationCompleted(object arg) {
            if ((this.deleteCruisecontrolDefectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is reported to subscribers here, never thrown back to the caller of
                // deleteCruisecontrolDefectAsync.
                this.deleteCruisecontrolDefectCompleted(this, new deleteCruisecontrolDefectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#updateCruisecontrolDefect", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateCruisecontrolDefect")]
        public int updateCruisecontrolDefect(string sessionHash, int cruisecontrol_defect_id, int cruisecontrol_id, int tracker_item_id, bool open) {
            // Five values in signature order, with the bool open last; it is sent as a SOAP
            // boolean element.
            object[] results = this.Invoke("updateCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id,
                        cruisecontrol_id,
                        tracker_item_id,
                        open});
            // Returns the unboxed int reply.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_defect_id, int cruisecontrol_id, int tracker_item_id, bool open) {
            // Forwards all five values, plus null for userState.
            this.updateCruisecontrolDefectAsync(sessionHash, cruisecontrol_defect_id, cruisecontrol_id, tracker_item_id, open, null);
        }
        
        /// <remarks/>
        public void updateCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_defect_id, int cruisecontrol_id, int tracker_item_id, bool open, object userState) {
            // Created on first use and kept for later updates.
            if ((this.updateCruisecontrolDefectOperationCompleted == null)) {
                this.updateCruisecontrolDefectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateCruisecontrolDefectOperationCompleted);
            }
            // Same five values in the same order as the blocking updateCruisecontrolDefect.
            this.InvokeAsync("updateCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_defect_id,
                        cruisecontrol_id,
                        tracker_item_id,
                        open}, this.updateCruisecontrolDefectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for updateCruisecontrolDefect.
        /// </summary>
        private void OnupdateCruisecontrolDefectOperationCompleted(object arg) {
            if ((this.updateCruisecontrolDefectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Sender is this proxy; the args wrap the base-class results.
                this.updateCruisecontrolDefectCompleted(this, new updateCruisecontrolDefectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://tracker.example#addCruisecontrolDefect", RequestNamespace="https://tracker.example", ResponseNamespace="https://tracker.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addCruisecontrolDefect")]
        public int addCruisecontrolDefect(string sessionHash, int cruisecontrol_id, int tracker_item_id, bool open) {
            // Four values: the update's list without cruisecontrol_defect_id, so the item after
            // the hash is cruisecontrol_id here.
            object[] results = this.Invoke("addCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_item_id,
                        open});
            // The int reply is returned without checks.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_id, int tracker_item_id, bool open) {
            // Null-userState form of addCruisecontrolDefectAsync.
            this.addCruisecontrolDefectAsync(sessionHash, cruisecontrol_id, tracker_item_id, open, null);
        }
        
        /// <remarks/>
        public void addCruisecontrolDefectAsync(string sessionHash, int cruisecontrol_id, int tracker_item_id, bool open, object userState) {
            // Callback for addCruisecontrolDefect, built once per proxy.
            if ((this.addCruisecontrolDefectOperationCompleted == null)) {
                this.addCruisecontrolDefectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddCruisecontrolDefectOperationCompleted);
            }
            // Four items in the order of the blocking addCruisecontrolDefect signature.
            this.InvokeAsync("addCruisecontrolDefect", new object[] {
                        sessionHash,
                        cruisecontrol_id,
                        tracker_item_id,
                        open}, this.addCruisecontrolDefectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for addCruisecontrolDefect, the last operation in this class part.
        /// </summary>
        private void OnaddCruisecontrolDefectOperationCompleted(object arg) {
            if ((this.addCruisecontrolDefectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // As with every operation here, the outcome reaches the caller only through this
                // event, so an unsubscribed call leaves no trace of its result or error.
                this.addCruisecontrolDefectCompleted(this, new addCruisecontrolDefectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
