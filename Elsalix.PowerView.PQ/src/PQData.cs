using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using System.Resources;
using System.CodeDom.Compiler;

namespace Elsalix.PowerView.PQ
{
    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DesignerCategoryAttribute("code")]
    public class PQData : INotifyPropertyChanged, IDisposable, IUniqueDeepCopy, ITypeInfo
    {
        private string id = Guid.NewGuid().ToString();
        
        public const string SchemaVersion = "1.0";

        private PQDataProperties pQDataPropertiesField;
        private PQSiteCollection pQSitesField;
        private PQInstrumentCollection pQInstrumentsField;
        private PQRecordSettingsCollection pQRecordSettingsField;
        private PQDataSingleRecordCollection pQDataRecordsField;

        #region Constructor
        //-------------------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <created>13/3/2008</created>
        //-------------------------------------------------------------------------------
        public PQData()
        {
            this.pQDataRecordsField = new PQDataSingleRecordCollection(this);
            this.pQSitesField = new PQSiteCollection(this);
            this.pQRecordSettingsField = new PQRecordSettingsCollection(this);
            this.pQInstrumentsField = new PQInstrumentCollection(this);
            this.pQDataPropertiesField = new PQDataProperties();
        }

        ~PQData()
        {
            Log.ObjectDisposed(this);
            this.Dispose(false);
        }
        #endregion

        public override string ToString()
        {
            return "PQData ID=" + this.ID;
        }

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.pQInstrumentsField != null)
                {
                    this.pQInstrumentsField.Clear();
                    this.pQInstrumentsField = null;
                }

                if (this.pQRecordSettingsField != null)
                {
                    this.pQRecordSettingsField.Clear();
                    this.pQRecordSettingsField = null;
                }

                if (this.pQDataRecordsField != null)
                {
                    this.pQDataRecordsField.Clear();
                    this.pQDataRecordsField = null;
                }

                if (this.pQSitesField != null)
                {
                    this.pQSitesField.Clear();
                    this.pQSitesField = null;
                }
            }
        }
        #endregion

        //-------------------------------------------------------------------------------
        /// <summary>
        /// PQInstrumentCollection.
        /// </summary>
        //-------------------------------------------------------------------------------
        private class PQInstrumentCollection : System.Collections.ObjectModel.Collection<PQInstrument>
        {
            PQData parentPQData;
            System.ComponentModel.PropertyChangedEventHandler ItemPropertiesChanged;

            public PQInstrumentCollection(PQData parentPQData)
            {
                this.parentPQData = parentPQData;
                ItemPropertiesChanged = new System.ComponentModel.PropertyChangedEventHandler(OnPropertiesChanged);
            }

            protected override void InsertItem(int index, PQInstrument item)
            {
                item.PropertyChanged += ItemPropertiesChanged;
                base.InsertItem(index, item);
                parentPQData.OnDataAdded(new PQDataChangedEventArgs(item, "PQInstrumentCollection"));
            }

            protected override void RemoveItem(int index)
            {
                this[index].PropertyChanged -= ItemPropertiesChanged;
                parentPQData.OnDataRemoved(new PQDataChangedEventArgs(this[index], "PQInstrumentCollection"));
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, PQInstrument item)
            {
                if (item == null)
                {
                    throw new System.ArgumentNullException("item");
                }

                this.RemoveAt(index);
                this.InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (this.Count != 0)
                {
                    this.RemoveAt(this.Count - 1);
                }
            }

            //-------------------------------------------------------------------------------
            /// <summary>
            /// PQData PropertiesChanged event.
            /// </summary>
            /// <param name="sender">object that sent the event.</param>
            /// <param name="e">EventArgs.</param>
            //-------------------------------------------------------------------------------
            private void OnPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (parentPQData != null)
                {
                    parentPQData.OnPropertiesChanged(new PQDataChangedEventArgs(sender, e.PropertyName));
                }
            }
            //-------------------------------------------------------------------------------
        }
        //-------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------
        /// <summary>
        /// PQRecordSettingsCollection.
        /// </summary>
        //-------------------------------------------------------------------------------
        private class PQRecordSettingsCollection : System.Collections.ObjectModel.Collection<PQRecordSetting>
        {
            PQData parentPQData;
            System.ComponentModel.PropertyChangedEventHandler ItemPropertiesChanged;

            public PQRecordSettingsCollection(PQData parentPQData)
            {
                this.parentPQData = parentPQData;
                ItemPropertiesChanged = new System.ComponentModel.PropertyChangedEventHandler(OnPropertiesChanged);
            }

            protected override void InsertItem(int index, PQRecordSetting item)
            {
                item.PropertyChanged += ItemPropertiesChanged;
                base.InsertItem(index, item);
                parentPQData.OnDataAdded(new PQDataChangedEventArgs(item, "PQRecordSettingsCollection"));
            }

            protected override void RemoveItem(int index)
            {
                this[index].PropertyChanged -= ItemPropertiesChanged;
                parentPQData.OnDataRemoved(new PQDataChangedEventArgs(this[index], "PQRecordSettingsCollection"));
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, PQRecordSetting item)
            {
                if (item == null)
                {
                    throw new System.ArgumentNullException("item");
                }

                this.RemoveAt(index);
                this.InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (this.Count != 0)
                {
                    this.RemoveAt(this.Count - 1);
                }
            }

            //-------------------------------------------------------------------------------
            /// <summary>
            /// PQData PropertiesChanged event.
            /// </summary>
            /// <param name="sender">object that sent the event.</param>
            /// <param name="e">EventArgs.</param>
            //-------------------------------------------------------------------------------
            private void OnPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (parentPQData != null)
                {
                    parentPQData.OnPropertiesChanged(new PQDataChangedEventArgs(sender, e.PropertyName));
                }
            }
            //-------------------------------------------------------------------------------
        }
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        /// <summary>
        /// PQSiteCollection.
        /// </summary>
        //-------------------------------------------------------------------------------
        private class PQSiteCollection : System.Collections.ObjectModel.Collection<PQSite>
        {
            private readonly PQData _parentPqData;

            public PQSiteCollection(PQData parentPqData)
            {
                _parentPqData = parentPqData;
            }

            protected override void InsertItem(int index, PQSite item)
            {
                item.ParentPQData = _parentPqData;
                item.PropertyChanged += OnPropertiesChanged;
                base.InsertItem(index, item);
                _parentPqData.OnDataAdded(new PQDataChangedEventArgs(item, "PQSiteCollection"));
            }

            protected override void RemoveItem(int index)
            {
                this[index].PropertyChanged -= OnPropertiesChanged;
                _parentPqData.OnDataRemoved(new PQDataChangedEventArgs(this[index], "PQSiteCollection"));

                if (this[index].ParentPQData == _parentPqData)
                {
                    this[index].ParentPQData = null;
                }

                base.RemoveItem(index);
            }

            protected override void SetItem(int index, PQSite item)
            {
                if (item == null)
                {
                    throw new System.ArgumentNullException("item");
                }

                this.RemoveAt(index);
                this.InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (this.Count != 0)
                {
                    this.RemoveAt(this.Count - 1);
                }
            }

            //-------------------------------------------------------------------------------
            /// <summary>
            /// PQData PropertiesChanged event.
            /// </summary>
            /// <param name="sender">object that sent the event.</param>
            /// <param name="e">EventArgs.</param>
            //-------------------------------------------------------------------------------
            private void OnPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (_parentPqData != null)
                {
                    _parentPqData.OnPropertiesChanged(new PQDataChangedEventArgs(sender, e.PropertyName));
                }
            }
            //-------------------------------------------------------------------------------
        }
        //-------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------
        /// <summary>
        /// PQDataRecordCollection.
        /// </summary>
        //-------------------------------------------------------------------------------
        private class PQDataSingleRecordCollection : System.Collections.ObjectModel.Collection<PQDataSingleRecord>
        {
            private readonly PQData _parentPqData;

            public PQDataSingleRecordCollection(PQData parentPqData)
            {
                _parentPqData = parentPqData;
            }

            protected override void InsertItem(int index, PQDataSingleRecord item)
            {
                if (item.ParentPQData != null)
                {
                    item.ParentPQData.PQDataRecords.Remove(item);
                }

                item.ParentPQData = _parentPqData;
                item.RecordPropertiesChanged += new EventHandler<PQDataChangedEventArgs>(OnPropertiesChanged);
                item.PropertyChanged += OnItemPropertyChanged;
                item.ViewSnaphots.SnapshotInserted += ViewSnaphots_SnapshotInserted;
                item.ViewSnaphots.SnapshotRemoved += ViewSnaphots_SnapshotRemoved;

                _parentPqData.MergeIdenticalSites(item);
                _parentPqData.AddSettingsIfNeeded(item.PQRecordProperties);

                base.InsertItem(index, item);
                _parentPqData.OnRecordAdded(new PQDataListChangedEventArgs(item, "PQDataSingleRecordCollection", index));

            }

            protected override void RemoveItem(int index)
            {
                this[index].RecordPropertiesChanged -= new EventHandler<PQDataChangedEventArgs>(OnPropertiesChanged);
                this[index].PropertyChanged -= OnItemPropertyChanged;
                this[index].ViewSnaphots.SnapshotInserted -= ViewSnaphots_SnapshotInserted;
                this[index].ViewSnaphots.SnapshotRemoved -= ViewSnaphots_SnapshotRemoved;
                _parentPqData.RemoveSettingsIfUnused(this[index].PQRecordProperties);

                _parentPqData.OnRecordRemoved(new PQDataListChangedEventArgs(this[index], "PQDataSingleRecordCollection", index));
                this[index].ParentPQData = null;

                base.RemoveItem(index);
            }

            private void ViewSnaphots_SnapshotRemoved(object sender, PQDataSingleRecord.ViewSnapshotEventArgs e)
            {
                if (_parentPqData != null)
                {
                    _parentPqData.OnViewSnapshotRemoved(e);
                }
            }

            private void ViewSnaphots_SnapshotInserted(object sender, PQDataSingleRecord.ViewSnapshotEventArgs e)
            {
                if (_parentPqData != null)
                {
                    _parentPqData.OnViewSnapshotInserted(e);
                }
            }

            protected override void SetItem(int index, PQDataSingleRecord item)
            {
                if (item == null)
                {
                    throw new System.ArgumentNullException("item");
                }

                this.RemoveAt(index);
                this.InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (this.Count != 0)
                {
                    this.RemoveAt(this.Count - 1);
                }
            }

            /// <summary>
            /// PQData PropertiesChanged event.
            /// </summary>
            /// <param name="sender">object that sent the event.</param>
            /// <param name="e">EventArgs.</param>
            private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (_parentPqData != null)
                {
                    _parentPqData.OnRecordDataChanged(new PQDataChangedEventArgs(sender, e.PropertyName));
                }
            }

            //-------------------------------------------------------------------------------
            /// <summary>
            /// This event is raised when PQData properties are changed in one of PQ data records.
            /// </summary>
            /// <param name="sender">object that sent the event.</param>
            /// <param name="e">PQDataChangedEventArgs.</param>
            //-------------------------------------------------------------------------------
            private void OnPropertiesChanged(object sender, PQDataChangedEventArgs e)
            {
                if (_parentPqData != null)
                {
                    _parentPqData.OnPropertiesChanged(e);
                }
            }
            //-------------------------------------------------------------------------------
        }
        //-------------------------------------------------------------------------------

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Events
        public event EventHandler<PQDataChangedEventArgs> DataAdded;
        internal virtual void OnDataAdded(PQDataChangedEventArgs e)
        {
            if (this.DataAdded != null)
                this.DataAdded(this, e);
        }

        public event EventHandler<PQDataChangedEventArgs> DataRemoved;
        internal virtual void OnDataRemoved(PQDataChangedEventArgs e)
        {
            if (this.DataRemoved != null)
                this.DataRemoved(this, e);
        }

        public event EventHandler<PQDataListChangedEventArgs> RecordAdded;
        internal virtual void OnRecordAdded(PQDataListChangedEventArgs e)
        {
            if (this.RecordAdded != null)
                this.RecordAdded(this, e);
        }

        public event EventHandler<PQDataListChangedEventArgs> RecordRemoved;
        internal virtual void OnRecordRemoved(PQDataListChangedEventArgs e)
        {
            if (this.RecordRemoved != null)
                this.RecordRemoved(this, e);
        }

        public event EventHandler<PQDataChangedEventArgs> PropertiesChanged;
        internal virtual void OnPropertiesChanged(PQDataChangedEventArgs e)
        {
            if (this.PropertiesChanged != null)
            {
                Log.DebugWriteLine(this, "OnPropertiesChanged");
                this.PropertiesChanged(this, e);
            }
        }

        //-------------------------------------------------------------------------------
        /// <summary>
        /// This event is raised when data inside of single record is modified.
        /// </summary>
        /// <created>15/3/2010</created>
        /// <param name="e">Sender is the data record which includes the changed property; ChangedPropertyName is the name of the property that was changed.</param>
        //-------------------------------------------------------------------------------
        public event EventHandler<PQDataChangedEventArgs> RecordDataChanged;
        protected virtual void OnRecordDataChanged(PQDataChangedEventArgs e)
        {
            if (this.RecordDataChanged != null)
                this.RecordDataChanged(this, e);
        }

        #region ViewSnapshotInserted event

        [Description("Raised when ViewSnapshotInserted.")]
        public event EventHandler<PQDataSingleRecord.ViewSnapshotEventArgs> ViewSnapshotInserted;

        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnViewSnapshotInserted(PQDataSingleRecord.ViewSnapshotEventArgs e)
        {
            var handler = ViewSnapshotInserted;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region ViewSnapshotRemoved event

        [Description("Raised when ViewSnapshotRemoved.")]
        public event EventHandler<PQDataSingleRecord.ViewSnapshotEventArgs> ViewSnapshotRemoved;

        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnViewSnapshotRemoved(PQDataSingleRecord.ViewSnapshotEventArgs e)
        {
            var handler = ViewSnapshotRemoved;
            if (handler != null) handler(this, e);
        }
        #endregion

        //-------------------------------------------------------------------------------

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlIgnore]
        public string FileName
        {
            get { return this.fileName; }
            set
            {
                this.fileName = value;
                this.OnFileNameChanged();
            }
        }
        private string fileName; 

        public event EventHandler FileNameChanged;
        protected void OnFileNameChanged()
        {
            if (this.FileNameChanged != null)
                this.FileNameChanged(this, null);
        }

        public string ID
        {
            get { return this.id; }
            set
            {
                id = value;
            }
        }

        public PQDataProperties PQDataProperties
        {
            get { return this.pQDataPropertiesField; }
            set
            {
                this.pQDataPropertiesField = value;
                this.RaisePropertyChanged("PQDataProperties");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public System.Collections.ObjectModel.Collection<PQSite> PQSites
        {
            get { return pQSitesField; }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public System.Collections.ObjectModel.Collection<PQInstrument> PQInstruments
        {
            get { return pQInstrumentsField; }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public System.Collections.ObjectModel.Collection<PQRecordSetting> PQRecordSettings
        {
            get
            {
                return pQRecordSettingsField;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public System.Collections.ObjectModel.Collection<PQDataSingleRecord> PQDataRecords
        {
            get { return pQDataRecordsField; }
        } 
        #endregion

        #region Functions
        //-------------------------------------------------------------------------------
        /// <summary>
        /// Remove unnecessary "Settings" items if it is referenced in less than two PQ Records.
        /// </summary>
        /// <param name="pQRecordProperties">PQRecordProperties.</param>
        //-------------------------------------------------------------------------------
        internal void RemoveSettingsIfUnused(PQRecordProperties pQRecordProperties)
        {
            if (this.PQSites == null || this.PQInstruments == null || this.PQRecordSettings == null || this.PQDataRecords == null)
            {
                return;
            }

            int countInstrument = 0;
            int countSetting = 0;

            foreach (PQDataSingleRecord singleRec in this.PQDataRecords)
            {
                if (singleRec.PQRecordProperties == null)
                {
                    continue;
                }

                if ((object)singleRec.PQRecordProperties.ActualInstrumentUsed == (object)pQRecordProperties.ActualInstrumentUsed)
                {
                    countInstrument++;
                }

                if ((object)singleRec.PQRecordProperties.ActualSettingsUsed == (object)pQRecordProperties.ActualSettingsUsed)
                {
                    countSetting++;
                }
            }

            if (countInstrument < 2)
            {
                this.PQInstruments.Remove(pQRecordProperties.ActualInstrumentUsed);
            }

            if (countSetting < 2)
            {
                this.PQRecordSettings.Remove(pQRecordProperties.ActualSettingsUsed);
            }
        }
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Add "Settings" item to PQData if it isn't already there.
        /// </summary>
        /// <param name="pQRecordProperties">PQRecordProperties.</param>
        //-------------------------------------------------------------------------------
        internal void AddSettingsIfNeeded(PQRecordProperties pQRecordProperties)
        {
            if ((pQRecordProperties.ActualSiteUsed.IsUnknown == false) && this.PQSites.Contains(pQRecordProperties.ActualSiteUsed) == false)
            {
                this.PQSites.Add(pQRecordProperties.ActualSiteUsed);
            }

            if (pQRecordProperties.ActualSettingsUsed.IsUnknown == false && this.PQRecordSettings.Contains(pQRecordProperties.ActualSettingsUsed) == false)
            {
                this.PQRecordSettings.Add(pQRecordProperties.ActualSettingsUsed);
            }

            if (pQRecordProperties.ActualInstrumentUsed.IsUnknown == false && this.PQInstruments.Contains(pQRecordProperties.ActualInstrumentUsed) == false)
            {
                this.PQInstruments.Add(pQRecordProperties.ActualInstrumentUsed);
            }
        }



        //-------------------------------------------------------------------------------
        /// <summary>
        /// Finds duplicate element and returns it or add newDefinition to myDefinitions.
        /// </summary>
        /// <param name="newDefinition">element to find similar to.</param>
        /// <param name="myDefinitions">array to search similar element in.</param>
        /// <returns>new or found equal element.</returns>
        //-------------------------------------------------------------------------------
        private T FindOrAddToList<T>(T newDefinition, System.Collections.ObjectModel.Collection<T> myDefinitions)
        {
            IPQRecordDefinition newD = newDefinition as IPQRecordDefinition;

            if (newDefinition != null && myDefinitions != null)
            {
                foreach (var d in myDefinitions)
                {
                    if (newD.IsSameDefinitionAs(d))
                    {
                        return d;
                    }
                }
            }

            myDefinitions.Add(newDefinition);
            return newDefinition;
        }
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Finds "identical" objects that are copies of items in new PQData
        /// and replaces the duplicate items.
        /// </summary>
        /// <param name="newPQData">New PQData.</param>
        //-------------------------------------------------------------------------------
        public void MergeIdenticalDefinitions(PQData newPQData)
        {
            foreach (var pqDataSingleRecord in newPQData.PQDataRecords)
            {
                foreach (var pqInstrument in this.PQInstruments)
                {
                    if (pqInstrument.IsSameDefinitionAs(pqDataSingleRecord.PQRecordProperties.ActualInstrumentUsed))
                    {
                        pqDataSingleRecord.PQRecordProperties.ActualInstrumentUsed = pqInstrument;
                        break;
                    }
                }

                foreach (var pqRecordSetting in this.PQRecordSettings)
                {
                    if (pqRecordSetting.IsSameDefinitionAs(pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed))
                    {
                        pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed = pqRecordSetting;
                        break;
                    }
                }

                foreach (var pqSite in this.PQSites)
                {
                    if (pqSite.IsSameDefinitionAs(pqDataSingleRecord.PQRecordProperties.ActualSiteUsed))
                    {
                        pqDataSingleRecord.PQRecordProperties.ActualSiteUsed = pqSite;
                        break;
                    }
                }
            }
        }
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        /// <summary>
        /// If PQSite already exists in new PQData we replace new one with the old one.
        /// </summary>
        /// <created>17/02/2011</created>
        /// <param name="singleRec">PQDataSingleRecord object..</param>
        //-------------------------------------------------------------------------------
        private void MergeIdenticalSites(PQDataSingleRecord singleRec)
        {
            for (int i = 0; i < this.PQSites.Count; i++)
            {
                var pqSite = this.PQSites[i];
                if (pqSite.ID == singleRec.PQRecordProperties.ActualSiteUsed.ID)
                {
                    singleRec.PQRecordProperties.ActualSiteUsed = pqSite;
                    return;
                }
            }
        }
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        /// <summary>
        /// If PQRecordSettings already exists in new PQData we replace new one with the old one.
        /// </summary>
        /// <created>17/02/2011</created>
        /// <param name="singleRec">PQDataSingleRecord object..</param>
        //-------------------------------------------------------------------------------
        private void MergeIdenticalRecordSettings(PQDataSingleRecord singleRec)
        {
            for (int i = 0; i < this.PQRecordSettings.Count; i++)
            {
                var pqRecordSetting = this.PQRecordSettings[i];
                if (pqRecordSetting.IsSameDefinitionAs(singleRec.PQRecordProperties.ActualSettingsUsed))
                {
                    singleRec.PQRecordProperties.ActualSettingsUsed = pqRecordSetting;
                    return;
                }
            }
        }
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        /// <summary>
        /// If Instrument already exists in new PQData we replace new one with the old one.
        /// </summary>
        /// <created>17/02/2011</created>
        /// <param name="singleRec">PQDataSingleRecord object..</param>
        //-------------------------------------------------------------------------------
        private void MergeIdenticalInstruments(PQDataSingleRecord singleRec)
        {
            for (int i = 0; i < this.PQInstruments.Count; i++)
            {
                var pqInstrument = this.PQInstruments[i];
                if (pqInstrument.IsSameDefinitionAs(singleRec.PQRecordProperties.ActualInstrumentUsed))
                {
                    singleRec.PQRecordProperties.ActualInstrumentUsed = pqInstrument;
                    return;
                }
            }
        }
        //-------------------------------------------------------------------------------
        #endregion

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Compare this and another PQData for equal
        /// </summary>
        /// <created>02/05/2011</created>
        /// <param name="obj">a reference to the object to be compared.</param>
        /// <returns>true if this and obj are equal</returns>
        //-------------------------------------------------------------------------------
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                var other = obj as PQData;

                if (other != null)
                {
                    if (this.FileName != other.FileName)
                    {
                        return false;
                    }

                    if (this.ID != other.ID)
                    {
                        return false;
                    }

                    if ((!Object.ReferenceEquals(this.PQDataProperties, other.PQDataProperties)) &&
                        ((this.PQDataProperties != null) && (!this.PQDataProperties.Equals(other.PQDataProperties))))
                    {
                        return false;
                    }

                    if (this.PQSites != null)
                    {
                        if (this.PQSites.Count != other.PQSites.Count)
                        {
                            return false;
                        }

                        int count = PQSites.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQSites[i], other.PQSites[i])) &&
                               ((this.PQSites[i] != null) && (!this.PQSites[i].Equals(other.PQSites[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    if (this.PQInstruments != null)
                    {
                        if (this.PQInstruments.Count != other.PQInstruments.Count)
                        {
                            return false;
                        }

                        int count = this.PQInstruments.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQInstruments[i], other.PQInstruments[i])) &&
                               ((this.PQInstruments[i] != null) && (!this.PQInstruments[i].Equals(other.PQInstruments[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    if (this.PQRecordSettings != null)
                    {
                        if (this.PQRecordSettings.Count != other.PQRecordSettings.Count)
                        {
                            return false;
                        }

                        int count = this.PQRecordSettings.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQRecordSettings[i], other.PQRecordSettings[i])) &&
                                ((this.PQRecordSettings[i] != null) && (!this.PQRecordSettings[i].Equals(other.PQRecordSettings[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    if (this.PQDataRecords != null)
                    {
                        if (this.PQDataRecords.Count != other.PQDataRecords.Count)
                        {
                            return false;
                        }

                        int count = this.PQDataRecords.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQDataRecords[i], other.PQDataRecords[i])) &&
                                ((this.PQDataRecords[i] != null) && (!this.PQDataRecords[i].Equals(other.PQDataRecords[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
            }

            return base.Equals(obj);
        }

        //-------------------------------------------------------------------------------
        /// <summary>
        /// GetHashCode method.
        /// </summary>
        /// <returns>Hash code.</returns>
        //-------------------------------------------------------------------------------
        public override int GetHashCode()
        {
            if (ID != null)
            {
                return ID.GetHashCode();
            }

            return base.GetHashCode();
        }

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Create and return deep uniqe copy of this
        /// </summary>
        /// <created>02/05/2011</created>
        /// <returns>Deep copy of this</returns>
        //-------------------------------------------------------------------------------
        public PQData GetUniqueDeepCopy()
        {
            var copy = new PQData();

            copy.FileName = this.FileName;
            copy.ID = Guid.NewGuid().ToString();

            if (this.PQDataProperties != null)
            {
                copy.PQDataProperties = this.PQDataProperties.GetUniqueDeepCopy();
            }

            if (this.PQSites != null)
            {
                foreach (PQSite current in this.PQSites)
                {
                    copy.PQSites.Add(current.GetUniqueDeepCopy());
                }
            }

            if (this.PQInstruments != null)
            {
                foreach (PQInstrument current in this.PQInstruments)
                {
                    copy.PQInstruments.Add(current.GetUniqueDeepCopy());
                }
            }

            if (this.PQRecordSettings != null)
            {
                foreach (PQRecordSetting current in this.PQRecordSettings)
                {
                    copy.PQRecordSettings.Add(current.GetUniqueDeepCopy());
                }
            }

            if (this.PQDataRecords != null)
            {
                foreach (PQDataSingleRecord current in this.PQDataRecords)
                {
                    copy.PQDataRecords.Add(current.GetUniqueDeepCopy());
                }
            }

            return copy;
        }

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Compare this with another PQData object if they are deep copies
        /// of each other but have different references.
        /// </summary>
        /// <created>02/05/2011</created>
        /// <param name="obj">the other PQData object to be compared</param>
        /// <returns>true if this and obj are deep equal, but not reference equal</returns>
        //-------------------------------------------------------------------------------
        public bool IsDeepCopyOf(PQData obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                var other = obj as PQData;

                if (other != null)
                {
                    if (this.FileName != other.FileName)
                    {
                        return false;
                    }

                    if ((!Object.ReferenceEquals(this.PQDataProperties, other.PQDataProperties)) &&
                        ((this.PQDataProperties != null) && (!this.PQDataProperties.IsDeepCopyOf(other.PQDataProperties))))
                    {
                        return false;
                    }

                    if (this.PQSites != null)
                    {
                        if (this.PQSites.Count != other.PQSites.Count)
                        {
                            return false;
                        }

                        int count = PQSites.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQSites[i], other.PQSites[i])) &&
                               ((this.PQSites[i] != null) && (!this.PQSites[i].IsDeepCopyOf(other.PQSites[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    if (this.PQInstruments != null)
                    {
                        if (this.PQInstruments.Count != other.PQInstruments.Count)
                        {
                            return false;
                        }

                        int count = this.PQInstruments.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQInstruments[i], other.PQInstruments[i])) &&
                               ((this.PQInstruments[i] != null) && (!this.PQInstruments[i].IsDeepCopyOf(other.PQInstruments[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    if (this.PQRecordSettings != null)
                    {
                        if (this.PQRecordSettings.Count != other.PQRecordSettings.Count)
                        {
                            return false;
                        }

                        int count = this.PQRecordSettings.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQRecordSettings[i], other.PQRecordSettings[i])) &&
                                ((this.PQRecordSettings[i] != null) && (!this.PQRecordSettings[i].IsDeepCopyOf(other.PQRecordSettings[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    if (this.PQDataRecords != null)
                    {
                        if (this.PQDataRecords.Count != other.PQDataRecords.Count)
                        {
                            return false;
                        }

                        int count = this.PQDataRecords.Count;
                        for (int i = 0; i < count; ++i)
                        {
                            if ((!Object.ReferenceEquals(this.PQDataRecords[i], other.PQDataRecords[i])) &&
                                ((this.PQDataRecords[i] != null) && (!this.PQDataRecords[i].IsDeepCopyOf(other.PQDataRecords[i]))))
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() => this.GetUniqueDeepCopy();
        
        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => this.IsDeepCopyOf(other as PQData);

        [XmlIgnore]
        public PQType PQType
        {
            get => PQType.PQData;
        }
        //-------------------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------------
}
