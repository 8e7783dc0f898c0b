/*
 * Pivots the records of another data source into a table of series by points for a chart.
 * TransformFieldMap keeps the chart's map, which names the source's fields, and gives the chart
 * the provider's own fixed fields instead. Scan reads the source once: it resolves the source
 * fields by usage, collects the distinct series and point keys in first-seen order and sizes a
 * matrix of filled cells. MoveNext then replays the records as rows whose values sit in internal
 * fields, since Current returns the provider itself. After the last record it yields one more row
 * for each cell that no record filled. Setting Position below zero rescans and starts over.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.DataProviders
{
	/// <summary>
	/// Turns the records of another data source (one field naming the series, one naming the
	/// point, one holding the value) into a series by point table. The chart's field map names
	/// the source's fields with the usages ColumnHeading, RowHeading, Value, FromValue and Label.
	/// </summary>
	public sealed class CrosstabDataProvider : IDataProviderEx
	{
		private object dataSource;
		private IDataProvider provider;
		private FieldMapCollection sourceFields;
		private PropertyDescriptor seriesField, pointField, valueField, fromValueField, labelField;
		private readonly ArrayList seriesKeys = new ArrayList();
		private readonly ArrayList pointKeys = new ArrayList();
		/// <summary>
		/// -1 means before the first row; record rows and gap rows both advance it by one.
		/// </summary>
		private int position = -1;
		/// <summary>
		/// filled[s, p] turns true once a record lands on series s, point p; Scan sizes it from the
		/// two key counts.
		/// </summary>
		private bool[,] filled;
		/// <summary>
		/// The next cell MoveToGap examines, counted row by row as series * points + point; a
		/// non-zero value means the records are used up.
		/// </summary>
		private int gap;

		/// <summary>
		/// The current row's values, read by the chart through Current. lastKey holds the label
		/// field's value, or the point key as text when there is no label field, and is null on a
		/// gap row.
		/// </summary>
		internal object lastKey;
		internal object valueAmount;
		internal object fromValue;
		internal int seriesIndex;
		internal int pointIndex;
		/// <summary>
		/// Both flags are true before the first row and on gap rows, and false on record rows.
		/// </summary>
		internal bool newSeriesPending = true;
		internal bool newPointPending = true;

		public CrosstabDataProvider()
		{
		}

		public CrosstabDataProvider(object dataSource)
		{
			this.DataSource = dataSource;
		}

		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				// Dropping the cached provider makes the next read of Provider detect one for the
				// new source.
				this.provider = null;
			}
		}

		/// <summary>The series names in the order they were first met.</summary>
		public ICollection SeriesKeys
		{
			get { return this.seriesKeys; }
		}

		private IDataProvider Provider
		{
			get
			{
				if (this.provider == null)
				{
					// Detection runs on first use only; a null result makes Scan and MoveNext
					// produce no rows.
					this.provider = DataSourceSettings.DetectDataProvider(this.dataSource, null);
				}
				return this.provider;
			}
		}

		private PropertyDescriptor FindSourceField(PropertyDescriptorCollection properties, FieldUsage usage)
		{
			if (this.sourceFields == null)
			{
				return null;
			}
			// The first map entry with the usage wins, and Find is called with ignoreCase true, so
			// the name matches regardless of case; a name the source lacks gives null.
			foreach (FieldMap field in (IEnumerable)this.sourceFields)
			{
				if (field.Usage == usage)
				{
					return properties.Find(field.Name, true);
				}
			}
			return null;
		}

		/// <summary>Reads the source once to collect the distinct series and point keys.</summary>
		private void Scan()
		{
			this.seriesKeys.Clear();
			this.pointKeys.Clear();
			IDataProvider source = this.Provider;
			if (source == null)
			{
				return;
			}
			source.Position = -1;
			if (!source.MoveNext())
			{
				return;
			}
			PropertyDescriptorCollection properties = source.GetItemProperties();
			this.seriesField = this.FindSourceField(properties, FieldUsage.ColumnHeading);
			this.pointField = this.FindSourceField(properties, FieldUsage.RowHeading);
			this.valueField = this.FindSourceField(properties, FieldUsage.Value);
			this.fromValueField = this.FindSourceField(properties, FieldUsage.FromValue);
			this.labelField = this.FindSourceField(properties, FieldUsage.Label);
			// Series, point and value fields are required; FromValue and Label may be absent and
			// are then left null.
			if (this.seriesField == null || this.pointField == null || this.valueField == null)
			{
				throw new Exception(string.Format(ResourceLookup.GetString("InvalidCrossTabField"), FieldUsage.NotUsed));
			}
			do
			{
				object current = source.Current;
				AddKey(this.seriesKeys, this.seriesField.GetValue(current));
				AddKey(this.pointKeys, this.pointField.GetValue(current));
			}
			while (source.MoveNext());
			// Rewinds the source again, so that the first MoveNext reads the first record.
			source.Position = -1;
			// For example, 3 series keys and 4 point keys give a 3 by 4 matrix, all cells
			// unfilled, with the gap walk reset.
			this.filled = new bool[this.seriesKeys.Count, this.pointKeys.Count];
			this.gap = 0;
		}

		private static int AddKey(ArrayList keys, object key)
		{
			// Keys are compared with Equals, so a key met again keeps the index of its first
			// occurrence; ArrayList.Add returns the new index.
			int index = keys.IndexOf(key);
			if (index < 0)
			{
				index = keys.Add(key);
			}
			return index;
		}

		/// <summary>
		/// The chart reads rows of this shape. Value and FromValue take the source fields' types
		/// once Scan has found them, and double before that.
		/// </summary>
		PropertyDescriptorCollection IDataProvider.GetItemProperties()
		{
			return new PropertyDescriptorCollection(new PropertyDescriptor[]
			{
				new CrosstabFieldDescriptor("Series", typeof(int)),
				new CrosstabFieldDescriptor("Point", typeof(int)),
				new CrosstabFieldDescriptor("Value", this.valueField != null ? this.valueField.PropertyType : typeof(double)),
				new CrosstabFieldDescriptor("FromValue", this.fromValueField != null ? this.fromValueField.PropertyType : typeof(double)),
				new CrosstabFieldDescriptor("Label", typeof(string))
			});
		}

		object IDataProvider.Current
		{
			get { return this; }
		}

		int IDataProvider.Position
		{
			get { return this.position; }
			// Only a negative value rescans and resets the pending flags; a non-negative value is
			// just stored.
			set
			{
				this.position = value;
				if (value < 0)
				{
					this.Scan();
					this.newSeriesPending = this.newPointPending = true;
				}
			}
		}

		int IDataProvider.Count
		{
			// The number of distinct points, not the number of rows MoveNext yields.
			get { return this.pointKeys.Count; }
		}

		bool IDataProvider.MoveNext()
		{
			IDataProvider source = this.Provider;
			// A first MoveNext without a prior rewind scans here; after Position = -1 the keys are
			// already there.
			if (this.position < 0 && this.seriesKeys.Count == 0)
			{
				this.Scan();
			}
			// On a first scan an empty source returns before the fields are resolved, so
			// seriesField stays null and no rows come.
			if (source == null || this.seriesField == null)
			{
				return false;
			}
			// Once the records have run out, the source is not read again.
			if (this.gap != 0 || !source.MoveNext())
			{
				return this.MoveToGap();
			}
			this.position++;
			object current = source.Current;
			// Both indexes come from the keys that Scan collected in the same pass over the
			// records.
			this.seriesIndex = this.seriesKeys.IndexOf(this.seriesField.GetValue(current));
			object pointKey = this.pointField.GetValue(current);
			this.pointIndex = this.pointKeys.IndexOf(pointKey);
			this.lastKey = this.labelField != null ? this.labelField.GetValue(current) : Convert.ToString(pointKey, CultureInfo.CurrentCulture);
			this.valueAmount = this.valueField.GetValue(current);
			this.fromValue = this.fromValueField != null ? this.fromValueField.GetValue(current) : null;
			this.newSeriesPending = this.newPointPending = false;
			// Marks the cell so the gap walk skips it; two records on one cell both come out as
			// rows.
			this.filled[this.seriesIndex, this.pointIndex] = true;
			return true;
		}

		/// <summary>
		/// After the records, each cell that no record filled comes as a row whose values are
		/// pending, so that the chart reads no value there and hides the cell.
		/// </summary>
		private bool MoveToGap()
		{
			int points = this.pointKeys.Count;
			// With 2 series and 3 points the cells run from 0 to 5; cell 4 is series 4 / 3 = 1,
			// point 4 % 3 = 1.
			while (this.gap < this.seriesKeys.Count * points)
			{
				// gap advances past filled cells too, so every cell is examined exactly once and a
				// later call resumes after it.
				int cell = this.gap++;
				if (!this.filled[cell / points, cell % points])
				{
					this.position++;
					this.seriesIndex = cell / points;
					this.pointIndex = cell % points;
					// Only the indexes, the key and the pending flags change; valueAmount and
					// fromValue keep the previous row's values.
					this.lastKey = null;
					this.newSeriesPending = this.newPointPending = true;
					return true;
				}
			}
			return false;
		}

		DataProviderFlags IDataProvider.Flags
		{
			get { return DataProviderFlags.ColumnNames | DataProviderFlags.RecordBased; }
		}

		event DataChangedEventHandler IDataProvider.DataChanged
		{
			// Handlers are discarded, so the provider never raises DataChanged.
			add { }
			remove { }
		}

		/// <summary>
		/// Keeps the chart's map as the names of the source's fields and hands the chart the
		/// crosstab's own fields instead.
		/// </summary>
		FieldMapCollection IDataProviderEx.TransformFieldMap(FieldMapCollection mapCollection)
		{
			// Scan searches this stored map, so the map must be handed over before the scan for
			// the source fields to resolve.
			this.sourceFields = mapCollection;
			FieldMapCollection fields = new FieldMapCollection();
			fields.Add(new FieldMap("Series", FieldUsage.ColumnHeading));
			fields.Add(new FieldMap("Point", FieldUsage.RowHeading));
			fields.Add(new FieldMap("Label", FieldUsage.Label));
			fields.Add(new FieldMap("Value", FieldUsage.Value));
			// FromValue is offered to the chart only when the chart's own map uses it.
			if (HasUsage(mapCollection, FieldUsage.FromValue))
			{
				fields.Add(new FieldMap("FromValue", FieldUsage.FromValue));
			}
			return fields;
		}

		private static bool HasUsage(FieldMapCollection map, FieldUsage usage)
		{
			if (map != null)
			{
				foreach (FieldMap field in map)
				{
					if (field.Usage == usage)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>One item per series key; their names become the series legends.</summary>
		PropertyDescriptorCollection IDataProviderEx.PostColumnItems()
		{
			// One double-typed item per series key, named by the key's text in the current
			// culture; the count is only known after a scan.
			PropertyDescriptor[] items = new PropertyDescriptor[this.seriesKeys.Count];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = new TypedDescriptor(Convert.ToString(this.seriesKeys[i], CultureInfo.CurrentCulture), typeof(double));
			}
			return new PropertyDescriptorCollection(items);
		}

		bool IDataProviderEx.DynamicSeriesIndex
		{
			get { return false; }
		}

		IDataProvider IDataProviderEx.DataProvider
		{
			get { return null; }
		}

		FieldUsage IDataProviderEx.CurrentFieldUsage { get; set; }

		bool IDataProviderEx.ForceRandomData { get; set; }

		object IDataProviderEx.GetDataSource(Chart chart)
		{
			return this.dataSource;
		}

		void IDataProviderEx.SetDataSource(object dataSource)
		{
			this.DataSource = dataSource;
		}

		int IDataProviderEx.Series { get; set; }

		int IDataProviderEx.Points { get; set; }
	}
}
