using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.GeneralRecord
{
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALDPFim : EntityBase<FUNDAMENTALDPFim>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALDPFcp : EntityBase<FUNDAMENTALDPFcp>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALDPFcm : EntityBase<FUNDAMENTALDPFcm>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALPp_p : EntityBase<FUNDAMENTALPp_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALPm_p : EntityBase<FUNDAMENTALPm_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALQip_p : EntityBase<FUNDAMENTALQip_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALQim_p : EntityBase<FUNDAMENTALQim_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALQcp_p : EntityBase<FUNDAMENTALQcp_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALQcm_p : EntityBase<FUNDAMENTALQcm_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALSP : EntityBase<FUNDAMENTALSP>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALSU : EntityBase<FUNDAMENTALSU>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALLU : EntityBase<FUNDAMENTALLU>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALPFip_p : EntityBase<FUNDAMENTALPFip_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALPFim_p : EntityBase<FUNDAMENTALPFim_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALPFcp_p : EntityBase<FUNDAMENTALPFcp_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FUNDAMENTALPFcm_p : EntityBase<FUNDAMENTALPFcm_p>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string minField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string maxField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string avgAField;

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string min
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string max
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=2)]
        public string avg
        {
            get;
            set;
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string avgA
        {
            get;
            set;
        }
    }
}
