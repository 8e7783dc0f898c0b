/*
 * Generates placeholder chart data: a provider that acts as a cursor over a fixed number of
 * points, where each column's value is produced on demand by a property descriptor instead of
 * being read from a source. TransformFieldMap builds or rewrites the field map first, then
 * GetItemProperties creates one RandomPropertyDescriptor per column with names that match that
 * map, and PostColumnItems adds series columns in cross-tab mode. The consumer moves with
 * MoveNext, reads Current and sets CurrentFieldUsage before each GetValue. Values come from two
 * ValueRange instances, Y as a random walk and X as one sorted sample, optionally reshaped in
 * batches by the gallery's design object.
 */
using System;
using System.ComponentModel;
using DravoTec.WinForms.Internal;
using System.Globalization;

namespace DravoTec.WinForms.DataProviders {
	/// <summary>
	/// Provides random data for a chart, including cross tabulated layouts.
	/// </summary>
	internal sealed class RandomDataProvider : DravoTec.WinForms.Internal.IDataProviderEx {
		#region members

		/// <summary>
		/// Holds a value range and draws numbers from it; it is a mutable struct held in fields, so
		/// the cached sorted sample survives only because the methods are called directly on those
		/// fields.
		/// </summary>
		private struct ValueRange {
			public void Setup(Axis axis, int points, bool presorted, bool negativeValues) {
				double min=axis.Min;
				double max=axis.Max;
				// When auto-scaling or when either bound sits at ±double.MaxValue, a fixed range
				// of 0..100 is used, or -100..100 when negative values are allowed.
				if(axis.AutoScale || min==double.MaxValue || min==-double.MaxValue || max==double.MaxValue || max==-double.MaxValue) {
					max=100;
					min=negativeValues ? -100 : 0;
				}
				if(max<min)
					PersistenceHelper.CorrectMinMax(ref min, ref max);
				m_len=max-min;
				m_max=max;
				m_min=min;
				m_points=points;
				m_presorted=presorted;
			}

			/// <summary>
			/// Unsorted ranges return a fresh random-walk value. Presorted ranges build m_points
			/// values once, pin the ends and sort them, so index (the point index, 0..m_points-1)
			/// gives rising values.
			/// </summary>
			public double GetSampledValue(Random random, double val, int index, bool fromValues, bool isFromValue) {
				if(!m_presorted)
					return GetRandomValue(random, val, fromValues, isFromValue);
				if(m_randomLabels==null) {
					m_randomLabels=new double[m_points];
					for(int i=0;i<m_points;i++) {
						val=GetRandomValue(random, val, fromValues, isFromValue);
						m_randomLabels[i]=val;
					}
					// Pinning the first slot at 1% above the minimum, and the last (except for
					// from-values) at 1% below the maximum, makes the sorted sample span nearly
					// the whole range.
					m_randomLabels[0]=m_min+m_len/100;
					if(!isFromValue)
						m_randomLabels[m_points-1]=m_max-m_len/100;
					Array.Sort(m_randomLabels);
				}
				return m_randomLabels[index];
			}
			
			/// <summary>
			/// With fromValues the range is cut to a third: from-values start in the bottom third
			/// and other values in the top third. Example: range 0..100 puts from-values in 0..33.3
			/// and to-values in 66.7..100.
			/// </summary>
			public double GetRandomValue(Random random, double val, bool fromValues, bool isFromValue) {
				double range=m_len;
				double min=m_min;
				if(fromValues) {
					const double THIRTY_PERCENT=3;
					range/=THIRTY_PERCENT;
					if(!isFromValue)
						min=m_min+range*2;
				}
				// NaN marks the first call for a column and gives a uniform draw; later calls walk
				// from the previous value instead.
				if(double.IsNaN(val))
					return random.NextDouble()*range+min;
				// Each step adds and subtracts independent draws of up to a fifth of the full
				// range. Example: len 100, val 50, add 12, sub 7 gives 55.
				const double TWENTY_PERCENT=5;
				double add=m_len/TWENTY_PERCENT*random.NextDouble();
				double sub=m_len/TWENTY_PERCENT*random.NextDouble();
				double newVal=val+add-sub;
				// Out of range, the step is partly undone: below the minimum the subtraction is
				// removed, above the maximum it is applied a second time.
				if(newVal<m_min)
					newVal+=sub;
				else if(newVal>m_max)
					newVal-=sub;
				return newVal;
			}

			public double Minimum {
				get {
					return m_min;
				}
			}

			public double Maximum {
				get {
					return m_max;
				}
			}
			private double m_min;
			private double m_max;
			private double m_len;
			private bool m_presorted;
			private int m_points;
			private double[] m_randomLabels;
		}

		/// <summary>
		/// A column descriptor whose GetValue treats the component as the provider and keeps its
		/// own previous value, so each column walks independently from point to point.
		/// </summary>
		private class RandomPropertyDescriptor : TypedDescriptor {
			public RandomPropertyDescriptor(string name, Type type, int index)
				: base(name, type) {
				m_index=index;
				m_value=double.NaN;
				// Seeding with the column index makes each column's sequence repeat across runs.
				m_rnd=new Random(index);
				m_tc=Type.GetTypeCode(PropertyType);
			}

			public override object GetValue(object component) {
				RandomDataProvider provider=(RandomDataProvider)component;
				TypeCode typeCode=m_tc;
				// While the consumer marks the field as a label, non-date columns return text
				// whatever their declared type.
				if(provider.m_usage==FieldUsage.Label && typeCode!=TypeCode.DateTime)
					typeCode=TypeCode.String;
				// Only numeric columns advance the walk, and this happens on each GetValue call,
				// so reading a column twice moves it twice.
				if(typeCode!=TypeCode.String && typeCode!=TypeCode.DateTime)
					m_value=provider.GenerateRandomValue(m_index, m_value, m_rnd);
				switch(typeCode) {
					case TypeCode.SByte:
					case TypeCode.Byte:
						return (byte)m_value;
					case TypeCode.Int16:
						return (short)m_value;
					case TypeCode.UInt16:
						return (ushort)m_value;
					case TypeCode.Int32:
						return (int)m_value;
					case TypeCode.UInt32:
						return (uint)m_value;
					case TypeCode.Int64:
						return (long)m_value;
					case TypeCode.UInt64:
						return (ulong)m_value;
					case TypeCode.Single:
						return (float)m_value;
					case TypeCode.Double:
						return m_value;
					case TypeCode.Decimal:
						return (decimal)m_value;
					// Dates advance per call through GetPointDate, starting from today.
					case TypeCode.DateTime:
						m_datetime=provider.GetPointDate(m_datetime);
						return m_datetime;
					case TypeCode.String:
						return provider.GetPointLabel(Name);
					default:
						return null;
				}
			}
			
			readonly int m_index;
			double m_value;
			readonly Random m_rnd;
			readonly TypeCode m_tc;
			DateTime m_datetime = DateTime.Today;
		}
		#endregion members
		#region properties

		#region IDataProvider Members

		/// <summary>
		/// Column count comes from the column items if present, else from the field map (series
		/// plus one in cross-tab mode), else from the style flags. Example: 3 series with
		/// FromValues and Labels give 3*2+1 = 7 columns.
		/// </summary>
		PropertyDescriptorCollection IDataProvider.GetItemProperties() {
			PropertyDescriptor[] retVal;
			int len;
			if(ColumnItems!=null)
				len=ColumnItems.Count;
			else if(!FieldMapCollection.IsNullOrEmpty(mFieldMap))
				len=IsLabel ? m_series+1 : mFieldMap.Count;
			else {
				len=m_series;
				if((m_randomStyle&RandomDataStyles.FromValues)!=0)
					len*=2;
				if((m_randomStyle&RandomDataStyles.XValues)!=0)
					++len;
				if((m_randomStyle&RandomDataStyles.Labels)!=0)
					++len;
			}
			retVal=new PropertyDescriptor[len];
			// Names here must match the names TransformFieldMap produced: "Label" at index 0 and
			// MakeSeriesName(index) elsewhere, so index 1 is "Field 2" in both.
			for(int index=0;index<len;index++) {
				if(ColumnItems!=null) {
					PropertyDescriptor pd=ColumnItems[index];
					retVal[index]=new RandomPropertyDescriptor(pd.Name, pd.PropertyType, index);
				} else if(!FieldMapCollection.IsNullOrEmpty(mFieldMap) && (index<mFieldMap.Count || IsLabel)) {
					if(index<mFieldMap.Count) {
						FieldMap map=mFieldMap[index];
						Type type;
						FieldUsage usage=map.Usage;
						switch(usage) {
							case FieldUsage.KeyLabel:
							case FieldUsage.Label:
								type=typeof(string);
								break;
							case FieldUsage.RowHeading:
								// Row headings are dates only when TransformFieldMap found a
								// DateTime column for them.
								type=m_xValues ? typeof(DateTime) : typeof(string);
								break;
							default:
								type=typeof(double);
								break;
						}
						retVal[index]=new RandomPropertyDescriptor(map.Name, type, index);
					} else
						retVal[index]=new RandomPropertyDescriptor(string.Format(CultureInfo.CurrentCulture, "{0}{1}", CrossTabField, index), typeof(double), index);
				} else if(index==0 && (m_randomStyle&RandomDataStyles.Labels)!=0)
					retVal[index]=new RandomPropertyDescriptor("Label", typeof(string), index);
				else
					retVal[index]=new RandomPropertyDescriptor(MakeSeriesName(index), typeof(double), index);
			}
			return new PropertyDescriptorCollection(retVal);
		}

		object IDataProvider.Current {
			get {
				// Reading Current starts a new point for the design batch in GenerateRandomValue,
				// so the first Value column of each point refills it.
				m_rndCount=0;
				return this;
			}
		}

		int IDataProvider.Position {
			get {
				return m_pointIndex;
			}
			set {
				m_pointIndex=value;
			}
		}

		int IDataProvider.Count {
			get {
				return m_points;
			}
		}

		bool IDataProvider.MoveNext() {
			++m_pointIndex;
			// Clearing the usage keeps a label marking from leaking into the next point.
			m_usage=FieldUsage.Default;
			return m_pointIndex<m_points;
		}
		DataProviderFlags IDataProvider.Flags {
			get {
				var retval = DataProviderFlags.CanSeek;
				// The provider is read-only when it has real column items or a caller-supplied
				// field map.
				if(IsRandomData)
					retval |= DataProviderFlags.ReadOnly;
				return retval;
			}
		}
		/// <summary>
		/// The data never changes, so handlers are not stored.
		/// </summary>
		event DravoTec.WinForms.Internal.DataChangedEventHandler DravoTec.WinForms.Internal.IDataProvider.DataChanged {
			add {}
			remove {}
		}
		#endregion

		#region IDataProviderEx Members
		/// <summary>
		/// Stores the caller's map. An empty map is replaced by one generated from the column items
		/// or the style flags, and a non-empty map has its heading entries rewritten into value,
		/// label or x-value usages.
		/// </summary>
		FieldMapCollection IDataProviderEx.TransformFieldMap(FieldMapCollection mapCollection) {
			mFieldMap=mapCollection;
			if(FieldMapCollection.IsNullOrEmpty(mFieldMap)) {
				if(m_randomStyle==0)
					return null;
				mapCollection=new FieldMapCollection();
				int colNum=0;
				if(ColumnItems!=null) {
					foreach(PropertyDescriptor pd in ColumnItems) {
						if(IsPlottableType(pd.PropertyType)) {
							// With FromValues, plottable columns alternate: even positions become
							// from-values and odd positions become values.
							if((m_randomStyle&RandomDataStyles.FromValues)!=0 && colNum%2==0)
								mapCollection.Add(new FieldMap(pd.Name, FieldUsage.FromValue));
							else
								mapCollection.Add(new FieldMap(pd.Name, FieldUsage.Value));
							++colNum;
						} else if(pd.PropertyType==typeof(string)) {
							if((m_randomStyle&RandomDataStyles.XValues)==0)
								mapCollection.Add(new FieldMap(pd.Name, FieldUsage.Label));
						} else if(pd.PropertyType==typeof(DateTime)) {
							if((m_randomStyle&RandomDataStyles.XValues)==0)
								mapCollection.Add(new FieldMap(pd.Name, FieldUsage.XValue));
						}
					}
				} else {
					if((m_randomStyle&RandomDataStyles.Labels)!=0) {
						mapCollection.Add(new FieldMap("Label", FieldUsage.Label));
						++colNum;
					}
					if((m_randomStyle&RandomDataStyles.XValues)!=0)
						mapCollection.Add(new FieldMap(MakeSeriesName(colNum++), FieldUsage.XValue));
					// Example: 2 series with FromValues and XValues give Field 1 as the x-value,
					// then Fields 2/3 and 4/5 as from/value pairs.
					for(int j=0;j<m_series;j++) {
						if((m_randomStyle&RandomDataStyles.FromValues)!=0)
							mapCollection.Add(new FieldMap(MakeSeriesName(colNum++), FieldUsage.FromValue));
						mapCollection.Add(new FieldMap(MakeSeriesName(colNum++), FieldUsage.Value));
					}
				}
				return mapCollection;
			}
			FieldMapCollection retVal=new FieldMapCollection();
			foreach(FieldMap map in mFieldMap) {
				FieldMap newMap=map;
				if(map.Usage==FieldUsage.ColumnHeading || map.Usage==FieldUsage.RowHeading) {
					newMap=new FieldMap();
					// The column heading's display name turns on cross-tab mode through IsLabel.
					if(map.Usage==FieldUsage.ColumnHeading) {
						m_genericField=map.DisplayName;
						newMap.Usage=FieldUsage.Value;
					} else if(ColumnItems==null)
						newMap.Usage=FieldUsage.Label;
					else {
						// A row heading matching no column keeps the usage of a new FieldMap.
						foreach(PropertyDescriptor pd in ColumnItems) {
							if(pd.Name==map.Name) {
								if(pd.PropertyType==typeof(DateTime)) {
									newMap.Usage=FieldUsage.XValue;
									m_xValues=true;
								} else
									newMap.Usage=FieldUsage.Label;
								break;
							}
						}
					}
					newMap.DisplayName=map.DisplayName;
					newMap.Name=map.Name;
				} else if(map.Usage==FieldUsage.FromValue)
					m_randomFromValue=true;
				retVal.Add(newMap);
			}
			// In cross-tab mode the column items are dropped, so GetItemProperties follows the
			// map, and value entries are added up to series plus one with the names
			// GetItemProperties gives them.
			if(IsLabel) {
				ColumnItems=null;
				while(retVal.Count<m_series+1)
					retVal.Add(new FieldMap(string.Format(CultureInfo.CurrentCulture, "{0}{1}", CrossTabField, retVal.Count), FieldUsage.Value));
			}
			return retVal;
		}

		/// <summary>
		/// Cross-tab mode adds one column per series, named after the generic field with a
		/// zero-based suffix.
		/// </summary>
		PropertyDescriptorCollection IDataProviderEx.PostColumnItems() {
			if(IsLabel) {
				PropertyDescriptor[] descriptors;
				descriptors=new PropertyDescriptor[m_series];
				for(int i=0;i<m_series;i++) {
					descriptors[i]=new RandomPropertyDescriptor(m_genericField+" "+i, null, i);
				}
				return new PropertyDescriptorCollection(descriptors);
			}
			return null;
		}

		bool IDataProviderEx.DynamicSeriesIndex {
			get {
				return true;
			}
		}

		IDataProvider IDataProviderEx.DataProvider {
			get {
				return null;
			}
		}

		FieldUsage IDataProviderEx.CurrentFieldUsage {
			get {
				return m_usage;
			}
			set {
				m_usage=value;
			}
		}

		bool IDataProviderEx.ForceRandomData {
			get {
				return false;
			}
			set {}
		}
		object IDataProviderEx.GetDataSource(Chart chart) {
			return null;
		}

		void IDataProviderEx.SetDataSource(object dataSource) {}

		int IDataProviderEx.Series {
			get { return m_series; }
			// A buffer shorter than the new series count is discarded and reallocated on the next
			// design batch.
			set {
				m_series=value;
				if(m_rndValues==null || m_rndValues.Length<m_series)
					m_rndValues=null;
			}
		}

		int IDataProviderEx.Points {
			get { return m_points; }
			set { m_points=value; }
		}
		#endregion
		#endregion
		#region methods

		/// <summary>
		/// MakeSeriesName
		/// </summary>
		private static string MakeSeriesName(int col) {
			return "Field "+(col+1);
		}

		/// <summary>
		/// IsRandomData
		/// </summary>
		private bool IsRandomData {
			get {
				return ColumnItems!=null || !FieldMapCollection.IsNullOrEmpty(mFieldMap);
			}
		}

		/// <summary>
		/// IsLabel
		/// </summary>
		private bool IsLabel {
			get {
				return !PersistenceHelper.IsNullOrEmpty(m_genericField);
			}
		}
		
		/// <summary>
		/// IsPlottableType
		/// </summary>
		public static bool IsPlottableType(Type type) {
			// Double and Single are checked in addition to the types IsNumericType accepts.
			if(IsNumericType(type))
				return true;
			if(type.Equals(typeof(double)))
				return true;
			if(type.Equals(typeof(double)))
				return true;
			if(type.Equals(typeof(Single)))
				return true;
			return false;
		}

		/// <summary>
		/// IsNumericType
		/// </summary>
		public static bool IsNumericType(Type type) {
			if(type.Equals(typeof(short)))
				return true;
			if(type.Equals(typeof(int)))
				return true;
			if(type.Equals(typeof(long)))
				return true;
			if(type.Equals(typeof(System.UInt16)))
				return true;
			if(type.Equals(typeof(uint)))
				return true;
			if(type.Equals(typeof(ulong)))
				return true;
			if(type.Equals(typeof(byte)))
				return true;
			if(type.Equals(typeof(sbyte)))
				return true;
			if(type.Equals(typeof(float)))
				return true;
			if(type.Equals(typeof(Decimal)))
				return true;
			return false;
		}

		#endregion methods
		#region constructors
		
		/// <summary>
		/// Constructor
		/// </summary>
		public RandomDataProvider(IAmbient chart,int series, int points, PropertyDescriptorCollection columnItems) {
			// The chart argument is cast to Chart, so it must be one.
			m_genericField=string.Empty;
			m_series=series;
			m_points=points;
			ColumnItems=columnItems;
			m_randomStyle=((Chart)chart).RandomData.Style;
			m_randomFromValue=(m_randomStyle&RandomDataStyles.FromValues)!=0;
			AttributesBase atg=chart.GlobalAttributes;
			// Y values walk freely, while X values are presorted so they rise with the point
			// index.
			m_adjustY.Setup(atg.axisY, points, false, (m_randomStyle&RandomDataStyles.NegativeValues)!=0);
			m_adjustX.Setup(atg.axisX, points, true, (m_randomStyle&RandomDataStyles.NegativeValues)!=0);
			if((m_design=(IGalleryDesign)atg.galleryType.GetAttr(atg.galleryIndex, GalleryAttribute.DesignObject, 0, null))!=null) {
				int desiredSeries=m_design.DesiredSeries;
				if(desiredSeries!=-1)
					m_series=desiredSeries;
				else {
					// Without a desired count, the series count is rounded up to a whole number of
					// groups. Example: 5 series with 2 per group gives (5+1)/2*2 = 6.
					int seriesPerGroup=atg.galleryType.GetNumSeries(atg.galleryIndex);
					m_series=(m_series+seriesPerGroup-1)/seriesPerGroup*seriesPerGroup;
				}
				double min=m_adjustY.Minimum;
				double max=m_adjustY.Maximum;
				m_design.SetRange(min, max);
				int desiredPoints=m_design.DesiredPoints;
				if(desiredPoints!=-1) {
					m_points=desiredPoints;
					// X is set up again so its sorted sample has the new point count.
					m_adjustX.Setup(atg.axisX, m_points, true, (m_randomStyle&RandomDataStyles.NegativeValues)!=0);
				}
			}
			// The cursor starts before the first point, and the first MoveNext moves it to 0.
			m_pointIndex=-1;
		}
		#endregion constructors
		#region private members

		internal double GenerateRandomValue(int index, double old_val, Random rnd) {
			double val;
			// X-value columns read the shared sorted sample at the current point, and all other
			// columns walk within the Y range.
			if(m_usage==FieldUsage.XValue)
				val=m_adjustX.GetSampledValue(rnd, old_val, m_pointIndex, false, false);
			else
				val=m_adjustY.GetSampledValue(rnd, old_val, m_pointIndex, m_randomFromValue, m_usage==FieldUsage.FromValue);
			// With a design object, values come in batches of the series size. The walked value
			// seeds slot 0, the design object fills the buffer, and successive Value columns of a
			// point take successive slots. Example: 3 series return slots 0, 1 and 2, and a fourth
			// read refills.
			if(m_design != null && m_usage==FieldUsage.Value) {
				if(m_rndValues==null)
					m_rndValues=new double[m_series];
				if(m_rndCount==0 || m_rndCount==m_rndValues.Length) {
					m_rndValues[0]=val;
					m_design.GetRandomData(m_rndValues, rnd, index, m_series, m_pointIndex, m_points);
					m_rndCount=0;
				}
				return m_rndValues[m_rndCount++];
			}
			return val;
		}

		internal string GetPointLabel(string name) {
			string value;
			if(m_design!=null)
				value=m_design.GetLabel(m_pointIndex);
			else
				value=string.Empty;
			// Fallback labels number points from one. Example: name "Label" at point index 2 gives
			// "Label 3".
			if(string.IsNullOrEmpty(value))
				value=name +" "+(m_pointIndex+1).ToString(CultureInfo.CurrentCulture);
			return value;
		}

		internal DateTime GetPointDate(DateTime dateTime) {
			// On point 0 the date steps back by the point count, so with one read per point the
			// last point lands on the starting day. Example: 5 points run from today minus 4 up to
			// today.
			if(m_pointIndex==0)
				dateTime=dateTime.AddDays(-m_points);
			return dateTime.AddDays(1);
		}
		#endregion
		#region private data

		/// <summary>
		/// Constants
		/// </summary>
		private const string CrossTabField = "CrossTabField";

		private int m_series;

		private int m_points;

		private int m_pointIndex;

		private ValueRange m_adjustY;

		private ValueRange m_adjustX;

		private IGalleryDesign m_design;

		private FieldMapCollection mFieldMap;

		/// <summary>
		/// ColumnItems
		/// </summary>
		private PropertyDescriptorCollection ColumnItems;

		/// <summary>
		/// FieldUsage
		/// </summary>
		private FieldUsage m_usage;

		/// <summary>
		/// Values
		/// </summary>
		private double[] m_rndValues;

		/// <summary>
		/// RndCounter
		/// </summary>
		private int m_rndCount;

		/// <summary>
		/// GenericField
		/// </summary>
		private string m_genericField;

		/// <summary>
		/// RandomStyle
		/// </summary>
		private RandomDataStyles m_randomStyle;

		/// <summary>
		/// RandomFromValue
		/// </summary>
		private bool m_randomFromValue;

		/// <summary>
		/// Set when a row heading maps to a DateTime column. It makes GetItemProperties type that
		/// column as DateTime.
		/// </summary>
		private bool m_xValues;

		#endregion private data
	}
}
