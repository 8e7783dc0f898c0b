/*
 * Wraps remote SOAP operations for Frs releases and for docman files, file versions and folders,
 * each offered as a blocking call and as an event-based asynchronous call. A blocking method puts
 * its arguments into an object array in declared order and passes it to the inherited Invoke,
 * which reads the SOAP attributes on the named method to encode the request and returns the
 * decoded results; element 0 is then cast to the return type. An asynchronous method creates one
 * SendOrPostCallback field per operation on first use and passes it to InvokeAsync. When the
 * request finishes, that callback wraps the library's completion arguments in an event type for
 * that operation. The instance keeps no session, so every call takes the session hash as its first
 * argument and callers must keep that hash themselves.
 */
namespace Elsalix.Updater.ElsalixServer {
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the release update and returns at once without waiting for the server. The
        /// outcome arrives only through updateFrsReleaseCompleted, raised later by
        /// OnupdateFrsReleaseOperationCompleted. userState is passed unchanged to the event's
        /// UserState. It is also the key the inherited CancelAsync takes to stop this particular
        /// call, so a caller running several updates at once can give each its own state object to
        /// tell the completions apart.
        /// </summary>
        public void updateFrsReleaseAsync(string sessionHash, int frs_release_id, string release_name, string release_notes, string changes, int status_id, bool preformatted, string release_date, bool is_released, object userState) {
            // The delegate is built on the first call and reused by every later call of this
            // operation. The check and the assignment are not locked, so two threads can each
            // build one here; both point at the same handler, so the later assignment only
            // replaces an equivalent delegate.
            if ((this.updateFrsReleaseOperationCompleted == null)) {
                this.updateFrsReleaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateFrsReleaseOperationCompleted);
            }
            // The string must name a method of this class that carries the SOAP attributes,
            // because the library reads that method's metadata to encode the call. The array must
            // list the values in that method's parameter order, since the encoding is by position.
            // Swapping status_id and frs_release_id, for example, still compiles but sends each
            // value under the other's element.
            this.InvokeAsync("updateFrsRelease", new object[] {
                        sessionHash,
                        frs_release_id,
                        release_name,
                        release_notes,
                        changes,
                        status_id,
                        preformatted,
                        release_date,
                        is_released}, this.updateFrsReleaseOperationCompleted, userState);
        }

        /// <summary>
        /// Runs once for each finished updateFrsReleaseAsync call. It is posted through the
        /// synchronization context captured when InvokeAsync was called, so in a UI application it
        /// runs on the thread that started the call. If no handler is attached to
        /// updateFrsReleaseCompleted, the result and any error are dropped and nothing is reported.
        /// </summary>
        private void OnupdateFrsReleaseOperationCompleted(object arg) {
            if ((this.updateFrsReleaseCompleted != null)) {
                // The library passes an InvokeCompletedEventArgs to this callback as a plain
                // object, so the cast recovers the results array, the error, the cancellation flag
                // and the caller's state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole results array is forwarded, not just its first element, so the
                // event-args type decides how to read it. A failed call, whether from a SOAP fault
                // or a transport error, appears in Error instead of being thrown. A call stopped
                // with CancelAsync sets Cancelled. Handlers should therefore check both before
                // using the result.
                this.updateFrsReleaseCompleted(this, new updateFrsReleaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// RPC style means the parameters are sent as encoded child elements of a wrapper element
        /// for the operation. The first string is sent as the SOAPAction header value, and the two
        /// namespaces qualify the request and response wrappers. The return attribute names the
        /// response element that the int result is read from.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getFrsReleases", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addFrsRelease")]
        public int addFrsRelease(string sessionHash, int frs_package_id, string release_name, string release_notes, string changes, int status_id, bool preformatted, string release_date, bool is_released) {
            // Invoke returns the method's return value first, followed by any out or ref values.
            // This operation has neither, so only element 0 is read.
            object[] results = this.Invoke("addFrsRelease", new object[] {
                        sessionHash,
                        frs_package_id,
                        release_name,
                        release_notes,
                        changes,
                        status_id,
                        preformatted,
                        release_date,
                        is_released});
            // This is an unboxing cast. It throws InvalidCastException if the decoded value is not
            // an int and NullReferenceException if it is null; it never falls back to a default.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the completion event's UserState is null and overlapping
        /// calls cannot be told apart by their state.
        /// </summary>
        public void addFrsReleaseAsync(string sessionHash, int frs_package_id, string release_name, string release_notes, string changes, int status_id, bool preformatted, string release_date, bool is_released) {
            this.addFrsReleaseAsync(sessionHash, frs_package_id, release_name, release_notes, changes, status_id, preformatted, release_date, is_released, null);
        }
        
        /// <summary>
        /// Follows the same steps as updateFrsReleaseAsync, with frs_package_id in place of the
        /// release id. The parameter list matches addFrsRelease exactly, because the array is
        /// matched to that method's parameters by position.
        /// </summary>
        public void addFrsReleaseAsync(string sessionHash, int frs_package_id, string release_name, string release_notes, string changes, int status_id, bool preformatted, string release_date, bool is_released, object userState) {
            if ((this.addFrsReleaseOperationCompleted == null)) {
                this.addFrsReleaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddFrsReleaseOperationCompleted);
            }
            // Every addFrsReleaseAsync call shares this single callback field, so only userState
            // distinguishes one pending add from another.
            this.InvokeAsync("addFrsRelease", new object[] {
                        sessionHash,
                        frs_package_id,
                        release_name,
                        release_notes,
                        changes,
                        status_id,
                        preformatted,
                        release_date,
                        is_released}, this.addFrsReleaseOperationCompleted, userState);
        }

        /// <summary>
        /// Trace: a form calls addFrsReleaseAsync("h", 5, ...) through the nine-argument overload.
        /// When the request ends, this runs on that form's thread with UserState null and raises
        /// addFrsReleaseCompleted for that one call.
        /// </summary>
        private void OnaddFrsReleaseOperationCompleted(object arg) {
            if ((this.addFrsReleaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addFrsReleaseCompleted(this, new addFrsReleaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends only the session hash. The response is decoded as an array of FrsReleaseStatus,
        /// using the type mapping the serializer builds from this method's return type.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getFrsReleaseStatuses", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFrsReleaseStatuses")]
        public FrsReleaseStatus[] getFrsReleaseStatuses(string sessionHash) {
            object[] results = this.Invoke("getFrsReleaseStatuses", new object[] {
                        sessionHash});
            // An array cast lets a null result through as null instead of throwing, while a value
            // of another type throws InvalidCastException. Callers should handle a null array as
            // well as an empty one.
            return ((FrsReleaseStatus[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState; the two-argument form below describes how state
        /// identifies a call.
        /// </summary>
        public void getFrsReleaseStatusesAsync(string sessionHash) {
            this.getFrsReleaseStatusesAsync(sessionHash, null);
        }
        
        /// <summary>
        /// The callback field belongs to this operation alone, so a pending status query never
        /// shares a completion path with any other operation.
        /// </summary>
        public void getFrsReleaseStatusesAsync(string sessionHash, object userState) {
            if ((this.getFrsReleaseStatusesOperationCompleted == null)) {
                this.getFrsReleaseStatusesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFrsReleaseStatusesOperationCompleted);
            }
            this.InvokeAsync("getFrsReleaseStatuses", new object[] {
                        sessionHash}, this.getFrsReleaseStatusesOperationCompleted, userState);
        }

        /// <summary>
        /// With no subscriber to getFrsReleaseStatusesCompleted, the decoded status array is
        /// discarded once the request ends.
        /// </summary>
        private void OngetFrsReleaseStatusesOperationCompleted(object arg) {
            if ((this.getFrsReleaseStatusesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFrsReleaseStatusesCompleted(this, new getFrsReleaseStatusesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Lists the files of one folder. docman_folder_id is sent unchanged with no local check,
        /// so a zero or negative id reaches the server and any rejection comes back as an exception
        /// from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFiles", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFiles")]
        public DocmanFile[] getDocmanFiles(string sessionHash, int docman_folder_id) {
            object[] results = this.Invoke("getDocmanFiles", new object[] {
                        sessionHash,
                        docman_folder_id});
            // If the server sends no array, this returns null rather than an empty array.
            return ((DocmanFile[])(results[0]));
        }
        
        public void getDocmanFilesAsync(string sessionHash, int docman_folder_id) {
            this.getDocmanFilesAsync(sessionHash, docman_folder_id, null);
        }
        
        /// <summary>
        /// Trace: getDocmanFilesAsync("h", 12) arrives here from the two-argument overload with
        /// userState null. It creates the callback only if none exists yet, then queues one request
        /// carrying "h" and 12.
        /// </summary>
        public void getDocmanFilesAsync(string sessionHash, int docman_folder_id, object userState) {
            if ((this.getDocmanFilesOperationCompleted == null)) {
                this.getDocmanFilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFilesOperationCompleted);
            }
            this.InvokeAsync("getDocmanFiles", new object[] {
                        sessionHash,
                        docman_folder_id}, this.getDocmanFilesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getDocmanFilesCompleted on the context captured when the request started; an
        /// unsubscribed event silently drops the file list.
        /// </summary>
        private void OngetDocmanFilesOperationCompleted(object arg) {
            if ((this.getDocmanFilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFilesCompleted(this, new getDocmanFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch lookup: the whole id array is sent as one encoded array parameter in a single
        /// request, so fetching files 3, 7 and 9 costs one round trip instead of three. A null or
        /// empty array is sent as given, since nothing here stops the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFile", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFile")]
        public DocmanFile[] getDocmanFileArray(string sessionHash, int[] docman_file_id) {
            // The string given to Invoke is this method's own name, which the library uses to find
            // its attributes. Renaming the method without changing the string makes the call fail
            // at run time, not at compile time.
            object[] results = this.Invoke("getDocmanFileArray", new object[] {
                        sessionHash,
                        docman_file_id});
            // The result is a single array for all the requested ids. Its length and order come
            // from the server and are not checked against the request here.
            return ((DocmanFile[])(results[0]));
        }
        
        public void getDocmanFileArrayAsync(string sessionHash, int[] docman_file_id) {
            this.getDocmanFileArrayAsync(sessionHash, docman_file_id, null);
        }
        
        /// <summary>
        /// Batch counterpart of getDocmanFileAsync. The caller's array is put into the request as
        /// is, so changing it before the request is serialized may change what is sent.
        /// </summary>
        public void getDocmanFileArrayAsync(string sessionHash, int[] docman_file_id, object userState) {
            if ((this.getDocmanFileArrayOperationCompleted == null)) {
                this.getDocmanFileArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFileArrayOperationCompleted);
            }
            this.InvokeAsync("getDocmanFileArray", new object[] {
                        sessionHash,
                        docman_file_id}, this.getDocmanFileArrayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getDocmanFileArrayCompleted with the raw results array; Error must be checked
        /// first, because a failed batch carries no array.
        /// </summary>
        private void OngetDocmanFileArrayOperationCompleted(object arg) {
            if ((this.getDocmanFileArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFileArrayCompleted(this, new getDocmanFileArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Single-id counterpart of getDocmanFileArray: it sends an int instead of an int array and
        /// returns one DocmanFile instead of an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFile", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFile")]
        public DocmanFile getDocmanFile(string sessionHash, int docman_file_id) {
            object[] results = this.Invoke("getDocmanFile", new object[] {
                        sessionHash,
                        docman_file_id});
            // A null result comes back as null here, so callers should check it before reading any
            // members.
            return ((DocmanFile)(results[0]));
        }
        
        public void getDocmanFileAsync(string sessionHash, int docman_file_id) {
            this.getDocmanFileAsync(sessionHash, docman_file_id, null);
        }
        
        /// <summary>
        /// Queues one lookup for docman_file_id. The caller's thread is released at once, and the
        /// file arrives in getDocmanFileCompleted.
        /// </summary>
        public void getDocmanFileAsync(string sessionHash, int docman_file_id, object userState) {
            if ((this.getDocmanFileOperationCompleted == null)) {
                this.getDocmanFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFileOperationCompleted);
            }
            this.InvokeAsync("getDocmanFile", new object[] {
                        sessionHash,
                        docman_file_id}, this.getDocmanFileOperationCompleted, userState);
        }
        
        private void OngetDocmanFileOperationCompleted(object arg) {
            if ((this.getDocmanFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFileCompleted(this, new getDocmanFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes one file. The returned int is whatever the server encodes, passed back unchanged
        /// with no local meaning of success or failure; failures the server reports as SOAP faults
        /// are thrown instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#deleteDocmanFile", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteDocmanFile")]
        public int deleteDocmanFile(string sessionHash, int docman_file_id) {
            object[] results = this.Invoke("deleteDocmanFile", new object[] {
                        sessionHash,
                        docman_file_id});
            return ((int)(results[0]));
        }
        
        public void deleteDocmanFileAsync(string sessionHash, int docman_file_id) {
            this.deleteDocmanFileAsync(sessionHash, docman_file_id, null);
        }
        
        /// <summary>
        /// The delete is started here but not confirmed; the server's int and any fault appear only
        /// in deleteDocmanFileCompleted.
        /// </summary>
        public void deleteDocmanFileAsync(string sessionHash, int docman_file_id, object userState) {
            if ((this.deleteDocmanFileOperationCompleted == null)) {
                this.deleteDocmanFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteDocmanFileOperationCompleted);
            }
            this.InvokeAsync("deleteDocmanFile", new object[] {
                        sessionHash,
                        docman_file_id}, this.deleteDocmanFileOperationCompleted, userState);
        }
        
        private void OndeleteDocmanFileOperationCompleted(object arg) {
            if ((this.deleteDocmanFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteDocmanFileCompleted(this, new deleteDocmanFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a new description and lock flag for an existing file. Both values are always sent,
        /// and this method offers no way to leave either out.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#updateDocmanFile", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateDocmanFile")]
        public int updateDocmanFile(string sessionHash, int docman_file_id, string description, bool is_locked) {
            // The order is id, description, then lock flag, and updateDocmanFileAsync must keep
            // the same order.
            object[] results = this.Invoke("updateDocmanFile", new object[] {
                        sessionHash,
                        docman_file_id,
                        description,
                        is_locked});
            return ((int)(results[0]));
        }
        
        public void updateDocmanFileAsync(string sessionHash, int docman_file_id, string description, bool is_locked) {
            this.updateDocmanFileAsync(sessionHash, docman_file_id, description, is_locked, null);
        }
        
        /// <summary>
        /// The four values are put into the array in updateDocmanFile's parameter order, so the two
        /// methods must change together.
        /// </summary>
        public void updateDocmanFileAsync(string sessionHash, int docman_file_id, string description, bool is_locked, object userState) {
            if ((this.updateDocmanFileOperationCompleted == null)) {
                this.updateDocmanFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateDocmanFileOperationCompleted);
            }
            this.InvokeAsync("updateDocmanFile", new object[] {
                        sessionHash,
                        docman_file_id,
                        description,
                        is_locked}, this.updateDocmanFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted to the starting context; updateDocmanFileCompleted receives the server's int only
        /// when Error is null and the call was not cancelled.
        /// </summary>
        private void OnupdateDocmanFileOperationCompleted(object arg) {
            if ((this.updateDocmanFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateDocmanFileCompleted(this, new updateDocmanFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Creates a file entry in docman_folder_id using the same description and lock fields the
        /// update takes. The int result is passed through unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFiles", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addDocmanFile")]
        public int addDocmanFile(string sessionHash, int docman_folder_id, string description, bool is_locked) {
            object[] results = this.Invoke("addDocmanFile", new object[] {
                        sessionHash,
                        docman_folder_id,
                        description,
                        is_locked});
            return ((int)(results[0]));
        }
        
        public void addDocmanFileAsync(string sessionHash, int docman_folder_id, string description, bool is_locked) {
            this.addDocmanFileAsync(sessionHash, docman_folder_id, description, is_locked, null);
        }
        
        /// <summary>
        /// Like the blocking add, this does no local check on docman_folder_id, so an invalid
        /// folder is reported only through the completion event's Error.
        /// </summary>
        public void addDocmanFileAsync(string sessionHash, int docman_folder_id, string description, bool is_locked, object userState) {
            if ((this.addDocmanFileOperationCompleted == null)) {
                this.addDocmanFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddDocmanFileOperationCompleted);
            }
            this.InvokeAsync("addDocmanFile", new object[] {
                        sessionHash,
                        docman_folder_id,
                        description,
                        is_locked}, this.addDocmanFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// The sole path by which the new entry's int reaches the caller; without a subscriber to
        /// addDocmanFileCompleted, that value is lost.
        /// </summary>
        private void OnaddDocmanFileOperationCompleted(object arg) {
            if ((this.addDocmanFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addDocmanFileCompleted(this, new addDocmanFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Lists the versions of one file given its docman_file_id, decoded as a DocmanFileVersion
        /// array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFileVersions", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFileVersions")]
        public DocmanFileVersion[] getDocmanFileVersions(string sessionHash, int docman_file_id) {
            object[] results = this.Invoke("getDocmanFileVersions", new object[] {
                        sessionHash,
                        docman_file_id});
            // As with the other array results, null passes this cast, so callers must handle it.
            return ((DocmanFileVersion[])(results[0]));
        }
        
        public void getDocmanFileVersionsAsync(string sessionHash, int docman_file_id) {
            this.getDocmanFileVersionsAsync(sessionHash, docman_file_id, null);
        }
        
        public void getDocmanFileVersionsAsync(string sessionHash, int docman_file_id, object userState) {
            if ((this.getDocmanFileVersionsOperationCompleted == null)) {
                this.getDocmanFileVersionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFileVersionsOperationCompleted);
            }
            this.InvokeAsync("getDocmanFileVersions", new object[] {
                        sessionHash,
                        docman_file_id}, this.getDocmanFileVersionsOperationCompleted, userState);
        }
        
        private void OngetDocmanFileVersionsOperationCompleted(object arg) {
            if ((this.getDocmanFileVersionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFileVersionsCompleted(this, new getDocmanFileVersionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch version lookup: an array of version ids goes in one request and one array comes
        /// back, with no local match between input and output positions.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFileVersion", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFileVersion")]
        public DocmanFileVersion[] getDocmanFileVersionArray(string sessionHash, int[] docman_file_version_id) {
            // Invoke is given this method's own name, not the name in its attribute, because the
            // library finds the method's metadata by the client method name.
            object[] results = this.Invoke("getDocmanFileVersionArray", new object[] {
                        sessionHash,
                        docman_file_version_id});
            return ((DocmanFileVersion[])(results[0]));
        }
        
        public void getDocmanFileVersionArrayAsync(string sessionHash, int[] docman_file_version_id) {
            this.getDocmanFileVersionArrayAsync(sessionHash, docman_file_version_id, null);
        }
        
        public void getDocmanFileVersionArrayAsync(string sessionHash, int[] docman_file_version_id, object userState) {
            if ((this.getDocmanFileVersionArrayOperationCompleted == null)) {
                this.getDocmanFileVersionArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFileVersionArrayOperationCompleted);
            }
            this.InvokeAsync("getDocmanFileVersionArray", new object[] {
                        sessionHash,
                        docman_file_version_id}, this.getDocmanFileVersionArrayOperationCompleted, userState);
        }
        
        private void OngetDocmanFileVersionArrayOperationCompleted(object arg) {
            if ((this.getDocmanFileVersionArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFileVersionArrayCompleted(this, new getDocmanFileVersionArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Single-version lookup by docman_file_version_id, returning one DocmanFileVersion rather
        /// than an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFileVersion", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFileVersion")]
        public DocmanFileVersion getDocmanFileVersion(string sessionHash, int docman_file_version_id) {
            object[] results = this.Invoke("getDocmanFileVersion", new object[] {
                        sessionHash,
                        docman_file_version_id});
            // A missing version decodes as null and is returned as null rather than causing an
            // exception here.
            return ((DocmanFileVersion)(results[0]));
        }
        
        public void getDocmanFileVersionAsync(string sessionHash, int docman_file_version_id) {
            this.getDocmanFileVersionAsync(sessionHash, docman_file_version_id, null);
        }
        
        public void getDocmanFileVersionAsync(string sessionHash, int docman_file_version_id, object userState) {
            if ((this.getDocmanFileVersionOperationCompleted == null)) {
                this.getDocmanFileVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFileVersionOperationCompleted);
            }
            this.InvokeAsync("getDocmanFileVersion", new object[] {
                        sessionHash,
                        docman_file_version_id}, this.getDocmanFileVersionOperationCompleted, userState);
        }
        
        private void OngetDocmanFileVersionOperationCompleted(object arg) {
            if ((this.getDocmanFileVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFileVersionCompleted(this, new getDocmanFileVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes one version by its id and returns the server's int unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#deleteDocmanFileVersion", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteDocmanFileVersion")]
        public int deleteDocmanFileVersion(string sessionHash, int docman_file_version_id) {
            object[] results = this.Invoke("deleteDocmanFileVersion", new object[] {
                        sessionHash,
                        docman_file_version_id});
            // The unboxing cast throws if the response carries no int, so a malformed reply
            // surfaces as an exception and never as zero.
            return ((int)(results[0]));
        }
        
        public void deleteDocmanFileVersionAsync(string sessionHash, int docman_file_version_id) {
            this.deleteDocmanFileVersionAsync(sessionHash, docman_file_version_id, null);
        }
        
        public void deleteDocmanFileVersionAsync(string sessionHash, int docman_file_version_id, object userState) {
            if ((this.deleteDocmanFileVersionOperationCompleted == null)) {
                this.deleteDocmanFileVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteDocmanFileVersionOperationCompleted);
            }
            this.InvokeAsync("deleteDocmanFileVersion", new object[] {
                        sessionHash,
                        docman_file_version_id}, this.deleteDocmanFileVersionOperationCompleted, userState);
        }
        
        private void OndeleteDocmanFileVersionOperationCompleted(object arg) {
            if ((this.deleteDocmanFileVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteDocmanFileVersionCompleted(this, new deleteDocmanFileVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adds a version to docman_file_id, sending only the changes text besides the session hash
        /// and file id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFileVersions", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("addDocmanFileVersion")]
        public int addDocmanFileVersion(string sessionHash, int docman_file_id, string changes) {
            // The order is file id, then changes; addDocmanFileVersionAsync repeats it exactly.
            object[] results = this.Invoke("addDocmanFileVersion", new object[] {
                        sessionHash,
                        docman_file_id,
                        changes});
            return ((int)(results[0]));
        }
        
        public void addDocmanFileVersionAsync(string sessionHash, int docman_file_id, string changes) {
            this.addDocmanFileVersionAsync(sessionHash, docman_file_id, changes, null);
        }
        
        /// <summary>
        /// Three values plus the session hash go in the same positions as in addDocmanFileVersion;
        /// the completion reaches addDocmanFileVersionCompleted.
        /// </summary>
        public void addDocmanFileVersionAsync(string sessionHash, int docman_file_id, string changes, object userState) {
            if ((this.addDocmanFileVersionOperationCompleted == null)) {
                this.addDocmanFileVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddDocmanFileVersionOperationCompleted);
            }
            this.InvokeAsync("addDocmanFileVersion", new object[] {
                        sessionHash,
                        docman_file_id,
                        changes}, this.addDocmanFileVersionOperationCompleted, userState);
        }
        
        private void OnaddDocmanFileVersionOperationCompleted(object arg) {
            if ((this.addDocmanFileVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addDocmanFileVersionCompleted(this, new addDocmanFileVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the other docman calls, this one is keyed by project_id rather than by a folder
        /// or file id, and it returns every folder the server lists for that project.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFolders", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFolders")]
        public DocmanFolder[] getDocmanFolders(string sessionHash, int project_id) {
            object[] results = this.Invoke("getDocmanFolders", new object[] {
                        sessionHash,
                        project_id});
            return ((DocmanFolder[])(results[0]));
        }
        
        public void getDocmanFoldersAsync(string sessionHash, int project_id) {
            this.getDocmanFoldersAsync(sessionHash, project_id, null);
        }
        
        /// <summary>
        /// Queues the folder listing; the array arrives through getDocmanFoldersCompleted, posted
        /// to the calling context.
        /// </summary>
        public void getDocmanFoldersAsync(string sessionHash, int project_id, object userState) {
            if ((this.getDocmanFoldersOperationCompleted == null)) {
                this.getDocmanFoldersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFoldersOperationCompleted);
            }
            this.InvokeAsync("getDocmanFolders", new object[] {
                        sessionHash,
                        project_id}, this.getDocmanFoldersOperationCompleted, userState);
        }
        
        private void OngetDocmanFoldersOperationCompleted(object arg) {
            if ((this.getDocmanFoldersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFoldersCompleted(this, new getDocmanFoldersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch folder lookup: every id in docman_folder_id travels in one request, so fetching
        /// folders 2 and 4 takes one round trip.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFolder", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFolder")]
        public DocmanFolder[] getDocmanFolderArray(string sessionHash, int[] docman_folder_id) {
            // Invoke uses this method's own name so the library can find this method's parameter
            // and return mappings.
            object[] results = this.Invoke("getDocmanFolderArray", new object[] {
                        sessionHash,
                        docman_folder_id});
            return ((DocmanFolder[])(results[0]));
        }
        
        public void getDocmanFolderArrayAsync(string sessionHash, int[] docman_folder_id) {
            this.getDocmanFolderArrayAsync(sessionHash, docman_folder_id, null);
        }
        
        public void getDocmanFolderArrayAsync(string sessionHash, int[] docman_folder_id, object userState) {
            if ((this.getDocmanFolderArrayOperationCompleted == null)) {
                this.getDocmanFolderArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFolderArrayOperationCompleted);
            }
            this.InvokeAsync("getDocmanFolderArray", new object[] {
                        sessionHash,
                        docman_folder_id}, this.getDocmanFolderArrayOperationCompleted, userState);
        }
        
        private void OngetDocmanFolderArrayOperationCompleted(object arg) {
            if ((this.getDocmanFolderArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFolderArrayCompleted(this, new getDocmanFolderArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Single-folder lookup returning one DocmanFolder, or null if the response decodes as
        /// null.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#getDocmanFolder", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDocmanFolder")]
        public DocmanFolder getDocmanFolder(string sessionHash, int docman_folder_id) {
            object[] results = this.Invoke("getDocmanFolder", new object[] {
                        sessionHash,
                        docman_folder_id});
            return ((DocmanFolder)(results[0]));
        }
        
        public void getDocmanFolderAsync(string sessionHash, int docman_folder_id) {
            this.getDocmanFolderAsync(sessionHash, docman_folder_id, null);
        }
        
        /// <summary>
        /// Queues one folder lookup; creating the callback on first use means the first call does
        /// slightly more work than later ones.
        /// </summary>
        public void getDocmanFolderAsync(string sessionHash, int docman_folder_id, object userState) {
            if ((this.getDocmanFolderOperationCompleted == null)) {
                this.getDocmanFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocmanFolderOperationCompleted);
            }
            this.InvokeAsync("getDocmanFolder", new object[] {
                        sessionHash,
                        docman_folder_id}, this.getDocmanFolderOperationCompleted, userState);
        }
        
        private void OngetDocmanFolderOperationCompleted(object arg) {
            if ((this.getDocmanFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDocmanFolderCompleted(this, new getDocmanFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Deletes one folder and returns the server's int unchanged; this method neither checks
        /// for nor removes contents first.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#deleteDocmanFolder", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("deleteDocmanFolder")]
        public int deleteDocmanFolder(string sessionHash, int docman_folder_id) {
            object[] results = this.Invoke("deleteDocmanFolder", new object[] {
                        sessionHash,
                        docman_folder_id});
            return ((int)(results[0]));
        }
        
        public void deleteDocmanFolderAsync(string sessionHash, int docman_folder_id) {
            this.deleteDocmanFolderAsync(sessionHash, docman_folder_id, null);
        }
        
        /// <summary>
        /// The delete is only queued; whether it took effect is known only from
        /// deleteDocmanFolderCompleted's Error and result.
        /// </summary>
        public void deleteDocmanFolderAsync(string sessionHash, int docman_folder_id, object userState) {
            if ((this.deleteDocmanFolderOperationCompleted == null)) {
                this.deleteDocmanFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteDocmanFolderOperationCompleted);
            }
            this.InvokeAsync("deleteDocmanFolder", new object[] {
                        sessionHash,
                        docman_folder_id}, this.deleteDocmanFolderOperationCompleted, userState);
        }
        
        private void OndeleteDocmanFolderOperationCompleted(object arg) {
            if ((this.deleteDocmanFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteDocmanFolderCompleted(this, new deleteDocmanFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Every folder field is sent on each call, so a rename must also pass the current
        /// visibility, parent and sort order. parent_folder_id and sort_order are plain ints with
        /// no local check, so a folder's own id as parent, or a negative order, reaches the server
        /// unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://devportal.example#updateDocmanFolder", RequestNamespace="https://devportal.example", ResponseNamespace="https://devportal.example")]
        [return: System.Xml.Serialization.SoapElementAttribute("updateDocmanFolder")]
        public int updateDocmanFolder(string sessionHash, int docman_folder_id, string folder_name, bool is_public, int parent_folder_id, int sort_order) {
            // The six values go in declared order; this order must match updateDocmanFolderAsync
            // below.
            object[] results = this.Invoke("updateDocmanFolder", new object[] {
                        sessionHash,
                        docman_folder_id,
                        folder_name,
                        is_public,
                        parent_folder_id,
                        sort_order});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so concurrent folder updates started this way cannot be told
        /// apart when they complete.
        /// </summary>
        public void updateDocmanFolderAsync(string sessionHash, int docman_folder_id, string folder_name, bool is_public, int parent_folder_id, int sort_order) {
            this.updateDocmanFolderAsync(sessionHash, docman_folder_id, folder_name, is_public, parent_folder_id, sort_order, null);
        }
        
        /// <summary>
        /// The outcome arrives only through the callback stored in
        /// updateDocmanFolderOperationCompleted, which this method creates on first use.
        /// </summary>
        public void updateDocmanFolderAsync(string sessionHash, int docman_folder_id, string folder_name, bool is_public, int parent_folder_id, int sort_order, object userState) {
            if ((this.updateDocmanFolderOperationCompleted == null)) {
                this.updateDocmanFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateDocmanFolderOperationCompleted);
            }
            // The values must follow updateDocmanFolder's parameter order. Several of them are
            // ints, so swapping parent_folder_id and sort_order, for example, would compile and
            // quietly send each value under the other's element.
            this.InvokeAsync("updateDocmanFolder", new object[] {
                        sessionHash,
                        docman_folder_id,
                        folder_name,
                        is_public,
                        parent_folder_id,
                        sort_order}, this.updateDocmanFolderOperationCompleted, userState);
        }
    }
}
