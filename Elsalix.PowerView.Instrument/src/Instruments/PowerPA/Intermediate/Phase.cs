using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Instrument.Instruments.PowerPA.Intermediate
{
	[Serializable]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.0.30319.1")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class Phase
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

		private string fField;

		private v[] sCOPE_UField;

		private v[] sCOPE_IField;

		private L1POWER_ENERGY[] pOWER_ENERGYField;

		private L1POWER_ENERGY_CURRENT[] pOWER_ENERGY_CURRENTField;

		private L1POWER_ENERGY_LAST[] pOWER_ENERGY_LASTField;

		private v[] hARM_UField;

		private v[] hARM_IField;

		private v[] iNETER_HARM_UField;

		private v[] iNTER_HARM_IField;

		private L1FLICKER[] fLICKERField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string UL
		{
			get
			{
				return ulField;
			}
			set
			{
				ulField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string THD_U
		{
			get
			{
				return tHD_UField;
			}
			set
			{
				tHD_UField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string THD_U_PR
		{
			get
			{
				return tHD_U_PRField;
			}
			set
			{
				tHD_U_PRField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string CF_U
		{
			get
			{
				return cF_UField;
			}
			set
			{
				cF_UField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string PEAK_U
		{
			get
			{
				return pEAK_UField;
			}
			set
			{
				pEAK_UField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string MAX12_U
		{
			get
			{
				return mAX12_UField;
			}
			set
			{
				mAX12_UField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string MIN12_U
		{
			get
			{
				return mIN12_UField;
			}
			set
			{
				mIN12_UField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string PHASE_U
		{
			get
			{
				return pHASE_UField;
			}
			set
			{
				pHASE_UField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string IL
		{
			get
			{
				return ilField;
			}
			set
			{
				ilField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string THD_I
		{
			get
			{
				return tHD_IField;
			}
			set
			{
				tHD_IField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string THD_I_PR
		{
			get
			{
				return tHD_I_PRField;
			}
			set
			{
				tHD_I_PRField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string CF_I
		{
			get
			{
				return cF_IField;
			}
			set
			{
				cF_IField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string PEAK_I
		{
			get
			{
				return pEAK_IField;
			}
			set
			{
				pEAK_IField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string MAX12_I
		{
			get
			{
				return mAX12_IField;
			}
			set
			{
				mAX12_IField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string MIN12_I
		{
			get
			{
				return mIN12_IField;
			}
			set
			{
				mIN12_IField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string PHASE_I
		{
			get
			{
				return pHASE_IField;
			}
			set
			{
				pHASE_IField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string f
		{
			get
			{
				return fField;
			}
			set
			{
				fField = value;
			}
		}

		[XmlArray(Form = XmlSchemaForm.Unqualified)]
		[XmlArrayItem("v", typeof(v))]
		public v[] SCOPE_U
		{
			get
			{
				return sCOPE_UField;
			}
			set
			{
				sCOPE_UField = value;
			}
		}

		[XmlArray(Form = XmlSchemaForm.Unqualified)]
		[XmlArrayItem("v", typeof(v))]
		public v[] SCOPE_I
		{
			get
			{
				return sCOPE_IField;
			}
			set
			{
				sCOPE_IField = value;
			}
		}

		[XmlElement("POWER_ENERGY", Form = XmlSchemaForm.Unqualified)]
		public L1POWER_ENERGY[] POWER_ENERGY
		{
			get
			{
				return pOWER_ENERGYField;
			}
			set
			{
				pOWER_ENERGYField = value;
			}
		}

		[XmlElement("POWER_ENERGY_CURRENT", Form = XmlSchemaForm.Unqualified)]
		public L1POWER_ENERGY_CURRENT[] POWER_ENERGY_CURRENT
		{
			get
			{
				return pOWER_ENERGY_CURRENTField;
			}
			set
			{
				pOWER_ENERGY_CURRENTField = value;
			}
		}

		[XmlElement("POWER_ENERGY_LAST", Form = XmlSchemaForm.Unqualified)]
		public L1POWER_ENERGY_LAST[] POWER_ENERGY_LAST
		{
			get
			{
				return pOWER_ENERGY_LASTField;
			}
			set
			{
				pOWER_ENERGY_LASTField = value;
			}
		}

		[XmlArray(Form = XmlSchemaForm.Unqualified)]
		[XmlArrayItem("v", typeof(v))]
		public v[] HARM_U
		{
			get
			{
				return hARM_UField;
			}
			set
			{
				hARM_UField = value;
			}
		}

		[XmlArray(Form = XmlSchemaForm.Unqualified)]
		[XmlArrayItem("v", typeof(v))]
		public v[] HARM_I
		{
			get
			{
				return hARM_IField;
			}
			set
			{
				hARM_IField = value;
			}
		}

		[XmlArray(Form = XmlSchemaForm.Unqualified)]
		[XmlArrayItem("v", typeof(v))]
		public v[] INETER_HARM_U
		{
			get
			{
				return iNETER_HARM_UField;
			}
			set
			{
				iNETER_HARM_UField = value;
			}
		}

		[XmlArray(Form = XmlSchemaForm.Unqualified)]
		[XmlArrayItem("v", typeof(v))]
		public v[] INTER_HARM_I
		{
			get
			{
				return iNTER_HARM_IField;
			}
			set
			{
				iNTER_HARM_IField = value;
			}
		}

		[XmlElement("FLICKER", Form = XmlSchemaForm.Unqualified)]
		public L1FLICKER[] FLICKER
		{
			get
			{
				return fLICKERField;
			}
			set
			{
				fLICKERField = value;
			}
		}
	}
}
