namespace Elsalix.PowerView.Instrument.Instruments.PowerPA.Intermediate
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class L1POWER_ENERGY_CURRENT {
		
		private string pField;
		
		private string sField;
		
		private string qField;
		
		private string ep_pField;
		
		private string ep_mField;
		
		private string eq_pField;
		
		private string eq_mField;
		
		private string es_pField;
		
		private string es_mField;
		
		private PF[] pfField;
		
		private DPF[] dPFField;
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string P {
			get {
				return this.pField;
			}
			set {
				this.pField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string S {
			get {
				return this.sField;
			}
			set {
				this.sField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Q {
			get {
				return this.qField;
			}
			set {
				this.qField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Ep_p {
			get {
				return this.ep_pField;
			}
			set {
				this.ep_pField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Ep_m {
			get {
				return this.ep_mField;
			}
			set {
				this.ep_mField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Eq_p {
			get {
				return this.eq_pField;
			}
			set {
				this.eq_pField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Eq_m {
			get {
				return this.eq_mField;
			}
			set {
				this.eq_mField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Es_p {
			get {
				return this.es_pField;
			}
			set {
				this.es_pField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Es_m {
			get {
				return this.es_mField;
			}
			set {
				this.es_mField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("PF")]
		public PF[] PF {
			get {
				return this.pfField;
			}
			set {
				this.pfField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("DPF")]
		public DPF[] DPF {
			get {
				return this.dPFField;
			}
			set {
				this.dPFField = value;
			}
		}
	}
}
