using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.GeneralRecord {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class FUNDAMENTAL : EntityBase<FUNDAMENTAL> {
        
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
        private System.Collections.Generic.List<FUNDAMENTALDPFip> dPFipField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALDPFim> dPFimField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALDPFcp> dPFcpField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALDPFcm> dPFcmField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALPp_p> pp_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALPm_p> pm_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALQip_p> qip_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALQim_p> qim_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALQcp_p> qcp_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALQcm_p> qcm_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<Se> seField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALSP> spField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALSU> suField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALLU> luField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALPFip_p> pFip_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALPFim_p> pFim_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALPFcp_p> pFcp_pField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<FUNDAMENTALPFcm_p> pFcm_pField;

        public FUNDAMENTAL() {
            this.ppField = new System.Collections.Generic.List<Pp>();
            this.pmField = new System.Collections.Generic.List<Pm>();
            this.qipField = new System.Collections.Generic.List<Qip>();
            this.qimField = new System.Collections.Generic.List<Qim>();
            this.qcpField = new System.Collections.Generic.List<Qcp>();
            this.qcmField = new System.Collections.Generic.List<Qcm>();
            this.sField = new System.Collections.Generic.List<S>();
            this.dPFipField = new System.Collections.Generic.List<FUNDAMENTALDPFip>();
            this.dPFimField = new System.Collections.Generic.List<FUNDAMENTALDPFim>();
            this.dPFcpField = new System.Collections.Generic.List<FUNDAMENTALDPFcp>();
            this.dPFcmField = new System.Collections.Generic.List<FUNDAMENTALDPFcm>();
            this.pp_pField = new System.Collections.Generic.List<FUNDAMENTALPp_p>();
            this.pm_pField = new System.Collections.Generic.List<FUNDAMENTALPm_p>();
            this.qip_pField = new System.Collections.Generic.List<FUNDAMENTALQip_p>();
            this.qim_pField = new System.Collections.Generic.List<FUNDAMENTALQim_p>();
            this.qcp_pField = new System.Collections.Generic.List<FUNDAMENTALQcp_p>();
            this.qcm_pField = new System.Collections.Generic.List<FUNDAMENTALQcm_p>();
            this.seField = new System.Collections.Generic.List<Se>();
            this.spField = new System.Collections.Generic.List<FUNDAMENTALSP>();
            this.suField = new System.Collections.Generic.List<FUNDAMENTALSU>();
            this.luField = new System.Collections.Generic.List<FUNDAMENTALLU>();
            this.pFip_pField = new System.Collections.Generic.List<FUNDAMENTALPFip_p>();
            this.pFim_pField = new System.Collections.Generic.List<FUNDAMENTALPFim_p>();
            this.pFcp_pField = new System.Collections.Generic.List<FUNDAMENTALPFcp_p>();
            this.pFcm_pField = new System.Collections.Generic.List<FUNDAMENTALPFcm_p>();
        }

        [System.Xml.Serialization.XmlElementAttribute("Pp", Order=0)]
        public System.Collections.Generic.List<Pp> Pp {
            get {
                return this.ppField;
            }
            set {
                this.ppField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Pm", Order=1)]
        public System.Collections.Generic.List<Pm> Pm {
            get {
                return this.pmField;
            }
            set {
                this.pmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qip", Order=2)]
        public System.Collections.Generic.List<Qip> Qip {
            get {
                return this.qipField;
            }
            set {
                this.qipField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qim", Order=3)]
        public System.Collections.Generic.List<Qim> Qim {
            get {
                return this.qimField;
            }
            set {
                this.qimField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qcp", Order=4)]
        public System.Collections.Generic.List<Qcp> Qcp {
            get {
                return this.qcpField;
            }
            set {
                this.qcpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qcm", Order=5)]
        public System.Collections.Generic.List<Qcm> Qcm {
            get {
                return this.qcmField;
            }
            set {
                this.qcmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("S", Order=6)]
        public System.Collections.Generic.List<S> S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DPFip", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public System.Collections.Generic.List<FUNDAMENTALDPFip> DPFip {
            get {
                return this.dPFipField;
            }
            set {
                this.dPFipField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DPFim", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public System.Collections.Generic.List<FUNDAMENTALDPFim> DPFim {
            get {
                return this.dPFimField;
            }
            set {
                this.dPFimField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DPFcp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public System.Collections.Generic.List<FUNDAMENTALDPFcp> DPFcp {
            get {
                return this.dPFcpField;
            }
            set {
                this.dPFcpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DPFcm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public System.Collections.Generic.List<FUNDAMENTALDPFcm> DPFcm {
            get {
                return this.dPFcmField;
            }
            set {
                this.dPFcmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Pp_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public System.Collections.Generic.List<FUNDAMENTALPp_p> Pp_p {
            get {
                return this.pp_pField;
            }
            set {
                this.pp_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Pm_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        public System.Collections.Generic.List<FUNDAMENTALPm_p> Pm_p {
            get {
                return this.pm_pField;
            }
            set {
                this.pm_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qip_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=13)]
        public System.Collections.Generic.List<FUNDAMENTALQip_p> Qip_p {
            get {
                return this.qip_pField;
            }
            set {
                this.qip_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qim_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=14)]
        public System.Collections.Generic.List<FUNDAMENTALQim_p> Qim_p {
            get {
                return this.qim_pField;
            }
            set {
                this.qim_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qcp_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=15)]
        public System.Collections.Generic.List<FUNDAMENTALQcp_p> Qcp_p {
            get {
                return this.qcp_pField;
            }
            set {
                this.qcp_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Qcm_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=16)]
        public System.Collections.Generic.List<FUNDAMENTALQcm_p> Qcm_p {
            get {
                return this.qcm_pField;
            }
            set {
                this.qcm_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Se", Order=17)]
        public System.Collections.Generic.List<Se> Se {
            get {
                return this.seField;
            }
            set {
                this.seField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=18)]
        public System.Collections.Generic.List<FUNDAMENTALSP> Sp {
            get {
                return this.spField;
            }
            set {
                this.spField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Su", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=19)]
        public System.Collections.Generic.List<FUNDAMENTALSU> Su {
            get {
                return this.suField;
            }
            set {
                this.suField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("LU", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=20)]
        public System.Collections.Generic.List<FUNDAMENTALLU> LU {
            get {
                return this.luField;
            }
            set {
                this.luField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFip_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=21)]
        public System.Collections.Generic.List<FUNDAMENTALPFip_p> PFip_p {
            get {
                return this.pFip_pField;
            }
            set {
                this.pFip_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFim_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=22)]
        public System.Collections.Generic.List<FUNDAMENTALPFim_p> PFim_p {
            get {
                return this.pFim_pField;
            }
            set {
                this.pFim_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcp_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=23)]
        public System.Collections.Generic.List<FUNDAMENTALPFcp_p> PFcp_p {
            get {
                return this.pFcp_pField;
            }
            set {
                this.pFcp_pField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFcm_p", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=24)]
        public System.Collections.Generic.List<FUNDAMENTALPFcm_p> PFcm_p {
            get {
                return this.pFcm_pField;
            }
            set {
                this.pFcm_pField = value;
            }
        }
    }
}
