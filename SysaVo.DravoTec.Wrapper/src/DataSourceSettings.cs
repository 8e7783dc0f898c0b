/*
 * Wraps the library DataSourceSettings, forwarding the data source, its style and the label
 * separator, and exposing the field maps as a DataTypeCollection that reads and writes the live
 * field list.
 */
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary></summary>
	public sealed class DataSourceSettings: WrapperObject<global::DravoTec.WinForms.DataSourceSettings>
	{
		#region Ctors
		/// <summary></summary>
		public DataSourceSettings(global::DravoTec.WinForms.DataSourceSettings attributes) : base(attributes)
		{}
		#endregion
		#region Properties
		/// <summary></summary>
		public object DataSource
		{
			// The data source object is stored as given, with no type check here.
			get { return m_object.DataSource; }
			set { m_object.DataSource = value; }
		}
		/// <summary></summary>
		public DataStyle DataStyle
		{
			// DataStyle is converted to and from the library's DataSourceStyles on each access.
			get { return EnumConverter<DataStyle, global::DravoTec.WinForms.DataSourceStyles>.ConvertToWrapper(m_object.Style); }
			set { m_object.Style = EnumConverter<DataStyle, global::DravoTec.WinForms.DataSourceStyles>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public DataTypeCollection DataType
		{
			// Each read builds a new collection over the live Fields, so changes made through it
			// reach these settings; a null Fields makes its constructor throw
			// ArgumentNullException.
			get { return new DataTypeCollection(m_object.Fields); }
		}

		/// <summary></summary>
		public string LabelSeparator
		{
			get { return m_object.LabelSeparator; }
			set { m_object.LabelSeparator = value; }
		}
		#endregion
	}
}
