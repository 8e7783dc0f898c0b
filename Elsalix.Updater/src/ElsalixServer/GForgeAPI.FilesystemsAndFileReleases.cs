/*
 * Sends SOAP RPC requests to a remote service for audit trails, Filesystem entries, FRS packages
 * and FRS releases, always with a sessionHash as the first argument. Each operation is offered as
 * a blocking method and as Async overloads. The blocking method calls Invoke with the operation
 * name and an argument array, then casts the first result element to the declared return type. The
 * Async overloads call InvokeAsync with a per-operation SendOrPostCallback field that is created
 * on first use. When the request ends, that callback's private On…Completed handler unpacks
 * InvokeCompletedEventArgs and raises the matching …Completed event with a typed args object. The
 * shorter Async overload forwards a null userState.
 */
namespace Elsalix.Updater.ElsalixServer {
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public void getAuditTrailArrayAsync(string sessionHash, int[] audit_trail_id, object userState) {
            // The completion delegate is built on the first asynchronous call only, then reused by
            // every later getAuditTrailArrayAsync call, so all of them report through one handler
            // and one event.
            if ((this.getAuditTrailArrayOperationCompleted == null)) {
                // The delegate wraps the private handler below; InvokeAsync queues it through the
                // synchronization context captured when the call starts, so in a UI application
                // the handler and the event run on the thread that began the call.
                this.getAuditTrailArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAuditTrailArrayOperationCompleted);
            }
            // The operation name must match a method of this class that carries the SOAP
            // attribute, because the protocol looks up its serialization details by that name. The
            // array order must follow that method's parameters. A userState equal to one of a call
            // still pending makes the library throw instead of starting a second call.
            this.InvokeAsync("getAuditTrailArray", new object[] {
                        sessionHash,
                        audit_trail_id}, this.getAuditTrailArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished getAuditTrailArray request, whether it succeeded, failed with an
        /// error or was cancelled.
        /// </summary>
        private void OngetAuditTrailArrayOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped, and any exception carried in it is never
            // rethrown or seen.
            if ((this.getAuditTrailArrayCompleted != null)) {
                // Results holds the deserialized return values, Error holds a transport or SOAP
                // fault exception, and Cancelled is true after CancelAsync with this call's
                // userState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The userState from the start of the call is passed back, so a caller with
                // several requests in flight can tell which one has completed.
                this.getAuditTrailArrayCompleted(this, new getAuditTrailArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getAuditTrail", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAuditTrail")]
        public AuditTrail getAuditTrail(string sessionHash, int audit_trail_id) {
            // Invoke blocks the calling thread until the reply arrives; a SOAP fault or network
            // failure is thrown from here, and nothing after this line runs.
            object[] results = this.Invoke("getAuditTrail", new object[] {
                        sessionHash,
                        audit_trail_id});
            // Element 0 is the operation's return value; a null reply yields null, while an object
            // of another type throws InvalidCastException.
            return ((AuditTrail)(results[0]));
        }
        
        /// <remarks/>
        public void getAuditTrailAsync(string sessionHash, int audit_trail_id) {
            // Passing null as userState means this call carries no token that could tell it apart
            // from other pending calls in the completed event.
            this.getAuditTrailAsync(sessionHash, audit_trail_id, null);
        }
        
        /// <remarks/>
        public void getAuditTrailAsync(string sessionHash, int audit_trail_id, object userState) {
            // Same lazy pattern as above, with a separate delegate field per operation, so the
            // handlers of different operations never mix.
            if ((this.getAuditTrailOperationCompleted == null)) {
                this.getAuditTrailOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAuditTrailOperationCompleted);
            }
            // The single int id is boxed into the argument array; the request carries one id,
            // while getAuditTrailArrayAsync sends a whole array.
            this.InvokeAsync("getAuditTrail", new object[] {
                        sessionHash,
                        audit_trail_id}, this.getAuditTrailOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called through the delegate created in getAuditTrailAsync once the single-record request
        /// ends.
        /// </summary>
        private void OngetAuditTrailOperationCompleted(object arg) {
            // Nothing is raised when no handler is attached, so a failure of a fire-and-forget
            // call goes unnoticed.
            if ((this.getAuditTrailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args are built from the library args field by field; the sender passed
                // is this proxy instance.
                this.getAuditTrailCompleted(this, new getAuditTrailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFilesystems", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFilesystems")]
        public Filesystem[] getFilesystems(string sessionHash, string section, int ref_id) {
            // Three arguments go out in this order: sessionHash, section and ref_id; the code
            // passes section as given, null included, without any check.
            object[] results = this.Invoke("getFilesystems", new object[] {
                        sessionHash,
                        section,
                        ref_id});
            // The whole array comes back as one object; an empty list deserializes to whatever the
            // server sent, so callers should handle both null and a zero-length array.
            return ((Filesystem[])(results[0]));
        }
        
        /// <remarks/>
        public void getFilesystemsAsync(string sessionHash, string section, int ref_id) {
            // Forwards to the four-argument overload with no user state.
            this.getFilesystemsAsync(sessionHash, section, ref_id, null);
        }
        
        /// <remarks/>
        public void getFilesystemsAsync(string sessionHash, string section, int ref_id, object userState) {
            // The delegate is created only while its field is still null; later calls skip this
            // step.
            if ((this.getFilesystemsOperationCompleted == null)) {
                this.getFilesystemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFilesystemsOperationCompleted);
            }
            // Argument order here must match the blocking getFilesystems call, because both refer
            // to the same operation name.
            this.InvokeAsync("getFilesystems", new object[] {
                        sessionHash,
                        section,
                        ref_id}, this.getFilesystemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getFilesystemsAsync; it raises getFilesystemsCompleted and does
        /// no other work.
        /// </summary>
        private void OngetFilesystemsOperationCompleted(object arg) {
            if ((this.getFilesystemsCompleted != null)) {
                // The cast relies on InvokeAsync always handing back InvokeCompletedEventArgs to
                // this callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are forwarded as they are, so subscribers must check them
                // before reading any result.
                this.getFilesystemsCompleted(this, new getFilesystemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFilesystemArray", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFilesystemArray")]
        public Filesystem[] getFilesystemArray(string sessionHash, int[] filesystem_id) {
            // The int[] is sent as one SOAP array argument; a null or empty array is passed
            // through without any check by this method.
            object[] results = this.Invoke("getFilesystemArray", new object[] {
                        sessionHash,
                        filesystem_id});
            // The returned array need not have the same length or order as filesystem_id; this
            // code does not match them up.
            return ((Filesystem[])(results[0]));
        }
        
        /// <remarks/>
        public void getFilesystemArrayAsync(string sessionHash, int[] filesystem_id) {
            // Convenience overload that supplies a null userState.
            this.getFilesystemArrayAsync(sessionHash, filesystem_id, null);
        }
        
        /// <remarks/>
        public void getFilesystemArrayAsync(string sessionHash, int[] filesystem_id, object userState) {
            // One delegate per operation, allocated lazily and kept for the life of this proxy.
            if ((this.getFilesystemArrayOperationCompleted == null)) {
                this.getFilesystemArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFilesystemArrayOperationCompleted);
            }
            // Sends the same two arguments as the blocking getFilesystemArray call.
            this.InvokeAsync("getFilesystemArray", new object[] {
                        sessionHash,
                        filesystem_id}, this.getFilesystemArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getFilesystemArrayCompleted once the array request finishes.
        /// </summary>
        private void OngetFilesystemArrayOperationCompleted(object arg) {
            if ((this.getFilesystemArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on unchanged; the typed args class decides how element 0 is
                // exposed.
                this.getFilesystemArrayCompleted(this, new getFilesystemArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFilesystemData", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFilesystemData")]
        public FilesystemData[] getFilesystemDataArray(string sessionHash, int[] filesystem_id) {
            // The operation name given to Invoke is getFilesystemDataArray, so that string is what
            // selects the method's serialization details; the SOAP action comes from the attribute
            // above.
            object[] results = this.Invoke("getFilesystemDataArray", new object[] {
                        sessionHash,
                        filesystem_id});
            // The result is read as a FilesystemData array, one element per returned record.
            return ((FilesystemData[])(results[0]));
        }
        
        /// <remarks/>
        public void getFilesystemDataArrayAsync(string sessionHash, int[] filesystem_id) {
            // Shorter overload; userState defaults to null.
            this.getFilesystemDataArrayAsync(sessionHash, filesystem_id, null);
        }
        
        /// <remarks/>
        public void getFilesystemDataArrayAsync(string sessionHash, int[] filesystem_id, object userState) {
            // Lazily binds the completion callback for getFilesystemDataArrayAsync.
            if ((this.getFilesystemDataArrayOperationCompleted == null)) {
                this.getFilesystemDataArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFilesystemDataArrayOperationCompleted);
            }
            // Uses the same operation name as the blocking getFilesystemDataArray method, so both
            // share one serialization mapping.
            this.InvokeAsync("getFilesystemDataArray", new object[] {
                        sessionHash,
                        filesystem_id}, this.getFilesystemDataArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the FilesystemData array request.
        /// </summary>
        private void OngetFilesystemDataArrayOperationCompleted(object arg) {
            if ((this.getFilesystemDataArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // userState goes back to the subscriber unchanged.
                this.getFilesystemDataArrayCompleted(this, new getFilesystemDataArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFilesystem", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFilesystem")]
        public Filesystem getFilesystem(string sessionHash, int filesystem_id) {
            // Fetches one Filesystem by id; the id is an int and is not range-checked here, so
            // zero or negative values go to the server.
            object[] results = this.Invoke("getFilesystem", new object[] {
                        sessionHash,
                        filesystem_id});
            // A single Filesystem object, or null if the reply held none.
            return ((Filesystem)(results[0]));
        }
        
        /// <remarks/>
        public void getFilesystemAsync(string sessionHash, int filesystem_id) {
            // Forwards with a null userState.
            this.getFilesystemAsync(sessionHash, filesystem_id, null);
        }
        
        /// <remarks/>
        public void getFilesystemAsync(string sessionHash, int filesystem_id, object userState) {
            // The shared delegate is built once on first use.
            if ((this.getFilesystemOperationCompleted == null)) {
                this.getFilesystemOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFilesystemOperationCompleted);
            }
            // Two arguments, in the same order as getFilesystem.
            this.InvokeAsync("getFilesystem", new object[] {
                        sessionHash,
                        filesystem_id}, this.getFilesystemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised through getFilesystemCompleted when the single-entry request ends.
        /// </summary>
        private void OngetFilesystemOperationCompleted(object arg) {
            if ((this.getFilesystemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy, so one handler attached to several proxies can tell
                // them apart.
                this.getFilesystemCompleted(this, new getFilesystemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFilesystemData", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFilesystemData")]
        public FilesystemData getFilesystemData(string sessionHash, int filesystem_id) {
            // Requests the data record for one Filesystem id; the reply element is cast to
            // FilesystemData.
            object[] results = this.Invoke("getFilesystemData", new object[] {
                        sessionHash,
                        filesystem_id});
            // Returns null when the reply element is null, with no exception.
            return ((FilesystemData)(results[0]));
        }
        
        /// <remarks/>
        public void getFilesystemDataAsync(string sessionHash, int filesystem_id) {
            // Supplies a null userState to the full overload.
            this.getFilesystemDataAsync(sessionHash, filesystem_id, null);
        }
        
        /// <remarks/>
        public void getFilesystemDataAsync(string sessionHash, int filesystem_id, object userState) {
            // Same lazy creation of the completion delegate as for the other operations.
            if ((this.getFilesystemDataOperationCompleted == null)) {
                this.getFilesystemDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFilesystemDataOperationCompleted);
            }
            // InvokeAsync returns at once; the outcome arrives only through
            // getFilesystemDataCompleted.
            this.InvokeAsync("getFilesystemData", new object[] {
                        sessionHash,
                        filesystem_id}, this.getFilesystemDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the library completion into getFilesystemDataCompleted.
        /// </summary>
        private void OngetFilesystemDataOperationCompleted(object arg) {
            if ((this.getFilesystemDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Any exception from the request arrives here in Error instead of being thrown to
                // the caller.
                this.getFilesystemDataCompleted(this, new getFilesystemDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#deleteFilesystem", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteFilesystem")]
        public int deleteFilesystem(string sessionHash, int filesystem_id) {
            // Deletes by id and returns the server's int reply; this method does not interpret
            // that value.
            object[] results = this.Invoke("deleteFilesystem", new object[] {
                        sessionHash,
                        filesystem_id});
            // Unboxing requires a boxed int; a null reply element would throw
            // NullReferenceException here.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteFilesystemAsync(string sessionHash, int filesystem_id) {
            // Fire-and-forget style overload without a userState.
            this.deleteFilesystemAsync(sessionHash, filesystem_id, null);
        }
        
        /// <remarks/>
        public void deleteFilesystemAsync(string sessionHash, int filesystem_id, object userState) {
            // Creates the delete callback on first use only.
            if ((this.deleteFilesystemOperationCompleted == null)) {
                this.deleteFilesystemOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteFilesystemOperationCompleted);
            }
            // The delete request is queued and this method returns before the server has acted on
            // it.
            this.InvokeAsync("deleteFilesystem", new object[] {
                        sessionHash,
                        filesystem_id}, this.deleteFilesystemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for deleteFilesystemAsync.
        /// </summary>
        private void OndeleteFilesystemOperationCompleted(object arg) {
            if ((this.deleteFilesystemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers should check Error before trusting the returned int.
                this.deleteFilesystemCompleted(this, new deleteFilesystemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFilesystems", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addFilesystem")]
        public int addFilesystem(string sessionHash, string section, int ref_id, string file_name, string file_type, string base64_file_data) {
            // Six arguments are sent in this order; base64_file_data is passed as the string
            // given, so this method does no encoding of file bytes itself.
            object[] results = this.Invoke("addFilesystem", new object[] {
                        sessionHash,
                        section,
                        ref_id,
                        file_name,
                        file_type,
                        base64_file_data});
            // Returns the server's int reply unboxed, so a null reply element would throw here.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addFilesystemAsync(string sessionHash, string section, int ref_id, string file_name, string file_type, string base64_file_data) {
            // Forwards all six values plus a null userState.
            this.addFilesystemAsync(sessionHash, section, ref_id, file_name, file_type, base64_file_data, null);
        }
        
        /// <remarks/>
        public void addFilesystemAsync(string sessionHash, string section, int ref_id, string file_name, string file_type, string base64_file_data, object userState) {
            // The add callback is bound once and reused.
            if ((this.addFilesystemOperationCompleted == null)) {
                this.addFilesystemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddFilesystemOperationCompleted);
            }
            // Argument order must stay in step with addFilesystem, because both use the operation
            // name addFilesystem.
            this.InvokeAsync("addFilesystem", new object[] {
                        sessionHash,
                        section,
                        ref_id,
                        file_name,
                        file_type,
                        base64_file_data}, this.addFilesystemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises addFilesystemCompleted when the upload request ends.
        /// </summary>
        private void OnaddFilesystemOperationCompleted(object arg) {
            if ((this.addFilesystemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole request payload, including the file string, has already been sent by
                // the time this runs.
                this.addFilesystemCompleted(this, new addFilesystemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsPackages", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsPackages")]
        public FrsPackage[] getFrsPackages(string sessionHash, int project_id) {
            // Lists the FrsPackage records for one project_id.
            object[] results = this.Invoke("getFrsPackages", new object[] {
                        sessionHash,
                        project_id});
            // The array is returned as the server sent it; an empty or null result is not
            // replaced.
            return ((FrsPackage[])(results[0]));
        }
        
        /// <remarks/>
        public void getFrsPackagesAsync(string sessionHash, int project_id) {
            // Shorter overload with a null userState.
            this.getFrsPackagesAsync(sessionHash, project_id, null);
        }
        
        /// <remarks/>
        public void getFrsPackagesAsync(string sessionHash, int project_id, object userState) {
            // Lazily creates the callback for package listing.
            if ((this.getFrsPackagesOperationCompleted == null)) {
                this.getFrsPackagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsPackagesOperationCompleted);
            }
            // Sends sessionHash and project_id, mirroring the blocking call.
            this.InvokeAsync("getFrsPackages", new object[] {
                        sessionHash,
                        project_id}, this.getFrsPackagesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getFrsPackagesAsync.
        /// </summary>
        private void OngetFrsPackagesOperationCompleted(object arg) {
            if ((this.getFrsPackagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded in that order to the typed
                // args.
                this.getFrsPackagesCompleted(this, new getFrsPackagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsPackage", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsPackage")]
        public FrsPackage[] getFrsPackageArray(string sessionHash, int[] frs_package_id) {
            // Invoke is given the name getFrsPackageArray, and that string selects the
            // serialization details; the attribute above sets the SOAP action and the response
            // element name.
            object[] results = this.Invoke("getFrsPackageArray", new object[] {
                        sessionHash,
                        frs_package_id});
            // Reads the reply as an FrsPackage array.
            return ((FrsPackage[])(results[0]));
        }
        
        /// <remarks/>
        public void getFrsPackageArrayAsync(string sessionHash, int[] frs_package_id) {
            // Forwards with no userState.
            this.getFrsPackageArrayAsync(sessionHash, frs_package_id, null);
        }
        
        /// <remarks/>
        public void getFrsPackageArrayAsync(string sessionHash, int[] frs_package_id, object userState) {
            // Creates the array-request delegate on its first use.
            if ((this.getFrsPackageArrayOperationCompleted == null)) {
                this.getFrsPackageArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsPackageArrayOperationCompleted);
            }
            // The id array is sent whole as a single argument.
            this.InvokeAsync("getFrsPackageArray", new object[] {
                        sessionHash,
                        frs_package_id}, this.getFrsPackageArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getFrsPackageArrayCompleted once the request ends.
        /// </summary>
        private void OngetFrsPackageArrayOperationCompleted(object arg) {
            if ((this.getFrsPackageArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive the original userState, which is null when the short overload
                // was used.
                this.getFrsPackageArrayCompleted(this, new getFrsPackageArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsPackage", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsPackage")]
        public FrsPackage getFrsPackage(string sessionHash, int frs_package_id) {
            // Single-package lookup by id.
            object[] results = this.Invoke("getFrsPackage", new object[] {
                        sessionHash,
                        frs_package_id});
            // Cast to FrsPackage; a null reply gives a null result.
            return ((FrsPackage)(results[0]));
        }
        
        /// <remarks/>
        public void getFrsPackageAsync(string sessionHash, int frs_package_id) {
            // Convenience overload.
            this.getFrsPackageAsync(sessionHash, frs_package_id, null);
        }
        
        /// <remarks/>
        public void getFrsPackageAsync(string sessionHash, int frs_package_id, object userState) {
            // Binds the completion delegate once.
            if ((this.getFrsPackageOperationCompleted == null)) {
                this.getFrsPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsPackageOperationCompleted);
            }
            // Same two-argument order as getFrsPackage.
            this.InvokeAsync("getFrsPackage", new object[] {
                        sessionHash,
                        frs_package_id}, this.getFrsPackageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getFrsPackageCompleted when the lookup ends.
        /// </summary>
        private void OngetFrsPackageOperationCompleted(object arg) {
            if ((this.getFrsPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the library values without any change.
                this.getFrsPackageCompleted(this, new getFrsPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#deleteFrsPackage", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteFrsPackage")]
        public int deleteFrsPackage(string sessionHash, int frs_package_id) {
            // Deletes one package by id; the int reply is passed through without any check.
            object[] results = this.Invoke("deleteFrsPackage", new object[] {
                        sessionHash,
                        frs_package_id});
            // Unboxes the reply; a null element would throw here.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteFrsPackageAsync(string sessionHash, int frs_package_id) {
            // Forwards with a null userState.
            this.deleteFrsPackageAsync(sessionHash, frs_package_id, null);
        }
        
        /// <remarks/>
        public void deleteFrsPackageAsync(string sessionHash, int frs_package_id, object userState) {
            // Creates the delete-package callback on first use.
            if ((this.deleteFrsPackageOperationCompleted == null)) {
                this.deleteFrsPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteFrsPackageOperationCompleted);
            }
            // Returns immediately; deleteFrsPackageCompleted reports the outcome.
            this.InvokeAsync("deleteFrsPackage", new object[] {
                        sessionHash,
                        frs_package_id}, this.deleteFrsPackageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for deleteFrsPackageAsync.
        /// </summary>
        private void OndeleteFrsPackageOperationCompleted(object arg) {
            if ((this.deleteFrsPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A fault in the delete request shows up in Error here.
                this.deleteFrsPackageCompleted(this, new deleteFrsPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#updateFrsPackage", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateFrsPackage")]
        public int updateFrsPackage(string sessionHash, int frs_package_id, string package_name, int status_id, bool is_public, bool require_login) {
            // All six fields are sent on every update, so a caller that wants to change only one
            // must still pass the current values of the others.
            object[] results = this.Invoke("updateFrsPackage", new object[] {
                        sessionHash,
                        frs_package_id,
                        package_name,
                        status_id,
                        is_public,
                        require_login});
            // The int reply is returned unboxed without interpretation.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateFrsPackageAsync(string sessionHash, int frs_package_id, string package_name, int status_id, bool is_public, bool require_login) {
            // Forwards the six values with a null userState.
            this.updateFrsPackageAsync(sessionHash, frs_package_id, package_name, status_id, is_public, require_login, null);
        }
        
        /// <remarks/>
        public void updateFrsPackageAsync(string sessionHash, int frs_package_id, string package_name, int status_id, bool is_public, bool require_login, object userState) {
            // Lazily binds the update callback.
            if ((this.updateFrsPackageOperationCompleted == null)) {
                this.updateFrsPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateFrsPackageOperationCompleted);
            }
            // Parameter order must match updateFrsPackage, since both send the operation
            // updateFrsPackage.
            this.InvokeAsync("updateFrsPackage", new object[] {
                        sessionHash,
                        frs_package_id,
                        package_name,
                        status_id,
                        is_public,
                        require_login}, this.updateFrsPackageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises updateFrsPackageCompleted when the update request ends.
        /// </summary>
        private void OnupdateFrsPackageOperationCompleted(object arg) {
            if ((this.updateFrsPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers must check Cancelled and Error before reading the int result.
                this.updateFrsPackageCompleted(this, new updateFrsPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsPackages", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addFrsPackage")]
        public int addFrsPackage(string sessionHash, int project_id, string package_name, int status_id, bool is_public, bool require_login) {
            // Takes project_id rather than a package id; the SOAP action comes from the attribute
            // above, while the operation name passed is addFrsPackage.
            object[] results = this.Invoke("addFrsPackage", new object[] {
                        sessionHash,
                        project_id,
                        package_name,
                        status_id,
                        is_public,
                        require_login});
            // Returns the server's int reply; a null element would throw on unboxing.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void addFrsPackageAsync(string sessionHash, int project_id, string package_name, int status_id, bool is_public, bool require_login) {
            // Shorter overload, null userState.
            this.addFrsPackageAsync(sessionHash, project_id, package_name, status_id, is_public, require_login, null);
        }
        
        /// <remarks/>
        public void addFrsPackageAsync(string sessionHash, int project_id, string package_name, int status_id, bool is_public, bool require_login, object userState) {
            // The add-package delegate is created only once.
            if ((this.addFrsPackageOperationCompleted == null)) {
                this.addFrsPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddFrsPackageOperationCompleted);
            }
            // Sends the same six values, in the same order, as the blocking addFrsPackage.
            this.InvokeAsync("addFrsPackage", new object[] {
                        sessionHash,
                        project_id,
                        package_name,
                        status_id,
                        is_public,
                        require_login}, this.addFrsPackageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for addFrsPackageAsync.
        /// </summary>
        private void OnaddFrsPackageOperationCompleted(object arg) {
            if ((this.addFrsPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the outcome and the userState to addFrsPackageCompleted.
                this.addFrsPackageCompleted(this, new addFrsPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsReleases", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsReleases")]
        public FrsRelease[] getFrsReleases(string sessionHash, int frs_package_id, int released_by) {
            // Lists releases for one package; released_by is sent as an int with no check, so zero
            // or negative values go to the server as given.
            object[] results = this.Invoke("getFrsReleases", new object[] {
                        sessionHash,
                        frs_package_id,
                        released_by});
            // The FrsRelease array is returned as deserialized.
            return ((FrsRelease[])(results[0]));
        }
        
        /// <remarks/>
        public void getFrsReleasesAsync(string sessionHash, int frs_package_id, int released_by) {
            // Forwards with no userState.
            this.getFrsReleasesAsync(sessionHash, frs_package_id, released_by, null);
        }
        
        /// <remarks/>
        public void getFrsReleasesAsync(string sessionHash, int frs_package_id, int released_by, object userState) {
            // Creates the release-listing callback on first use.
            if ((this.getFrsReleasesOperationCompleted == null)) {
                this.getFrsReleasesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsReleasesOperationCompleted);
            }
            // Three arguments, in the same order as getFrsReleases.
            this.InvokeAsync("getFrsReleases", new object[] {
                        sessionHash,
                        frs_package_id,
                        released_by}, this.getFrsReleasesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getFrsReleasesCompleted once the listing ends.
        /// </summary>
        private void OngetFrsReleasesOperationCompleted(object arg) {
            if ((this.getFrsReleasesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy and the userState is the caller's own.
                this.getFrsReleasesCompleted(this, new getFrsReleasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsRelease", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsRelease")]
        public FrsRelease[] getFrsReleaseArray(string sessionHash, int[] frs_release_id) {
            // Invoke is given the name getFrsReleaseArray, and that string selects the
            // serialization details; the SOAP action is set by the attribute above.
            object[] results = this.Invoke("getFrsReleaseArray", new object[] {
                        sessionHash,
                        frs_release_id});
            // Reads the reply as an FrsRelease array.
            return ((FrsRelease[])(results[0]));
        }
        
        /// <remarks/>
        public void getFrsReleaseArrayAsync(string sessionHash, int[] frs_release_id) {
            // Convenience overload with a null userState.
            this.getFrsReleaseArrayAsync(sessionHash, frs_release_id, null);
        }
        
        /// <remarks/>
        public void getFrsReleaseArrayAsync(string sessionHash, int[] frs_release_id, object userState) {
            // Binds the completion delegate once for this operation.
            if ((this.getFrsReleaseArrayOperationCompleted == null)) {
                this.getFrsReleaseArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsReleaseArrayOperationCompleted);
            }
            // The release id array is sent as one argument.
            this.InvokeAsync("getFrsReleaseArray", new object[] {
                        sessionHash,
                        frs_release_id}, this.getFrsReleaseArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getFrsReleaseArrayCompleted once the array request ends.
        /// </summary>
        private void OngetFrsReleaseArrayOperationCompleted(object arg) {
            if ((this.getFrsReleaseArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The library values are wrapped without change.
                this.getFrsReleaseArrayCompleted(this, new getFrsReleaseArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#getFrsRelease", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsRelease")]
        public FrsRelease getFrsRelease(string sessionHash, int frs_release_id) {
            // Single-release lookup by id.
            object[] results = this.Invoke("getFrsRelease", new object[] {
                        sessionHash,
                        frs_release_id});
            // A null reply yields null; another type throws InvalidCastException.
            return ((FrsRelease)(results[0]));
        }
        
        /// <remarks/>
        public void getFrsReleaseAsync(string sessionHash, int frs_release_id) {
            // Forwards with a null userState.
            this.getFrsReleaseAsync(sessionHash, frs_release_id, null);
        }
        
        /// <remarks/>
        public void getFrsReleaseAsync(string sessionHash, int frs_release_id, object userState) {
            // Creates the single-release callback on first use.
            if ((this.getFrsReleaseOperationCompleted == null)) {
                this.getFrsReleaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsReleaseOperationCompleted);
            }
            // Same two-argument order as getFrsRelease.
            this.InvokeAsync("getFrsRelease", new object[] {
                        sessionHash,
                        frs_release_id}, this.getFrsReleaseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getFrsReleaseAsync.
        /// </summary>
        private void OngetFrsReleaseOperationCompleted(object arg) {
            if ((this.getFrsReleaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error must be checked first, since a failed call has no usable result.
                this.getFrsReleaseCompleted(this, new getFrsReleaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#deleteFrsRelease", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteFrsRelease")]
        public int deleteFrsRelease(string sessionHash, int frs_release_id) {
            // Deletes one release by id and returns the int reply as is.
            object[] results = this.Invoke("deleteFrsRelease", new object[] {
                        sessionHash,
                        frs_release_id});
            // Unboxing would throw on a null reply element.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void deleteFrsReleaseAsync(string sessionHash, int frs_release_id) {
            // Forwards with no userState.
            this.deleteFrsReleaseAsync(sessionHash, frs_release_id, null);
        }
        
        /// <remarks/>
        public void deleteFrsReleaseAsync(string sessionHash, int frs_release_id, object userState) {
            // Lazily binds the delete-release callback.
            if ((this.deleteFrsReleaseOperationCompleted == null)) {
                this.deleteFrsReleaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteFrsReleaseOperationCompleted);
            }
            // Queues the delete request and returns before it completes.
            this.InvokeAsync("deleteFrsRelease", new object[] {
                        sessionHash,
                        frs_release_id}, this.deleteFrsReleaseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises deleteFrsReleaseCompleted once the request ends.
        /// </summary>
        private void OndeleteFrsReleaseOperationCompleted(object arg) {
            if ((this.deleteFrsReleaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The outcome and the userState reach subscribers unchanged.
                this.deleteFrsReleaseCompleted(this, new deleteFrsReleaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://portal.example#updateFrsRelease", RequestNamespace="https://portal.example", ResponseNamespace="https://portal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateFrsRelease")]
        public int updateFrsRelease(string sessionHash, int frs_release_id, string release_name, string release_notes, string changes, int status_id, bool preformatted, string release_date, bool is_released) {
            // Nine arguments are sent positionally; release_date goes out as the string given, so
            // any date format has to be produced by the caller.
            object[] results = this.Invoke("updateFrsRelease", new object[] {
                        sessionHash,
                        frs_release_id,
                        release_name,
                        release_notes,
                        changes,
                        status_id,
                        preformatted,
                        release_date,
                        is_released});
            // Returns the int reply unboxed; a null element would throw.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void updateFrsReleaseAsync(string sessionHash, int frs_release_id, string release_name, string release_notes, string changes, int status_id, bool preformatted, string release_date, bool is_released) {
            // Forwards all nine values with a null userState, so this call cannot be singled out
            // by a state token.
            this.updateFrsReleaseAsync(sessionHash, frs_release_id, release_name, release_notes, changes, status_id, preformatted, release_date, is_released, null);
        }
    }
}
