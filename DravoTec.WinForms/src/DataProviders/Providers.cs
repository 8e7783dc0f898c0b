// Data providers over ADO.NET data and the form's binding managers: rows read in order, columns as property descriptors.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.DataProviders
{
	/// <summary>
	/// Reads the rows of a list (Position -1 before the first row, MoveNext to advance) and
	/// gives the list's item properties as columns; reports list changes as DataChanged.
	/// </summary>
	public abstract class ListDataProvider : IDataProvider
	{
		private int position = -1;
		private DataChangedEventHandler dataChanged;

		protected abstract System.Collections.IList List { get; }

		protected abstract PropertyDescriptorCollection Properties { get; }

		protected void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (dataChanged != null)
				dataChanged(this, new DataChangedEventArgs());
		}

		PropertyDescriptorCollection IDataProvider.GetItemProperties()
		{
			return Properties;
		}

		object IDataProvider.Current
		{
			get { return position >= 0 && position < List.Count ? List[position] : null; }
		}

		int IDataProvider.Position
		{
			get { return position; }
			set { position = value; }
		}

		int IDataProvider.Count
		{
			get { return List.Count; }
		}

		bool IDataProvider.MoveNext()
		{
			if (position + 1 >= List.Count)
				return false;
			position++;
			return true;
		}

		DataProviderFlags IDataProvider.Flags
		{
			get { return DataProviderFlags.RecordBased | DataProviderFlags.CanSeek | DataProviderFlags.ColumnNames | DataProviderFlags.ChangedEvent; }
		}

		event DataChangedEventHandler IDataProvider.DataChanged
		{
			add { dataChanged += value; }
			remove { dataChanged -= value; }
		}
	}

	/// <summary>The rows of a DataView.</summary>
	public class DataViewProvider : ListDataProvider
	{
		private readonly DataView view;

		public DataViewProvider(DataView view)
		{
			this.view = view;
			view.ListChanged += OnListChanged;
		}

		protected override System.Collections.IList List { get { return view; } }

		protected override PropertyDescriptorCollection Properties
		{
			get { return ((ITypedList)view).GetItemProperties(null); }
		}
	}

	/// <summary>The rows of a DataTable, through its default view.</summary>
	public class DataTableProvider : DataViewProvider
	{
		public DataTableProvider(DataTable table) : base(table.DefaultView)
		{
		}
	}

	/// <summary>The items of a binding manager (a form's currency manager over any bound list).</summary>
	public class BindingManagerProvider : ListDataProvider
	{
		private readonly BindingManagerBase bindingManager;
		private readonly object dataSource;

		public BindingManagerProvider(BindingManagerBase bindingManager, object dataSource)
		{
			this.bindingManager = bindingManager;
			this.dataSource = dataSource;
			CurrencyManager currency = bindingManager as CurrencyManager;
			if (currency != null)
				currency.ListChanged += OnListChanged;
		}

		internal object DataSource
		{
			get { return dataSource; }
		}

		protected override System.Collections.IList List
		{
			get
			{
				CurrencyManager currency = bindingManager as CurrencyManager;
				return currency != null ? currency.List : new object[] { bindingManager.Current };
			}
		}

		protected override PropertyDescriptorCollection Properties
		{
			get { return bindingManager.GetItemProperties(); }
		}
	}

	/// <summary>The records of a data reader, read once from first to last.</summary>
	public class DataReaderProvider : IDataProvider
	{
		private readonly IDataReader reader;
		private PropertyDescriptorCollection properties;
		private int position = -1;

		public DataReaderProvider(IDataReader reader)
		{
			this.reader = reader;
		}

		PropertyDescriptorCollection IDataProvider.GetItemProperties()
		{
			if (properties == null)
			{
				PropertyDescriptor[] columns = new PropertyDescriptor[reader.FieldCount];
				for (int i = 0; i < columns.Length; i++)
					columns[i] = new FieldDescriptor(reader.GetName(i), reader.GetFieldType(i), i);
				properties = new PropertyDescriptorCollection(columns);
			}
			return properties;
		}

		object IDataProvider.Current
		{
			get { return reader; }
		}

		int IDataProvider.Position
		{
			get { return position; }
			set { }
		}

		int IDataProvider.Count
		{
			get { return -1; }
		}

		bool IDataProvider.MoveNext()
		{
			if (!reader.Read())
				return false;
			position++;
			return true;
		}

		DataProviderFlags IDataProvider.Flags
		{
			get { return DataProviderFlags.RecordBased | DataProviderFlags.ColumnNames; }
		}

		event DataChangedEventHandler IDataProvider.DataChanged
		{
			add { }
			remove { }
		}

		/// <summary>One field of the current record.</summary>
		private sealed class FieldDescriptor : TypedDescriptor
		{
			private readonly int ordinal;

			public FieldDescriptor(string name, Type type, int ordinal) : base(name, type)
			{
				this.ordinal = ordinal;
			}

			public override object ReadValue(object component)
			{
				IDataRecord record = (IDataRecord)component;
				return record.IsDBNull(ordinal) ? null : record.GetValue(ordinal);
			}
		}
	}
}
