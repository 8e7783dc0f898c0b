using Elsalix.PowerView.V3.Common.Xml.Settings;
using ProjectUIF_PARAMSINSTRUMENT_CAL = Elsalix.PowerView.V3.Common.Xml.EventsRecord.ProjectUIF_PARAMSINSTRUMENT_CAL;
namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMS
    {
        
        private string cONNECTIONField;
        
        private string sYNCHRONIZATIONField;
        
        private string sYSTEM_FREQUENCYField;
        
        private string nOMINAL_VOLTAGEField;
        
        private string vOLTAGE_RATIOField;
        
        private string tRIKOT_STAR_FACTOR_IDField;
        
        private string uN_RANGEField;
        
        private string sWELLField;
        
        private string dIPField;
        
        private string iNTERRUPTField;
        
        private string rVC_THRESHOLDField;
        
        private string cAPTURE_EVENTSField;
        
        private string cAPTURE_ALARMSField;
        
        private string rANGE_IField;
        
        private string rANGE_INField;
        
        private string rANGE_ISField;
        
        private string rANGE_USField;
        
        private string cLOCK_TYPEField;
        
        private string rand_markField;
        
        private ProjectUIF_PARAMSCLAMP_PH1[] cLAMP_PH1Field;
        
        private ProjectUIF_PARAMSCLAMP_PH2[] cLAMP_PH2Field;
        
        private ProjectUIF_PARAMSCLAMP_PH3[] cLAMP_PH3Field;
        
        private ProjectUIF_PARAMSCLAMP_N[] cLAMP_NField;
        
        private ProjectUIF_PARAMSALARMS[] aLARMSField;
        
        private ProjectUIF_PARAMSSIGNALING[] sIGNALINGField;
        
        private ProjectUIF_PARAMSRECORD_PARAMS[] rECORD_PARAMSField;
        
        private ProjectUIF_PARAMSWAVE_RECORD_PARAMS[] wAVE_RECORD_PARAMSField;
        
        private ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS[] tRANSIENTS_RECORD_PARAMSField;
        
        private ProjectUIF_PARAMSINSTRUMENT_DATA[] iNSTRUMENT_DATAField;
        
        private ProjectUIF_PARAMSINSTRUMENT_CAL[] iNSTRUMENT_CALField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONNECTION
        {
            get
            {
                return this.cONNECTIONField;
            }
            set
            {
                this.cONNECTIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYNCHRONIZATION
        {
            get
            {
                return this.sYNCHRONIZATIONField;
            }
            set
            {
                this.sYNCHRONIZATIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYSTEM_FREQUENCY
        {
            get
            {
                return this.sYSTEM_FREQUENCYField;
            }
            set
            {
                this.sYSTEM_FREQUENCYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NOMINAL_VOLTAGE
        {
            get
            {
                return this.nOMINAL_VOLTAGEField;
            }
            set
            {
                this.nOMINAL_VOLTAGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VOLTAGE_RATIO
        {
            get
            {
                return this.vOLTAGE_RATIOField;
            }
            set
            {
                this.vOLTAGE_RATIOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIKOT_STAR_FACTOR_ID
        {
            get
            {
                return this.tRIKOT_STAR_FACTOR_IDField;
            }
            set
            {
                this.tRIKOT_STAR_FACTOR_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UN_RANGE
        {
            get
            {
                return this.uN_RANGEField;
            }
            set
            {
                this.uN_RANGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SWELL
        {
            get
            {
                return this.sWELLField;
            }
            set
            {
                this.sWELLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIP
        {
            get
            {
                return this.dIPField;
            }
            set
            {
                this.dIPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERRUPT
        {
            get
            {
                return this.iNTERRUPTField;
            }
            set
            {
                this.iNTERRUPTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RVC_THRESHOLD
        {
            get
            {
                return this.rVC_THRESHOLDField;
            }
            set
            {
                this.rVC_THRESHOLDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_EVENTS
        {
            get
            {
                return this.cAPTURE_EVENTSField;
            }
            set
            {
                this.cAPTURE_EVENTSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_ALARMS
        {
            get
            {
                return this.cAPTURE_ALARMSField;
            }
            set
            {
                this.cAPTURE_ALARMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_I
        {
            get
            {
                return this.rANGE_IField;
            }
            set
            {
                this.rANGE_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IN
        {
            get
            {
                return this.rANGE_INField;
            }
            set
            {
                this.rANGE_INField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IS
        {
            get
            {
                return this.rANGE_ISField;
            }
            set
            {
                this.rANGE_ISField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_US
        {
            get
            {
                return this.rANGE_USField;
            }
            set
            {
                this.rANGE_USField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLOCK_TYPE
        {
            get
            {
                return this.cLOCK_TYPEField;
            }
            set
            {
                this.cLOCK_TYPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rand_mark
        {
            get
            {
                return this.rand_markField;
            }
            set
            {
                this.rand_markField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSCLAMP_PH1[] CLAMP_PH1
        {
            get
            {
                return this.cLAMP_PH1Field;
            }
            set
            {
                this.cLAMP_PH1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSCLAMP_PH2[] CLAMP_PH2
        {
            get
            {
                return this.cLAMP_PH2Field;
            }
            set
            {
                this.cLAMP_PH2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH3", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSCLAMP_PH3[] CLAMP_PH3
        {
            get
            {
                return this.cLAMP_PH3Field;
            }
            set
            {
                this.cLAMP_PH3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CLAMP_N", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSCLAMP_N[] CLAMP_N
        {
            get
            {
                return this.cLAMP_NField;
            }
            set
            {
                this.cLAMP_NField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ALARMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSALARMS[] ALARMS
        {
            get
            {
                return this.aLARMSField;
            }
            set
            {
                this.aLARMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SIGNALING", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSSIGNALING[] SIGNALING
        {
            get
            {
                return this.sIGNALINGField;
            }
            set
            {
                this.sIGNALINGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMS[] RECORD_PARAMS
        {
            get
            {
                return this.rECORD_PARAMSField;
            }
            set
            {
                this.rECORD_PARAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WAVE_RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSWAVE_RECORD_PARAMS[] WAVE_RECORD_PARAMS
        {
            get
            {
                return this.wAVE_RECORD_PARAMSField;
            }
            set
            {
                this.wAVE_RECORD_PARAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TRANSIENTS_RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS[] TRANSIENTS_RECORD_PARAMS
        {
            get
            {
                return this.tRANSIENTS_RECORD_PARAMSField;
            }
            set
            {
                this.tRANSIENTS_RECORD_PARAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("INSTRUMENT_DATA", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSINSTRUMENT_DATA[] INSTRUMENT_DATA
        {
            get
            {
                return this.iNSTRUMENT_DATAField;
            }
            set
            {
                this.iNSTRUMENT_DATAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("INSTRUMENT_CAL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSINSTRUMENT_CAL[] INSTRUMENT_CAL
        {
            get
            {
                return this.iNSTRUMENT_CALField;
            }
            set
            {
                this.iNSTRUMENT_CALField = value;
            }
        }

        #region Serialization/Deserialization
        /// <summary>
        /// Serializes current ProjectUIF_PARAMS object into an XML document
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
        /// Deserializes workflow markup into an ProjectUIF_PARAMS object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output ProjectUIF_PARAMS object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out ProjectUIF_PARAMS obj, out System.Exception exception)
        {
            exception = null;
            obj = default(ProjectUIF_PARAMS);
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

        public static bool Deserialize(string xml, out ProjectUIF_PARAMS obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static ProjectUIF_PARAMS Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((ProjectUIF_PARAMS)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }
        
        
        /// <summary>
        /// Serializes current ProjectUIF_PARAMS object into file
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
        /// Deserializes xml markup from file into an ProjectUIF_PARAMS object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output ProjectUIF_PARAMS object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out ProjectUIF_PARAMS obj, out System.Exception exception)
        {
            exception = null;
            obj = default(ProjectUIF_PARAMS);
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

        public static bool LoadFromFile(string fileName, out ProjectUIF_PARAMS obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static ProjectUIF_PARAMS LoadFromFile(string fileName)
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
        /// Gets an XmlSerializer to serialize this ProjectUIF_PARAMS object
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(ProjectUIF_PARAMS));
                }
                return serializer;
            }
        }
        #endregion
    }
}
