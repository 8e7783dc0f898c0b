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
	public class L1FLICKER
	{
		private string p_INSTField;

		private string p_STField;

		private string p_LTField;

		private string p_ST_1MINField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string P_INST
		{
			get
			{
				return p_INSTField;
			}
			set
			{
				p_INSTField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string P_ST
		{
			get
			{
				return p_STField;
			}
			set
			{
				p_STField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string P_LT
		{
			get
			{
				return p_LTField;
			}
			set
			{
				p_LTField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string P_ST_1MIN
		{
			get
			{
				return p_ST_1MINField;
			}
			set
			{
				p_ST_1MINField = value;
			}
		}
	}
}
