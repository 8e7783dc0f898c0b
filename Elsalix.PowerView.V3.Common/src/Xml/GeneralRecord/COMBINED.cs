namespace Elsalix.PowerView.V3.Common.Xml.GeneralRecord
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class COMBINED : EntityBase<COMBINED>
    {

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Pp> ppField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Pm> pmField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Qip> qipField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Qim> qimField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Qcp> qcpField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Qcm> qcmField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<S> sField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFip> pFipField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFim> pFimField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFcp> pFcpField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFcm> pFcmField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDSV> svField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Se> seField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFip_e> pFip_eField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFim_e> pFim_eField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFcp_e> pFcp_eField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFcm_e> pFcm_eField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFip_v> pFip_vField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFim_v> pFim_vField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFcp_v> pFcp_vField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<COMBINEDPFcm_v> pFcm_vField;

        public COMBINED() :
            base()
        {
            this.pFcm_vField = new System.Collections.Generic.List<COMBINEDPFcm_v>();
            this.pFcp_vField = new System.Collections.Generic.List<COMBINEDPFcp_v>();
            this.pFim_vField = new System.Collections.Generic.List<COMBINEDPFim_v>();
            this.pFip_vField = new System.Collections.Generic.List<COMBINEDPFip_v>();
            this.pFcm_eField = new System.Collections.Generic.List<COMBINEDPFcm_e>();
            this.pFcp_eField = new System.Collections.Generic.List<COMBINEDPFcp_e>();
            this.pFim_eField = new System.Collections.Generic.List<COMBINEDPFim_e>();
            this.pFip_eField = new System.Collections.Generic.List<COMBINEDPFip_e>();
            this.seField = new System.Collections.Generic.List<Se>();
            this.svField = new System.Collections.Generic.List<COMBINEDSV>();
            this.pFcmField = new System.Collections.Generic.List<COMBINEDPFcm>();
            this.pFcpField = new System.Collections.Generic.List<COMBINEDPFcp>();
            this.pFimField = new System.Collections.Generic.List<COMBINEDPFim>();
            this.pFipField = new System.Collections.Generic.List<COMBINEDPFip>();
            this.sField = new System.Collections.Generic.List<S>();
            this.qcmField = new System.Collections.Generic.List<Qcm>();
            this.qcpField = new System.Collections.Generic.List<Qcp>();
            this.qimField = new System.Collections.Generic.List<Qim>();
            this.qipField = new System.Collections.Generic.List<Qip>();
            this.pmField = new System.Collections.Generic.List<Pm>();
            this.ppField = new System.Collections.Generic.List<Pp>();

        }

        [System.Xml.Serialization.XmlElementAttribute("Pp", Order = 0)]
        public System.Collections.Generic.List<Pp> Pp
        {
            get
            {
                return this.ppField;
            }
            set
            {
                this.ppField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Pm", Order = 1)]
        public System.Collections.Generic.List<Pm> Pm
        {
            get
            {
                return this.pmField;
            }
            set
            {
                this.pmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qip", Order = 2)]
        public System.Collections.Generic.List<Qip> Qip
        {
            get
            {
                return this.qipField;
            }
            set
            {
                this.qipField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qim", Order = 3)]
        public System.Collections.Generic.List<Qim> Qim
        {
            get
            {
                return this.qimField;
            }
            set
            {
                this.qimField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qcp", Order = 4)]
        public System.Collections.Generic.List<Qcp> Qcp
        {
            get
            {
                return this.qcpField;
            }
            set
            {
                this.qcpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qcm", Order = 5)]
        public System.Collections.Generic.List<Qcm> Qcm
        {
            get
            {
                return this.qcmField;
            }
            set
            {
                this.qcmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("S", Order = 6)]
        public System.Collections.Generic.List<S> S
        {
            get
            {
                return this.sField;
            }
            set
            {
                this.sField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFip", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 7)]
        public System.Collections.Generic.List<COMBINEDPFip> PFip
        {
            get
            {
                return this.pFipField;
            }
            set
            {
                this.pFipField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFim", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 8)]
        public System.Collections.Generic.List<COMBINEDPFim> PFim
        {
            get
            {
                return this.pFimField;
            }
            set
            {
                this.pFimField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 9)]
        public System.Collections.Generic.List<COMBINEDPFcp> PFcp
        {
            get
            {
                return this.pFcpField;
            }
            set
            {
                this.pFcpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcm", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 10)]
        public System.Collections.Generic.List<COMBINEDPFcm> PFcm
        {
            get
            {
                return this.pFcmField;
            }
            set
            {
                this.pFcmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sv", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 11)]
        public System.Collections.Generic.List<COMBINEDSV> Sv
        {
            get
            {
                return this.svField;
            }
            set
            {
                this.svField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Se", Order = 12)]
        public System.Collections.Generic.List<Se> Se
        {
            get
            {
                return this.seField;
            }
            set
            {
                this.seField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFip_e", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 13)]
        public System.Collections.Generic.List<COMBINEDPFip_e> PFip_e
        {
            get
            {
                return this.pFip_eField;
            }
            set
            {
                this.pFip_eField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFim_e", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 14)]
        public System.Collections.Generic.List<COMBINEDPFim_e> PFim_e
        {
            get
            {
                return this.pFim_eField;
            }
            set
            {
                this.pFim_eField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcp_e", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 15)]
        public System.Collections.Generic.List<COMBINEDPFcp_e> PFcp_e
        {
            get
            {
                return this.pFcp_eField;
            }
            set
            {
                this.pFcp_eField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcm_e", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 16)]
        public System.Collections.Generic.List<COMBINEDPFcm_e> PFcm_e
        {
            get
            {
                return this.pFcm_eField;
            }
            set
            {
                this.pFcm_eField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFip_v", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 17)]
        public System.Collections.Generic.List<COMBINEDPFip_v> PFip_v
        {
            get
            {
                return this.pFip_vField;
            }
            set
            {
                this.pFip_vField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFim_v", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 18)]
        public System.Collections.Generic.List<COMBINEDPFim_v> PFim_v
        {
            get
            {
                return this.pFim_vField;
            }
            set
            {
                this.pFim_vField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcp_v", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 19)]
        public System.Collections.Generic.List<COMBINEDPFcp_v> PFcp_v
        {
            get
            {
                return this.pFcp_vField;
            }
            set
            {
                this.pFcp_vField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcm_v", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 20)]
        public System.Collections.Generic.List<COMBINEDPFcm_v> PFcm_v
        {
            get
            {
                return this.pFcm_vField;
            }
            set
            {
                this.pFcm_vField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class COMBINEDPFip : EntityBase<COMBINEDPFip>
    {

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgAField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string min
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string max
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public string avg
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class COMBINEDPFim : EntityBase<COMBINEDPFim>
    {

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgAField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string min
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string max
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public string avg
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class COMBINEDPFcp : EntityBase<COMBINEDPFcp>
    {

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgAField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string min
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string max
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public string avg
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class COMBINEDPFcm : EntityBase<COMBINEDPFcm>
    {

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgAField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string min
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string max
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public string avg
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string avgA
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class COMBINEDSV : EntityBase<COMBINEDSV>
    {

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string avgAField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string min
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string max
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public string avg
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public string avgA
        {
            get;
            set;
        }
    }
}
