/*
 * Presents a library FieldMapCollection as a list of DataType values. Adding appends a new field
 * map, and assigning by index writes a newly named field map at that position.
 */
using SysaVo.DravoTec.Wrapper;
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for DataTypeCollection.
	/// </summary>
	public sealed class DataTypeCollection: RefBaseCollection<global::DravoTec.WinForms.FieldMapCollection, DataType, global::DravoTec.WinForms.FieldMap>
	{
		#region Ctor
		/// <summary></summary>
		public DataTypeCollection(global::DravoTec.WinForms.FieldMapCollection collection) : base(collection)
		{}
		/// <summary></summary>
		public DataTypeCollection() : this(new global::DravoTec.WinForms.FieldMapCollection())
		{}
		#endregion
		#region Overrides
		/// <summary></summary>
		protected override DataType AddWrappedItem()
		{
			// The new map's usage is set to the library value 0 before it is added, and the
			// returned DataType is that usage converted back.
			global::DravoTec.WinForms.FieldMap fieldMap = new global::DravoTec.WinForms.FieldMap();
			fieldMap.Usage = (global::DravoTec.WinForms.FieldUsage)0;
			m_object.Add(fieldMap);
			return EnumConverter<DataType, global::DravoTec.WinForms.FieldUsage>.ConvertToWrapper(fieldMap.Usage);
		}

		internal override DataType CreateItem(global::DravoTec.WinForms.FieldMap fieldMap)
		{
			return DataType.Default;
		}
		#endregion
		#region indexer

		/// <summary></summary>
        public override DataType this[int index]
		{
			get { return base[index]; }
			set
			{	
				SizeToFit(index);
				// The field is named from its one-based position, so assigning index 2 stores a
				// map named "Field3" with the converted usage.
				m_object[index] = new global::DravoTec.WinForms.FieldMap("Field"+(index+1), EnumConverter<DataType, global::DravoTec.WinForms.FieldUsage>.ConvertFromWrapper(value));
			}
		}
		
		#endregion
	}
}
