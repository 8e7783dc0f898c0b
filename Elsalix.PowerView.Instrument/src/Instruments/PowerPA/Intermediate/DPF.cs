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
	public class DPF
	{
		private string valueField;

		private string typeField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string type
		{
			get
			{
				return typeField;
			}
			set
			{
				typeField = value;
			}
		}
	}
}
