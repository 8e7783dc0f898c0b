/*
 * Turns whatever object is assigned as the chart's data source into chart data. An IDataProvider
 * is picked for that object, and on each update the provider's rows are walked once. Each field
 * goes, by the usage in its FieldMap, into Y values, X values, from-values, labels or key labels
 * of the chart's raw data. The DataSource setter stores the source, detects the provider again and
 * moves the change subscription to it, then reads the data, invalidates the chart or falls back to
 * random data. UpdateChart wraps ReadData in BeginUpdate/EndUpdate with a Suspended flag, so
 * change events raised while reading do not cause another repaint.
 */
namespace DravoTec.WinForms {
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Text;
	using System.Windows.Forms;
	using DravoTec.WinForms.Adornments;
	using DravoTec.WinForms.Internal;
	using System.Data;

	/// <summary>
	/// Settings related to how the <see cref="Chart"></see> obtains and displays information from the associated data source.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class DataSourceSettings : IPersistable, IAssignDataProvider {
		/// <summary>
		/// Returned by LabelSeparator while labelSeparator is null; it is inserted between the
		/// parts of a label built from several fields.
		/// </summary>
		private const string DefaultLabelSeparator = " - ";

		/// <summary>
		/// The object last assigned by the caller, kept apart from the provider that wraps it.
		/// </summary>
		private object dataSource;
		/// <summary>
		/// Detected from dataSource or injected through IAssignDataProvider; while it is null,
		/// ReadData does nothing.
		/// </summary>
		private IDataProvider dataProvider;
		/// <summary>
		/// Most members dereference the chart, so it has to be set, through the internal
		/// constructor or SetChart, before data is read or a source is assigned.
		/// </summary>
		private Chart chart;
		/// <summary>
		/// Created once, so the -= in UnsubscribeDataChanged removes the very delegate that
		/// SubscribeDataChanged added.
		/// </summary>
		private DataChangedEventHandler dataChangedHandler;
		/// <summary>
		/// Suspended is set for as long as UpdateChart is reading; OnDataChanged checks it.
		/// </summary>
		private UpdateFlags updateFlags;
		/// <summary>
		/// Created lazily by Fields. When it is null or empty at read time, ReadFieldMap builds a
		/// temporary map from the item properties and does not store it.
		/// </summary>
		private FieldMapCollection fieldMap;
		private DataSourceStyles style;
		private string labelSeparator;

		internal DataSourceSettings(Chart chart) : this() {
			this.chart = chart;
		}

		/// <summary>
		/// Initializes an instance of DataSourceSettings.
		/// </summary>
		public DataSourceSettings() {
			this.dataChangedHandler = new DataChangedEventHandler(OnDataChanged);
			// Rewinding before each read is the default, the same value passed as the default for
			// "Flags" in Serialize.
			this.style = DataSourceStyles.RewindBeforeReading;
		}

		void IPersistable.Serialize(bool isWriting, IPersistBase ctx) {
			// The three keys are handled in the same order whether reading or writing; the
			// direction is left to ctx, since isWriting is not consulted here.
			ctx.Serialize("LabelSeparator", ref labelSeparator);
			style = (DataSourceStyles)ctx.Serialize("Flags", style, DataSourceStyles.RewindBeforeReading);
			fieldMap = (FieldMapCollection)ctx.Serialize("Fields", fieldMap, "FieldMapCollection", ObjFlags.NoNew);
		}

		internal void SetChart(Chart chart) {
			this.chart = chart;
		}

		/// <summary>
		/// Lets another component inject a provider directly; DataChanged is not subscribed here,
		/// and RefreshDataProvider or a new DataSource replaces the provider.
		/// </summary>
		IDataProvider IAssignDataProvider.DataProvider {
			set { dataProvider = value; }
		}

		internal IDataProvider DataProvider {
			get { return dataProvider; }
		}

		/// <summary>
		/// Uses the stored provider, or detects one from dataSource without storing it; if the
		/// result wraps an inner provider through IDataProviderEx, the inner one is returned.
		/// </summary>
		internal IDataProvider ResolveDataProvider() {
			IDataProvider provider = dataProvider;
			if (dataProvider == null)
				provider = DetectDataProvider(dataSource, chart);
			IDataProviderEx providerEx = provider as IDataProviderEx;
			if (providerEx == null || providerEx.DataProvider == null)
				return provider;
			return providerEx.DataProvider;
		}

		/// <summary>
		/// Unsubscribing before replacing dataProvider detaches the old provider, and subscribing
		/// afterwards attaches the new one; in the other order the old provider would keep
		/// invalidating the chart.
		/// </summary>
		internal void RefreshDataProvider() {
			UnsubscribeDataChanged();
			dataProvider = DetectDataProvider(dataSource, chart);
			SubscribeDataChanged();
		}
		
		/// <include file='doc.xml' path='doc/class[@name="DataSourceSettings"]/DetectDataProvider/*'/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IDataProvider DetectDataProvider(object dataSource, Chart chart) {
			if (dataSource == null)
				return null;
			IDataProvider iDataProvider = dataSource as IDataProvider;
			if (iDataProvider != null) {
				IDataProviderEx iDataProviderEx = iDataProvider as IDataProviderEx;
				if (iDataProviderEx != null && chart != null) {
					object innerSource = iDataProviderEx.GetDataSource(chart);
					// The result is discarded; the call only makes the chart's BindingContext
					// create and cache a manager for the inner source.
					_GetBindingManagerBase(innerSource, chart);
				}
				return iDataProvider;
			}
			IDataReader iDataReader = dataSource as IDataReader;
			if (iDataReader != null)
				return new DataProviders.DataReaderProvider(iDataReader);
			if (chart != null) {
				BindingManagerBase bindingManager = _GetBindingManagerBase(dataSource, chart);
				if (bindingManager != null)
					return new DataProviders.BindingManagerProvider(bindingManager, dataSource);
			}
			DataTable iDataTable = dataSource as DataTable;
			if (iDataTable != null)
				return new DataProviders.DataTableProvider(iDataTable);
			DataView iDataView = dataSource as DataView;
			if (iDataView != null)
				return new DataProviders.DataViewProvider(iDataView);
			DataSet iDataSet = dataSource as DataSet;
			if (iDataSet != null)
				return new DataProviders.DataTableProvider(iDataSet.Tables[0]);
			return null;
		}

		/// <summary>
		/// Returns null when the control has no BindingContext or the source is null; otherwise it
		/// returns the context's manager for the source.
		/// </summary>
		private static BindingManagerBase _GetBindingManagerBase(object dataSource, Control control) {
			BindingManagerBase bmb = null;
			BindingContext bc = control.BindingContext;
			if (bc != null && dataSource != null ) {
				bmb = bc[dataSource];
			}			
			return bmb;
		}

		/// <summary>
		/// Unboxes by the declared property type, so value must box exactly that type: an Int32
		/// property holding 5 gives 5.0, true gives 1 and 'A' gives 65. A long boxed in an Int32
		/// property throws InvalidCastException, and type codes not listed give 0.
		/// </summary>
		private double ConvertToDouble(TypeCode typeCode, object value) {
			double result;
			switch (typeCode) {
				case TypeCode.Boolean:
					bool result1 = (bool)value;
					result = result1 ? 1 : 0;
					break;
				case TypeCode.Char:
					char result2 = (char)value;
					result = (double)(int)result2;
					break;
				case TypeCode.SByte:
					sbyte result3 = (sbyte)value;
					result = result3;
					break;
				case TypeCode.Byte:
					byte result4 = (byte)value;
					result = result4;
					break;
				case TypeCode.Int16:
					short result5 = (short)value;
					result = result5;
					break;
				case TypeCode.UInt16:
					ushort result6 = (ushort)value;
					result = result6;
					break;
				case TypeCode.Int32:
					int result7 = (int)value;
					result = result7;
					break;
				case TypeCode.UInt32:
					uint result8 = (uint)value;
					result = result8;
					break;
				case TypeCode.Int64:
					long result9 = (long)value;
					result = result9;
					break;
				case TypeCode.UInt64:
					ulong result10 = (ulong)value;
					result = result10;
					break;
				case TypeCode.Single:
					float result11 = (float)value;
					result = (double)result11;
					break;
				case TypeCode.Double:
					double result12 = (double)value;
					result = result12;
					break;
				case TypeCode.Decimal:
					decimal result13 = (decimal)value;
					result = decimal.ToDouble(result13);
					break;
				case TypeCode.DateTime:
					DateTime result14 = (DateTime)value;
					result = PersistenceHelper.DateToDouble(result14);
					break;
				case TypeCode.String:
					string result15 = (string)value;
					// Parsed with the chart's culture, so "1,5" is 1.5 under a comma-decimal
					// culture; text that does not parse throws FormatException out of ReadData and
					// UpdateChart.
					result = double.Parse(result15, chart.Culture);
					break;
				default:
					result = 0;
					break;
			}
			return result;
		}

		/// <summary>
		/// Strings pass through, dates follow the X axis label format, and every other type uses
		/// ToString.
		/// </summary>
		private static string FormatLabel(TypeCode typeCode, object value, Axis axis) {
			string shortDateString;
			if (typeCode != TypeCode.DateTime) {
				if (typeCode != TypeCode.String) {
					shortDateString = value.ToString();
				} else {
					shortDateString = (string)value;
				}
			} else {
				DateTime dateTime1 = (DateTime)value;
				ValueFormat labelsFormat = axis.LabelsFormat;
				// Depends on the enum order: any AxisFormat at or after Date formats the value
				// with the axis's own culture; otherwise the short date of the current culture is
				// used.
				if ((int)labelsFormat.Format >= (int)AxisFormat.Date) {
					shortDateString = labelsFormat.FormatDateTime(dateTime1, labelsFormat.Culture);
				} else {
					shortDateString = dateTime1.ToShortDateString();
				}
			}
			return shortDateString;
		}

		/// <summary>
		/// Repaints on provider changes, except while UpdateChart is reading, so the reading itself
		/// causes no extra invalidation.
		/// </summary>
		private void OnDataChanged(object sender, DataChangedEventArgs e) {
			if ((updateFlags & UpdateFlags.Suspended) == 0) {
				chart.InvalidateComponents(RepaintFlags.DataChanged | RepaintFlags.Invalidate);
			}
		}

		/// <summary>
		/// Uses the same ChangedEvent test as SubscribeDataChanged, so providers that were never
		/// subscribed are never unsubscribed.
		/// </summary>
		internal void UnsubscribeDataChanged() {
			if (dataProvider != null && (dataProvider.Flags & DataProviderFlags.ChangedEvent) != 0)
				dataProvider.DataChanged -= dataChangedHandler;
		}
		
		internal void SubscribeDataChanged() {
			if (dataProvider != null && (dataProvider.Flags & DataProviderFlags.ChangedEvent) != 0)
				dataProvider.DataChanged += dataChangedHandler;
		}
		
		internal void UpdateChart() {
			chart.BeginUpdate();
			updateFlags |= UpdateFlags.Suspended;
			// The finally clears Suspended and calls EndUpdate even when ReadData throws, for
			// example on a string that fails to parse.
			try {
				ReadData();
			} finally {
				updateFlags &= ~UpdateFlags.Suspended;
				chart.EndUpdate();
			}
		}

		private void ReadData() {
			if (dataProvider == null)
				return;
			IDataEx iDataEx = ((IDualData)chart).RawData;
			FieldMapCollection fields;
			PropertyDescriptorCollection properties;
			int position;
			// With no first row, the raw data is cleared, and the displayed data too when it is a
			// separate object. Random sample data is shown at design time or when the provider
			// forces it.
			if (!ReadFieldMap(out fields, out properties, out position)) {
				iDataEx.Clear();
				IDataEx data = ((IDualData)chart).Data;
				if (iDataEx != data)
					data.Clear();
				IDataProviderEx iDataProviderEx = dataProvider as IDataProviderEx;
				if (chart.IsDesignMode || (iDataProviderEx != null && iDataProviderEx.ForceRandomData))
					chart.RandomData.Update();
				return;
			}
			FieldUsageCounts counts = new FieldUsageCounts(fields, properties);
			// Unless KeepScale is set, axis scales are reset so they fit the new values.
			if ((style & DataSourceStyles.KeepScale) == 0)
				((IDataAmbient)chart).ResetAxesScale();
			UpdateAxisFormat(counts);
			// Conditional attributes stop updating during the write and are recalculated once
			// afterwards, only when the chart has any to serialize.
			if (chart.ShouldSerializeConditionalAttributes())
				chart.ConditionalAttributes.SuspendUpdate();
			bool transposed;
			// Has to run before ReadValues: it clears the data and fixes the series and point
			// counts that ReadValues writes into.
			SetDataSize(iDataEx, counts, out transposed);
			ReadValues(iDataEx, fields, properties, counts, transposed);
			ReadSeriesLegends(iDataEx, fields, properties, transposed);
			iDataEx.CommitChanges();
			if (chart.ShouldSerializeConditionalAttributes()) {
				chart.ConditionalAttributes.ResumeUpdate();
				chart.ConditionalAttributes.Recalculate();
			}
			// Restores the position saved when not rewinding; with RewindBeforeReading, position
			// is -1, which leaves the provider before its first row.
			dataProvider.Position = position;
		}

		/// <summary>
		/// Returns false when the provider has no row. On success the provider sits on its first
		/// row, so ReadValues starts from Current with a do/while.
		/// </summary>
		private bool ReadFieldMap(out FieldMapCollection fields, out PropertyDescriptorCollection properties, out int position) {
			fields = fieldMap;
			properties = null;
			IDataProviderEx iDataProviderEx = dataProvider as IDataProviderEx;
			if (iDataProviderEx != null)
				fields = iDataProviderEx.TransformFieldMap(fieldMap);
			position = -1;
			if ((style & DataSourceStyles.RewindBeforeReading) == 0)
				position = dataProvider.Position;
			else
				dataProvider.Position = -1;
			if (!dataProvider.MoveNext())
				return false;
			properties = dataProvider.GetItemProperties();
			// An empty or missing map is built from the item properties, so an unconfigured source
			// still charts every field with its default usage.
			if (fields == null || fields.Count == 0) {
				fields = new FieldMapCollection(this);
				fields.BuildFromProperties(properties);
			}
			return true;
		}
				
		/// <summary>
		/// Example: 10 rows and 3 Value fields give 3 series of 10 points, or 10 series of 3 points
		/// when transposed. Exactly one XValue field with more than one Value field cancels
		/// Transpose. A Count of -1 gives 1 series when transposed and 0 points otherwise.
		/// </summary>
		private void SetDataSize(IDataEx data, FieldUsageCounts counts, out bool transposed) {
			transposed = (style & DataSourceStyles.Transpose) != 0;
			if (counts.XValueCount == 1 && counts.ValueCount > 1)
				transposed = false;
			int pointCount = dataProvider.Count;
			int series;
			int points;
			if (transposed) {
				series = pointCount == -1 ? 1 : pointCount;
				points = counts.ValueCount;
			} else {
				series = counts.ValueCount;
				points = pointCount != -1 ? pointCount : 0;
			}
			IDataProviderEx iDataProviderEx = dataProvider as IDataProviderEx;
			// Providers flagged RequiredDataSize are also given the computed dimensions.
			if (iDataProviderEx != null && (dataProvider.Flags & DataProviderFlags.RequiredDataSize) != 0) {
				iDataProviderEx.Series = series;
				iDataProviderEx.Points = points;
			}
			data.Clear();
			data.Series = series;
			data.Points = points;
		}

		/// <summary>
		/// A DateTime XValue or Label field switches the X axis labels to Date unless they already
		/// use a date format; otherwise a date format is turned off.
		/// </summary>
		private void UpdateAxisFormat(FieldUsageCounts counts) {
			Axis axisX = chart.AllSeries.AxisX;
			if (counts.IsDateTime) {
				if (!axisX.LabelsFormat.IsDateTime)
					axisX.LabelsFormat.Format = AxisFormat.Date;
			} else {
				if (axisX.LabelsFormat.IsDateTime)
					axisX.LabelsFormat.Format = AxisFormat.None;
			}
		}

		private void ReadValues(IDataEx data, FieldMapCollection fields, PropertyDescriptorCollection properties, FieldUsageCounts counts, bool transposed) {
			Axis axisX = chart.AllSeries.AxisX;
			IDataProviderEx iDataProviderEx = dataProvider as IDataProviderEx;
			// When DynamicSeriesIndex is false, indexes do not move within a row, so the positions
			// come from ColumnHeading and RowHeading fields; providers that are not
			// IDataProviderEx always advance them.
			bool dynamicIndex = iDataProviderEx == null ? true : iDataProviderEx.DynamicSeriesIndex;
			TypeCode nullTypeCode = Type.GetTypeCode(DBNull.Value.GetType());
			IDataArray values;
			IDataArray xValues;
			IDataArray fromValues;
			ILabelCollection labels;
			ILabelCollection keyLabels;
			GetDataArrays(data, counts, transposed, out values, out xValues, out fromValues, out labels, out keyLabels);
			StringBuilder labelBuilder = new StringBuilder(512);
			StringBuilder keyLabelBuilder = new StringBuilder(512);
			int series = 0, xSeries = 0, point = 0, xPoint = 0, labelIndex = 0;
			do {
				object current = dataProvider.Current;
				foreach (FieldMap field in fields) {
					// A field whose name is not among the item properties is skipped and moves no
					// index.
					PropertyDescriptor descriptor = properties.Find(field.Name, true);
					if (descriptor == null)
						continue;
					TypeCode typeCode = Type.GetTypeCode(descriptor.PropertyType);
					if (iDataProviderEx != null)
						iDataProviderEx.CurrentFieldUsage = field.Usage;
					object fieldValue = descriptor.GetValue(current);
					bool isNull;
					if (fieldValue == null)
						isNull = true;
					else
						isNull = Type.GetTypeCode(fieldValue.GetType()) == nullTypeCode;
					switch (field.Usage) {
						case FieldUsage.Value:
							// A null Value or XValue is stored as the same fixed constant, while a
							// null FromValue becomes 0.
							values[series, point] = isNull ? 1E108 : ConvertToDouble(typeCode, fieldValue);
							if (dynamicIndex) {
								if (transposed)
									point++;
								else
									series++;
							}
							break;
						case FieldUsage.XValue:
							xValues[xSeries, xPoint] = isNull ? 1E108 : ConvertToDouble(typeCode, fieldValue);
							if (dynamicIndex) {
								if (transposed)
									xPoint++;
								else
									xSeries++;
							}
							break;
						case FieldUsage.FromValue:
							// Moves no index, so it writes to the slot the next Value field fills;
							// with dynamic indexing, its place before or after a Value field in
							// the map decides which series it pairs with.
							fromValues[series, point] = isNull ? 0 : ConvertToDouble(typeCode, fieldValue);
							break;
						case FieldUsage.Label: {
							if (isNull || labels == null)
								break;
							string label = FormatLabel(typeCode, fieldValue, axisX);
							// A single label field that is not transposed is written at once;
							// otherwise the parts are joined, so "North" and "Q1" become "North -
							// Q1" with the default separator.
							if (counts.LabelCount == 1 && !transposed) {
								labels[labelIndex] = label;
							} else {
								if (labelBuilder.Length != 0)
									labelBuilder.Append(LabelSeparator);
								labelBuilder.Append(label);
							}
							break;
						}
						case FieldUsage.KeyLabel: {
							if (isNull || keyLabels == null)
								break;
							string label = FormatLabel(typeCode, fieldValue, axisX);
							if (counts.KeyLabelCount == 1 && !transposed) {
								keyLabels[labelIndex] = label;
							} else {
								if (keyLabelBuilder.Length != 0)
									keyLabelBuilder.Append(LabelSeparator);
								keyLabelBuilder.Append(label);
							}
							break;
						}
						case FieldUsage.ColumnHeading:
							// The value is truncated to int, so 2.7 gives series 2, and it sets
							// the Y and X series together.
							series = xSeries = (int)ConvertToDouble(typeCode, fieldValue);
							break;
						case FieldUsage.RowHeading:
							// A row heading repositions Y, X and label writes for the rest of this
							// row, and the end-of-row increment continues from it.
							int row = (int)ConvertToDouble(typeCode, fieldValue);
							xPoint = row;
							point = row;
							labelIndex = row;
							break;
					}
				}
				if (transposed)
					InitializeSeriesAttributes(data);
				if (labels != null && (counts.LabelCount > 1 || (counts.LabelCount == 1 && transposed))) {
					labels[labelIndex] = labelBuilder.ToString();
					labelBuilder.Length = 0;
				}
				if (keyLabels != null && (counts.KeyLabelCount > 1 || (counts.KeyLabelCount == 1 && transposed))) {
					keyLabels[labelIndex] = keyLabelBuilder.ToString();
					keyLabelBuilder.Length = 0;
				}
				// Advances to the next row: transposed rows move to the next series, and normal
				// rows to the next point with the series reset to 0.
				if (transposed) {
					series++;
					xSeries++;
					point = xPoint = 0;
				} else {
					point++;
					xPoint++;
					xSeries = series = 0;
				}
				labelIndex++;
			} while (dataProvider.MoveNext());
		}

		private static void InitializeSeriesAttributes(IData data) {
			SeriesAttributesCollection seriesAttributes = data.GetSeriesAttributes();
			seriesAttributes.SyncWithData(data);
		}

		/// <summary>
		/// The X array is fetched only when XValue fields exist and is marked Shared exactly when
		/// there is one. KeepLabels leaves both label collections null, so ReadValues skips labels
		/// and the existing ones stay.
		/// </summary>
		private void GetDataArrays(IDataEx data, FieldUsageCounts counts, bool transposed, out IDataArray values, out IDataArray xValues, out IDataArray fromValues, out ILabelCollection labels, out ILabelCollection keyLabels) {
			values = data.Y;
			if (counts.XValueCount > 0) {
				xValues = data.X;
				xValues.Shared = (counts.XValueCount == 1);
			}
			else
				xValues = null;
			if (counts.FromValueCount > 0)
				fromValues = data.YFrom;
			else
				fromValues = null;
			labels = null;
			keyLabels = null;
			if ((style & DataSourceStyles.KeepLabels) == 0) {
				// When transposed, labels and keyLabels are the same series attributes collection,
				// so a key label written later at the same index replaces the label.
				labels = transposed ? data.GetSeriesAttributes() : data.GetValuesLegend(false);
				labels.Clear();
				keyLabels = transposed ? data.GetSeriesAttributes() : data.GetValuesLegend(true);
				keyLabels.Clear();
			}
		}
		
		/// <summary>
		/// Writes the series legend, or the point legend when transposed. It is skipped under
		/// KeepSeriesLegend or when the provider lacks ColumnNames. Column items from
		/// PostColumnItems take priority; otherwise the display names of the Value fields are used,
		/// in map order.
		/// </summary>
		private void ReadSeriesLegends(IDataEx data, FieldMapCollection fields, PropertyDescriptorCollection properties, bool transposed) {
			DataProviderFlags dataProviderFlags = dataProvider.Flags;
			if ((style & DataSourceStyles.KeepSeriesLegend) != 0)
				return;
			if ((dataProviderFlags & DataProviderFlags.ColumnNames) == 0)
				return;
			IDataProviderEx iDataProviderEx = dataProvider as IDataProviderEx;
			InitializeSeriesAttributes(data);
			ILabelCollection iLabelCollection = transposed ? data.GetValuesLegend(false) : data.GetSeriesAttributes();
			iLabelCollection.Clear();
			if (iDataProviderEx == null) {
				properties = null;
			} else {
				properties = iDataProviderEx.PostColumnItems();
				if (properties != null) {
					int legendIndex = 0;
					foreach (PropertyDescriptor propertyDescriptor in properties)
						iLabelCollection[legendIndex++] = propertyDescriptor.DisplayName;
					// Clearing fields makes the method return next, so the field map does not
					// overwrite the names just written.
					fields = null;
				}
			}
			if (fields == null)
				return;
			int labelIndex = 0;
			foreach (FieldMap item in fields) {
				if (item.Usage != FieldUsage.Value)
					continue;
				string displayName = item.DisplayName;
				if (properties != null) {
					PropertyDescriptor descriptor = properties.Find(item.Name, true);
					if (descriptor != null)
						displayName = descriptor.DisplayName;
				}
				iLabelCollection[labelIndex++] = displayName;
			}
		}

		/// <summary>
		/// Finds a table behind the source: a DataTable itself, the table of a BindingSource's
		/// DataView, or the table of a BindingSource's DataSet named by DataMember, or its first
		/// table. Anything else gives null.
		/// </summary>
		private static DataTable GetDataTable(object source) {
			DataTable table = source as DataTable;
			if (table != null)
				return table;
			BindingSource bindingSource = source as BindingSource;
			if (bindingSource == null)
				return null;
			DataView dataView = bindingSource.List as DataView;
			if (dataView != null)
				return dataView.Table;
			DataSet dataSet = bindingSource.DataSource as DataSet;
			if (dataSet == null)
				return null;
			if (!string.IsNullOrEmpty(bindingSource.DataMember))
				return dataSet.Tables[bindingSource.DataMember];
			return dataSet.Tables[0];
		}
		
		/// <include file='doc.xml' path='doc/class[@name="DataSourceSettings"]/ReloadData/*'/>
		public void ReloadData() {
			// Rereads the current provider without detecting it again.
			UpdateChart();
		}

		/// <summary>
		/// Gets the chart field mapping that reflects an association between a data source field names and the data usage that supposed for each one.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
		public FieldMapCollection Fields {
			get { 
				if (fieldMap == null)
					fieldMap = new FieldMapCollection(this);
				return fieldMap; 
			}
		}

		/// <summary>
		/// Gets or sets the Chart data source behaviour.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public DataSourceStyles Style { get { return style; } set { style = value; } }

		/// <summary>
		/// Unlike the DataSource setter, this moves no DataChanged subscription and reads no data.
		/// </summary>
		internal void AssignDataSource(object source) {
			dataSource = source;
			dataProvider = DetectDataProvider(dataSource, chart);
		}

		/// <summary>
		/// Gets or sets the data source that Chart will display. 
		/// </summary>
		/// <remarks>
		/// <para>
		/// The data source can be an IBindingList, IListSource, IDataReader, IEnumerable, ICollection, IList, DataSet, DataTable, or a DataViewManager. If the data source is an IBindingListView, it can support sorting and filtering in the Chart control.
		/// </para>
		/// </remarks>
		/// <example>
		/// <code lang="C#">
		/// // C# example:
		/// DataSet myDataSet = new DataSet();
		/// // Fill myDataSet object with data
		/// chart.DataSource = myDataSet.Tables[0];
		/// </code>
		/// <code lang="VB">
		/// ' Visual Basic .NET example:
		/// Dim myDataSet As New DataSet()
		/// ' Fill myDataSet object with data
		/// chart.DataSource = myDataSet.Tables(0)
		/// </code>
		/// </example>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource
		{
			get => dataSource;
			set {
				var oldValue = dataSource;
				updateFlags &= ~UpdateFlags.Dirty;
				bool update = false;
				var table = default(DataTable);
				table = GetDataTable(value);
				if (table == null) {
					var dataView = value as DataView;
					if (dataView != null)
						table = dataView.Table;
					else
						table = value as DataTable;
				}
				// A table with rows always triggers an immediate read.
				if (table != null && table.Rows.Count != 0)
					update = true;
				dataSource = value;
				RefreshDataProvider();
				// An immediate read is skipped only for a BindingManagerProvider flagged
				// DelayReadToBind over a table without rows.
				if (dataProvider != null) {
					if (!(dataProvider is DataProviders.BindingManagerProvider))
						update = true;
					if ((dataProvider.Flags & DataProviderFlags.DelayReadToBind) == 0)
						update = true;
				}
				string tableName = table == null ? "" : table.TableName;
				bool isWizardTable = tableName == "DravoTec.Wizard.DataTable";
				// Two special table names are handled first: the first shows random data, and the
				// second swaps in the object stored under "Data" in the table's ExtendedProperties
				// and reads that.
				if (isWizardTable || tableName == "DravoTec.Wizard.DesignData") {
					if (isWizardTable) {
						chart.RandomData.Update();
						return;
					}
					dataSource = table.ExtendedProperties["Data"];
					RefreshDataProvider();
					UpdateChart();
					return;
				}
				if (update) {
					UpdateChart();
					return;
				}
				// At run time, data that is not read now is only invalidated, to be read on a
				// later update.
				if (!chart.IsDesignMode) {
					chart.InvalidateComponents(RepaintFlags.DataChanged | RepaintFlags.Invalidate);
					return;
				}
				// At design time, a replaced source is reported to the chart before random data is
				// shown.
				if (oldValue != null)
					((IDataAmbient)chart).ChangeDataSourceAtDesignTime();
				chart.RandomData.Update();
			}
		}

		/// <summary>
		/// Gets or sets the Label Separator to use when combining dissimilar columns into a single label.
		/// </summary>
		[DefaultValue(" - ")]
		public string LabelSeparator { get => labelSeparator == null ? DefaultLabelSeparator : labelSeparator; set => labelSeparator = value; }

		/// <summary>
		/// Counts fields by usage; ColumnHeading and RowHeading are not counted. The counts include
		/// fields missing from the properties, even though ReadValues skips those. IsDateTime is
		/// true if any XValue or Label field has a DateTime property, and checking stops once it is
		/// true.
		/// </summary>
		private class FieldUsageCounts {
			public readonly int ValueCount;
			public readonly int XValueCount;
			public readonly bool IsDateTime;
			public readonly int FromValueCount;
			public readonly int LabelCount;
			public readonly int KeyLabelCount;

			public FieldUsageCounts(FieldMapCollection fields, PropertyDescriptorCollection properties) {
				foreach (FieldMap fieldMap_ in fields) {
					bool isXOrLabel = false;
					switch (fieldMap_.Usage) {
						case FieldUsage.Value:
							ValueCount++;
							break;
						case FieldUsage.KeyLabel:
							KeyLabelCount++;
							break;
						case FieldUsage.XValue:
							XValueCount++;
							isXOrLabel = true;
							break;
						case FieldUsage.FromValue:
							FromValueCount++;
							break;
						case FieldUsage.Label:
							LabelCount++;
							isXOrLabel = true;
							break;
					}
					if (!isXOrLabel || IsDateTime)
						continue;
					PropertyDescriptor propertyDescriptor_ = properties.Find(fieldMap_.Name, true);
					if (propertyDescriptor_ != null && Type.GetTypeCode(propertyDescriptor_.PropertyType) == TypeCode.DateTime) {
						IsDateTime = true;
					}
				}
			}
		}

		/// <summary>
		/// Bit values combined with | and cleared with &amp;~ in updateFlags.
		/// </summary>
		private enum UpdateFlags {
			Suspended = 1,
			Dirty = 2,
		}
	}
}
