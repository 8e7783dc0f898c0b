namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectRECORDSRECORD_RESULTSN : IProjectRECORDSRECORD_RESULTS
    {
        
        private string ulField;
        
        private string tHD_UField;
        
        private string tHD_U_PRField;
        
        private string cF_UField;
        
        private string pEAK_UField;
        
        private string mAX12_UField;
        
        private string mIN12_UField;
        
        private string pHASE_UField;
        
        private string ilField;
        
        private string tHD_IField;
        
        private string tHD_I_PRField;
        
        private string cF_IField;
        
        private string pEAK_IField;
        
        private string mAX12_IField;
        
        private string mIN12_IField;
        
        private string pHASE_IField;
        
        private string f_samplField;
        
        private string f_200msField;
        
        private string f_10sField;
        
        private v[] sCOPE_UField;
        
        private v[] sCOPE_IField;
        
        private POWER_ENERGY pOWER_ENERGYField;
        
        private POWER_ENERGY_CURRENT pOWER_ENERGY_CURRENTField;
        
        private POWER_ENERGY_LAST pOWER_ENERGY_LASTField;
        
        private v[] hARM_UField;
        
        private v[] hARM_IField;
        
        private v[] iNTER_HARM_UField;
        
        private v[] iNTER_HARM_IField;
        
        private FLICKER[] fLICKERField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UL
        {
            get
            {
                return this.ulField;
            }
            set
            {
                this.ulField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_U
        {
            get
            {
                return this.tHD_UField;
            }
            set
            {
                this.tHD_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_U_PR
        {
            get
            {
                return this.tHD_U_PRField;
            }
            set
            {
                this.tHD_U_PRField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CF_U
        {
            get
            {
                return this.cF_UField;
            }
            set
            {
                this.cF_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PEAK_U
        {
            get
            {
                return this.pEAK_UField;
            }
            set
            {
                this.pEAK_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX12_U
        {
            get
            {
                return this.mAX12_UField;
            }
            set
            {
                this.mAX12_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN12_U
        {
            get
            {
                return this.mIN12_UField;
            }
            set
            {
                this.mIN12_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PHASE_U
        {
            get
            {
                return this.pHASE_UField;
            }
            set
            {
                this.pHASE_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IL
        {
            get
            {
                return this.ilField;
            }
            set
            {
                this.ilField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_I
        {
            get
            {
                return this.tHD_IField;
            }
            set
            {
                this.tHD_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_I_PR
        {
            get
            {
                return this.tHD_I_PRField;
            }
            set
            {
                this.tHD_I_PRField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CF_I
        {
            get
            {
                return this.cF_IField;
            }
            set
            {
                this.cF_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PEAK_I
        {
            get
            {
                return this.pEAK_IField;
            }
            set
            {
                this.pEAK_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX12_I
        {
            get
            {
                return this.mAX12_IField;
            }
            set
            {
                this.mAX12_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN12_I
        {
            get
            {
                return this.mIN12_IField;
            }
            set
            {
                this.mIN12_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PHASE_I
        {
            get
            {
                return this.pHASE_IField;
            }
            set
            {
                this.pHASE_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_sampl
        {
            get
            {
                return this.f_samplField;
            }
            set
            {
                this.f_samplField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_200ms
        {
            get
            {
                return this.f_200msField;
            }
            set
            {
                this.f_200msField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_10s
        {
            get
            {
                return this.f_10sField;
            }
            set
            {
                this.f_10sField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] SCOPE_U
        {
            get
            {
                return this.sCOPE_UField;
            }
            set
            {
                this.sCOPE_UField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] SCOPE_I
        {
            get
            {
                return this.sCOPE_IField;
            }
            set
            {
                this.sCOPE_IField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY")]
        public POWER_ENERGY POWER_ENERGY
        {
            get
            {
                return this.pOWER_ENERGYField;
            }
            set
            {
                this.pOWER_ENERGYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY_CURRENT")]
        public POWER_ENERGY_CURRENT POWER_ENERGY_CURRENT
        {
            get
            {
                return this.pOWER_ENERGY_CURRENTField;
            }
            set
            {
                this.pOWER_ENERGY_CURRENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY_LAST")]
        public POWER_ENERGY_LAST POWER_ENERGY_LAST
        {
            get
            {
                return this.pOWER_ENERGY_LASTField;
            }
            set
            {
                this.pOWER_ENERGY_LASTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] HARM_U
        {
            get
            {
                return this.hARM_UField;
            }
            set
            {
                this.hARM_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] HARM_I
        {
            get
            {
                return this.hARM_IField;
            }
            set
            {
                this.hARM_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] INTER_HARM_U
        {
            get
            {
                return this.iNTER_HARM_UField;
            }
            set
            {
                this.iNTER_HARM_UField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] INTER_HARM_I
        {
            get
            {
                return this.iNTER_HARM_IField;
            }
            set
            {
                this.iNTER_HARM_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FLICKER")]
        public FLICKER[] FLICKER
        {
            get
            {
                return this.fLICKERField;
            }
            set
            {
                this.fLICKERField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public tgF tgF { get; set; }

        #region Serialization/Deserialization
        /// <summary>
        /// Serializes current ProjectRECORDSRECORD_RESULTSN object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Dispose();

                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Deserializes workflow markup into an ProjectRECORDSRECORD_RESULTSN object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output ProjectRECORDSRECORD_RESULTSN object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out ProjectRECORDSRECORD_RESULTSN obj, out System.Exception exception)
        {
            exception = null;
            obj = default(ProjectRECORDSRECORD_RESULTSN);
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out ProjectRECORDSRECORD_RESULTSN obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static ProjectRECORDSRECORD_RESULTSN Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((ProjectRECORDSRECORD_RESULTSN)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }
        
        
        /// <summary>
        /// Serializes current ProjectRECORDSRECORD_RESULTSN object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e)
            {
                exception = e;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            System.IO.StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }

        /// <summary>
        /// Deserializes xml markup from file into an ProjectRECORDSRECORD_RESULTSN object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output ProjectRECORDSRECORD_RESULTSN object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out ProjectRECORDSRECORD_RESULTSN obj, out System.Exception exception)
        {
            exception = null;
            obj = default(ProjectRECORDSRECORD_RESULTSN);
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out ProjectRECORDSRECORD_RESULTSN obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static ProjectRECORDSRECORD_RESULTSN LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally
            {
                if (file != null)
                    file.Dispose();
                    
                if (sr != null)
                    sr.Dispose();
            }
        }
        #endregion
        
        #region Helpers
        /// <summary>
        /// Gets an XmlSerializer to serialize this ProjectRECORDSRECORD_RESULTSN object
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(ProjectRECORDSRECORD_RESULTSN));
                }
                return serializer;
            }
        }
        #endregion
    }
}
