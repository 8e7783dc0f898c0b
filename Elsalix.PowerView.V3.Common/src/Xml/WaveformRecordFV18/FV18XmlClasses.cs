using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18 {
    using System.Xml.Serialization;
    using System.IO;
    using System;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectFILE_HEADER : IProjectFILE_HEADER {

    private string fILE_VERSIONField;

    private string fILE_TYPEField;

    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FILE_VERSION {
        get {
            return this.fILE_VERSIONField;
        }
        set {
            this.fILE_VERSIONField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FILE_TYPE {
        get {
            return this.fILE_TYPEField;
        }
        set {
            this.fILE_TYPEField = value;
        }
    }

        private static XmlSerializer serializer;

        #region HelperMethods
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(ProjectFILE_HEADER));
                }
                return serializer;
            }
        }

        public virtual string Serialize()
        {
            StreamReader reader = null;
            MemoryStream stream = null;

            try
            {
                stream = new MemoryStream();
                Serializer.Serialize(stream, this);
                stream.Seek(0, SeekOrigin.Begin);

                reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();

                if (stream != null)
                    stream.Dispose();
            }
        }

        public static bool Deserialize(string xml, out ProjectFILE_HEADER obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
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

        public static bool Deserialize(string xml, out ProjectFILE_HEADER obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static ProjectFILE_HEADER Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((ProjectFILE_HEADER)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }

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
            StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize();

                FileInfo xmlFile = new FileInfo(fileName);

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

        public static bool LoadFromFile(string fileName, out ProjectFILE_HEADER obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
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

        public static bool LoadFromFile(string fileName, out ProjectFILE_HEADER obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static ProjectFILE_HEADER LoadFromFile(string fileName)
        {
            FileStream file = null;
            StreamReader sr = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(file);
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTSRESULTSSYMIO : IProjectRECORDSRECORD_RESULTSRESULTSSYSM
    {

        private string aField;

        private string phaseField;

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
public string A {
    get {
        return this.aField;
    }
    set {
        this.aField = value;
    }
}

/// <remarks/>
[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
public string phase {
    get {
        return this.phaseField;
    }
    set {
        this.phaseField = value;
    }
}

        private static XmlSerializer serializer;

        #region HelperMethods
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(ProjectRECORDSRECORD_RESULTSRESULTSSYMIO));
                }
                return serializer;
            }
        }

        public virtual string Serialize()
        {
            StreamReader reader = null;
            MemoryStream stream = null;

            try
            {
                stream = new MemoryStream();
                Serializer.Serialize(stream, this);
                stream.Seek(0, SeekOrigin.Begin);

                reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();

                if (stream != null)
                    stream.Dispose();
            }
        }

        public static bool Deserialize(string xml, out ProjectRECORDSRECORD_RESULTSRESULTSSYMIO obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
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

        public static bool Deserialize(string xml, out ProjectRECORDSRECORD_RESULTSRESULTSSYMIO obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static ProjectRECORDSRECORD_RESULTSRESULTSSYMIO Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((ProjectRECORDSRECORD_RESULTSRESULTSSYMIO)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }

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
            StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize();

                FileInfo xmlFile = new FileInfo(fileName);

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

        public static bool LoadFromFile(string fileName, out ProjectRECORDSRECORD_RESULTSRESULTSSYMIO obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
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

        public static bool LoadFromFile(string fileName, out ProjectRECORDSRECORD_RESULTSRESULTSSYMIO obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static ProjectRECORDSRECORD_RESULTSRESULTSSYMIO LoadFromFile(string fileName)
        {
            FileStream file = null;
            StreamReader sr = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(file);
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
    }
}
#pragma warning restore 1591
