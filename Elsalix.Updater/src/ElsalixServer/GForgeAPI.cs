namespace Elsalix.Updater.ElsalixServer {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GForgeAPIBinding", Namespace="http://gforgegroup.com")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CruisecontrolPublisher))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CruisecontrolBuildChangeUser))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CruisecontrolAssignee))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerQueryField))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerItemShort))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerItemRelation))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerItemDuplicate))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerMyQueue))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerItemScmCommit))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(TrackerItemAssignee))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(FrsReleaseStatus))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ProjectTemplate))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DiskUsage))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Association))]
    public partial class GForgeAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getAssociationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback addAssociationOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteAssociationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTimezonesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSOAPVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback loginOperationCompleted;
        
        private System.Threading.SendOrPostCallback logoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback getThemesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getThemeArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getThemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLanguagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLanguageArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCountryCodesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCountryCodeArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCountryCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDiskUsagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserArrayByUnixNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserByUnixNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserProjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectArrayByUnixNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectByUnixNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteProjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteProjectByUnixNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateProjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback addProjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAuditTrailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAuditTrailArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAuditTrailOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFilesystemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFilesystemArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFilesystemDataArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFilesystemOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFilesystemDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFilesystemOperationCompleted;
        
        private System.Threading.SendOrPostCallback addFilesystemOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsPackagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsPackageArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFrsPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateFrsPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback addFrsPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsReleaseArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFrsReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateFrsReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback addFrsReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFrsReleaseStatusesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFileArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteDocmanFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateDocmanFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback addDocmanFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFileVersionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFileVersionArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFileVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteDocmanFileVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback addDocmanFileVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFoldersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFolderArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocmanFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteDocmanFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateDocmanFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback addDocmanFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerExtraFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerExtraFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerExtraFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldElementArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerExtraFieldElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerExtraFieldElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerExtraFieldElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldDatasOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerExtraFieldDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerExtraFieldDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerExtraFieldDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemByExtraFieldDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemsNewerThanExtraFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemAssigneesOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerItemAssigneeOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerItemAssigneeOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemAssigneeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemMessageArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerItemMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemScmCommitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemTimesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemTimeArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerItemTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerItemTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerMyQueuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerMyQueueOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemDuplicatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemDuplicateOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerItemDuplicateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemRelationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerItemRelationOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemRelationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemsFullOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemFullOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerItemFullOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerItemFullOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemsShortOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerQuerysOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerQueryArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemsByQueryIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerItemsFullByQueryIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerQueryFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerQueryFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerQueryFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerFullOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerTechniciansOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerTimeCodesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerTimeCodeArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackerTimeCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteTrackerTimeCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateTrackerTimeCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback addTrackerTimeCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolAssigneesOperationCompleted;
        
        private System.Threading.SendOrPostCallback addCruisecontrolAssigneeOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCruisecontrolAssigneeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolBuildChangeUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback addCruisecontrolBuildChangeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCruisecontrolBuildChangeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolBuildsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolBuildArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolBuildOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCruisecontrolBuildOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateCruisecontrolBuildOperationCompleted;
        
        private System.Threading.SendOrPostCallback addCruisecontrolBuildOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolDefectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolDefectArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolDefectOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCruisecontrolDefectOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateCruisecontrolDefectOperationCompleted;
        
        private System.Threading.SendOrPostCallback addCruisecontrolDefectOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolPublishersOperationCompleted;
        
        private System.Threading.SendOrPostCallback addCruisecontrolPublisherOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCruisecontrolPublisherOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCruisecontrolOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteCruisecontrolOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateCruisecontrolOperationCompleted;
        
        private System.Threading.SendOrPostCallback addCruisecontrolOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectScmArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProjectScmOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateProjectScmOperationCompleted;
        
        private System.Threading.SendOrPostCallback addProjectScmOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateForumOperationCompleted;
        
        private System.Threading.SendOrPostCallback addForumOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteForumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumThreadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumThreadArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumThreadOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateForumThreadOperationCompleted;
        
        private System.Threading.SendOrPostCallback addForumThreadOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteForumThreadOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumMessageArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForumMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateForumMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback addForumMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteForumMessageOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public GForgeAPI() {
            this.Url = global::Elsalix.Updater.Properties.Settings.Default.Elsalix_Updater_projekti_elsalix_si_GForgeAPI;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event getAssociationsCompletedEventHandler getAssociationsCompleted;
        
        /// <remarks/>
        public event addAssociationCompletedEventHandler addAssociationCompleted;
        
        /// <remarks/>
        public event deleteAssociationCompletedEventHandler deleteAssociationCompleted;
        
        /// <remarks/>
        public event getTimezonesCompletedEventHandler getTimezonesCompleted;
        
        /// <remarks/>
        public event getSOAPVersionCompletedEventHandler getSOAPVersionCompleted;
        
        /// <remarks/>
        public event getServerTimeCompletedEventHandler getServerTimeCompleted;
        
        /// <remarks/>
        public event loginCompletedEventHandler loginCompleted;
        
        /// <remarks/>
        public event logoutCompletedEventHandler logoutCompleted;
        
        /// <remarks/>
        public event getThemesCompletedEventHandler getThemesCompleted;
        
        /// <remarks/>
        public event getThemeArrayCompletedEventHandler getThemeArrayCompleted;
        
        /// <remarks/>
        public event getThemeCompletedEventHandler getThemeCompleted;
        
        /// <remarks/>
        public event getLanguagesCompletedEventHandler getLanguagesCompleted;
        
        /// <remarks/>
        public event getLanguageArrayCompletedEventHandler getLanguageArrayCompleted;
        
        /// <remarks/>
        public event getLanguageCompletedEventHandler getLanguageCompleted;
        
        /// <remarks/>
        public event getCountryCodesCompletedEventHandler getCountryCodesCompleted;
        
        /// <remarks/>
        public event getCountryCodeArrayCompletedEventHandler getCountryCodeArrayCompleted;
        
        /// <remarks/>
        public event getCountryCodeCompletedEventHandler getCountryCodeCompleted;
        
        /// <remarks/>
        public event getDiskUsagesCompletedEventHandler getDiskUsagesCompleted;
        
        /// <remarks/>
        public event getUserArrayCompletedEventHandler getUserArrayCompleted;
        
        /// <remarks/>
        public event getUserCompletedEventHandler getUserCompleted;
        
        /// <remarks/>
        public event getUserArrayByUnixNameCompletedEventHandler getUserArrayByUnixNameCompleted;
        
        /// <remarks/>
        public event getUserByUnixNameCompletedEventHandler getUserByUnixNameCompleted;
        
        /// <remarks/>
        public event deleteUserCompletedEventHandler deleteUserCompleted;
        
        /// <remarks/>
        public event addUserCompletedEventHandler addUserCompleted;
        
        /// <remarks/>
        public event getUserProjectsCompletedEventHandler getUserProjectsCompleted;
        
        /// <remarks/>
        public event getProjectTemplatesCompletedEventHandler getProjectTemplatesCompleted;
        
        /// <remarks/>
        public event getProjectsCompletedEventHandler getProjectsCompleted;
        
        /// <remarks/>
        public event getProjectArrayCompletedEventHandler getProjectArrayCompleted;
        
        /// <remarks/>
        public event getProjectArrayByUnixNameCompletedEventHandler getProjectArrayByUnixNameCompleted;
        
        /// <remarks/>
        public event getProjectCompletedEventHandler getProjectCompleted;
        
        /// <remarks/>
        public event getProjectByUnixNameCompletedEventHandler getProjectByUnixNameCompleted;
        
        /// <remarks/>
        public event deleteProjectCompletedEventHandler deleteProjectCompleted;
        
        /// <remarks/>
        public event deleteProjectByUnixNameCompletedEventHandler deleteProjectByUnixNameCompleted;
        
        /// <remarks/>
        public event updateProjectCompletedEventHandler updateProjectCompleted;
        
        /// <remarks/>
        public event addProjectCompletedEventHandler addProjectCompleted;
        
        /// <remarks/>
        public event getAuditTrailsCompletedEventHandler getAuditTrailsCompleted;
        
        /// <remarks/>
        public event getAuditTrailArrayCompletedEventHandler getAuditTrailArrayCompleted;
        
        /// <remarks/>
        public event getAuditTrailCompletedEventHandler getAuditTrailCompleted;
        
        /// <remarks/>
        public event getFilesystemsCompletedEventHandler getFilesystemsCompleted;
        
        /// <remarks/>
        public event getFilesystemArrayCompletedEventHandler getFilesystemArrayCompleted;
        
        /// <remarks/>
        public event getFilesystemDataArrayCompletedEventHandler getFilesystemDataArrayCompleted;
        
        /// <remarks/>
        public event getFilesystemCompletedEventHandler getFilesystemCompleted;
        
        /// <remarks/>
        public event getFilesystemDataCompletedEventHandler getFilesystemDataCompleted;
        
        /// <remarks/>
        public event deleteFilesystemCompletedEventHandler deleteFilesystemCompleted;
        
        /// <remarks/>
        public event addFilesystemCompletedEventHandler addFilesystemCompleted;
        
        /// <remarks/>
        public event getFrsPackagesCompletedEventHandler getFrsPackagesCompleted;
        
        /// <remarks/>
        public event getFrsPackageArrayCompletedEventHandler getFrsPackageArrayCompleted;
        
        /// <remarks/>
        public event getFrsPackageCompletedEventHandler getFrsPackageCompleted;
        
        /// <remarks/>
        public event deleteFrsPackageCompletedEventHandler deleteFrsPackageCompleted;
        
        /// <remarks/>
        public event updateFrsPackageCompletedEventHandler updateFrsPackageCompleted;
        
        /// <remarks/>
        public event addFrsPackageCompletedEventHandler addFrsPackageCompleted;
        
        /// <remarks/>
        public event getFrsReleasesCompletedEventHandler getFrsReleasesCompleted;
        
        /// <remarks/>
        public event getFrsReleaseArrayCompletedEventHandler getFrsReleaseArrayCompleted;
        
        /// <remarks/>
        public event getFrsReleaseCompletedEventHandler getFrsReleaseCompleted;
        
        /// <remarks/>
        public event deleteFrsReleaseCompletedEventHandler deleteFrsReleaseCompleted;
        
        /// <remarks/>
        public event updateFrsReleaseCompletedEventHandler updateFrsReleaseCompleted;
        
        /// <remarks/>
        public event addFrsReleaseCompletedEventHandler addFrsReleaseCompleted;
        
        /// <remarks/>
        public event getFrsReleaseStatusesCompletedEventHandler getFrsReleaseStatusesCompleted;
        
        /// <remarks/>
        public event getDocmanFilesCompletedEventHandler getDocmanFilesCompleted;
        
        /// <remarks/>
        public event getDocmanFileArrayCompletedEventHandler getDocmanFileArrayCompleted;
        
        /// <remarks/>
        public event getDocmanFileCompletedEventHandler getDocmanFileCompleted;
        
        /// <remarks/>
        public event deleteDocmanFileCompletedEventHandler deleteDocmanFileCompleted;
        
        /// <remarks/>
        public event updateDocmanFileCompletedEventHandler updateDocmanFileCompleted;
        
        /// <remarks/>
        public event addDocmanFileCompletedEventHandler addDocmanFileCompleted;
        
        /// <remarks/>
        public event getDocmanFileVersionsCompletedEventHandler getDocmanFileVersionsCompleted;
        
        /// <remarks/>
        public event getDocmanFileVersionArrayCompletedEventHandler getDocmanFileVersionArrayCompleted;
        
        /// <remarks/>
        public event getDocmanFileVersionCompletedEventHandler getDocmanFileVersionCompleted;
        
        /// <remarks/>
        public event deleteDocmanFileVersionCompletedEventHandler deleteDocmanFileVersionCompleted;
        
        /// <remarks/>
        public event addDocmanFileVersionCompletedEventHandler addDocmanFileVersionCompleted;
        
        /// <remarks/>
        public event getDocmanFoldersCompletedEventHandler getDocmanFoldersCompleted;
        
        /// <remarks/>
        public event getDocmanFolderArrayCompletedEventHandler getDocmanFolderArrayCompleted;
        
        /// <remarks/>
        public event getDocmanFolderCompletedEventHandler getDocmanFolderCompleted;
        
        /// <remarks/>
        public event deleteDocmanFolderCompletedEventHandler deleteDocmanFolderCompleted;
        
        /// <remarks/>
        public event updateDocmanFolderCompletedEventHandler updateDocmanFolderCompleted;
        
        /// <remarks/>
        public event addDocmanFolderCompletedEventHandler addDocmanFolderCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldsCompletedEventHandler getTrackerExtraFieldsCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldArrayCompletedEventHandler getTrackerExtraFieldArrayCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldCompletedEventHandler getTrackerExtraFieldCompleted;
        
        /// <remarks/>
        public event deleteTrackerExtraFieldCompletedEventHandler deleteTrackerExtraFieldCompleted;
        
        /// <remarks/>
        public event updateTrackerExtraFieldCompletedEventHandler updateTrackerExtraFieldCompleted;
        
        /// <remarks/>
        public event addTrackerExtraFieldCompletedEventHandler addTrackerExtraFieldCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldElementsCompletedEventHandler getTrackerExtraFieldElementsCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldElementArrayCompletedEventHandler getTrackerExtraFieldElementArrayCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldElementCompletedEventHandler getTrackerExtraFieldElementCompleted;
        
        /// <remarks/>
        public event deleteTrackerExtraFieldElementCompletedEventHandler deleteTrackerExtraFieldElementCompleted;
        
        /// <remarks/>
        public event updateTrackerExtraFieldElementCompletedEventHandler updateTrackerExtraFieldElementCompleted;
        
        /// <remarks/>
        public event addTrackerExtraFieldElementCompletedEventHandler addTrackerExtraFieldElementCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldDatasCompletedEventHandler getTrackerExtraFieldDatasCompleted;
        
        /// <remarks/>
        public event getTrackerExtraFieldDataCompletedEventHandler getTrackerExtraFieldDataCompleted;
        
        /// <remarks/>
        public event updateTrackerExtraFieldDataCompletedEventHandler updateTrackerExtraFieldDataCompleted;
        
        /// <remarks/>
        public event addTrackerExtraFieldDataCompletedEventHandler addTrackerExtraFieldDataCompleted;
        
        /// <remarks/>
        public event getTrackerItemByExtraFieldDataCompletedEventHandler getTrackerItemByExtraFieldDataCompleted;
        
        /// <remarks/>
        public event getTrackerItemsNewerThanExtraFieldCompletedEventHandler getTrackerItemsNewerThanExtraFieldCompleted;
        
        /// <remarks/>
        public event getTrackerItemAssigneesCompletedEventHandler getTrackerItemAssigneesCompleted;
        
        /// <remarks/>
        public event deleteTrackerItemAssigneeCompletedEventHandler deleteTrackerItemAssigneeCompleted;
        
        /// <remarks/>
        public event updateTrackerItemAssigneeCompletedEventHandler updateTrackerItemAssigneeCompleted;
        
        /// <remarks/>
        public event addTrackerItemAssigneeCompletedEventHandler addTrackerItemAssigneeCompleted;
        
        /// <remarks/>
        public event getTrackerItemMessagesCompletedEventHandler getTrackerItemMessagesCompleted;
        
        /// <remarks/>
        public event getTrackerItemMessageArrayCompletedEventHandler getTrackerItemMessageArrayCompleted;
        
        /// <remarks/>
        public event getTrackerItemMessageCompletedEventHandler getTrackerItemMessageCompleted;
        
        /// <remarks/>
        public event deleteTrackerItemMessageCompletedEventHandler deleteTrackerItemMessageCompleted;
        
        /// <remarks/>
        public event addTrackerItemMessageCompletedEventHandler addTrackerItemMessageCompleted;
        
        /// <remarks/>
        public event getTrackerItemScmCommitsCompletedEventHandler getTrackerItemScmCommitsCompleted;
        
        /// <remarks/>
        public event getTrackerItemTimesCompletedEventHandler getTrackerItemTimesCompleted;
        
        /// <remarks/>
        public event getTrackerItemTimeArrayCompletedEventHandler getTrackerItemTimeArrayCompleted;
        
        /// <remarks/>
        public event getTrackerItemTimeCompletedEventHandler getTrackerItemTimeCompleted;
        
        /// <remarks/>
        public event deleteTrackerItemTimeCompletedEventHandler deleteTrackerItemTimeCompleted;
        
        /// <remarks/>
        public event updateTrackerItemTimeCompletedEventHandler updateTrackerItemTimeCompleted;
        
        /// <remarks/>
        public event addTrackerItemTimeCompletedEventHandler addTrackerItemTimeCompleted;
        
        /// <remarks/>
        public event getTrackerMyQueuesCompletedEventHandler getTrackerMyQueuesCompleted;
        
        /// <remarks/>
        public event addTrackerMyQueueCompletedEventHandler addTrackerMyQueueCompleted;
        
        /// <remarks/>
        public event getTrackerItemDuplicatesCompletedEventHandler getTrackerItemDuplicatesCompleted;
        
        /// <remarks/>
        public event addTrackerItemDuplicateCompletedEventHandler addTrackerItemDuplicateCompleted;
        
        /// <remarks/>
        public event deleteTrackerItemDuplicateCompletedEventHandler deleteTrackerItemDuplicateCompleted;
        
        /// <remarks/>
        public event getTrackerItemRelationsCompletedEventHandler getTrackerItemRelationsCompleted;
        
        /// <remarks/>
        public event deleteTrackerItemRelationCompletedEventHandler deleteTrackerItemRelationCompleted;
        
        /// <remarks/>
        public event addTrackerItemRelationCompletedEventHandler addTrackerItemRelationCompleted;
        
        /// <remarks/>
        public event getTrackerItemsCompletedEventHandler getTrackerItemsCompleted;
        
        /// <remarks/>
        public event getTrackerItemsFullCompletedEventHandler getTrackerItemsFullCompleted;
        
        /// <remarks/>
        public event getTrackerItemArrayCompletedEventHandler getTrackerItemArrayCompleted;
        
        /// <remarks/>
        public event getTrackerItemCompletedEventHandler getTrackerItemCompleted;
        
        /// <remarks/>
        public event getTrackerItemFullCompletedEventHandler getTrackerItemFullCompleted;
        
        /// <remarks/>
        public event deleteTrackerItemCompletedEventHandler deleteTrackerItemCompleted;
        
        /// <remarks/>
        public event updateTrackerItemFullCompletedEventHandler updateTrackerItemFullCompleted;
        
        /// <remarks/>
        public event addTrackerItemCompletedEventHandler addTrackerItemCompleted;
        
        /// <remarks/>
        public event addTrackerItemFullCompletedEventHandler addTrackerItemFullCompleted;
        
        /// <remarks/>
        public event getTrackerItemsShortCompletedEventHandler getTrackerItemsShortCompleted;
        
        /// <remarks/>
        public event getTrackerQuerysCompletedEventHandler getTrackerQuerysCompleted;
        
        /// <remarks/>
        public event getTrackerQueryArrayCompletedEventHandler getTrackerQueryArrayCompleted;
        
        /// <remarks/>
        public event getTrackerQueryCompletedEventHandler getTrackerQueryCompleted;
        
        /// <remarks/>
        public event getTrackerItemsByQueryIdCompletedEventHandler getTrackerItemsByQueryIdCompleted;
        
        /// <remarks/>
        public event getTrackerItemsFullByQueryIdCompletedEventHandler getTrackerItemsFullByQueryIdCompleted;
        
        /// <remarks/>
        public event deleteTrackerQueryCompletedEventHandler deleteTrackerQueryCompleted;
        
        /// <remarks/>
        public event updateTrackerQueryCompletedEventHandler updateTrackerQueryCompleted;
        
        /// <remarks/>
        public event addTrackerQueryCompletedEventHandler addTrackerQueryCompleted;
        
        /// <remarks/>
        public event getTrackerQueryFieldsCompletedEventHandler getTrackerQueryFieldsCompleted;
    }
}
