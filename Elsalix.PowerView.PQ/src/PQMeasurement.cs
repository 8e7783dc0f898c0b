/*
 * Holds one measured series of float samples for a power-quality channel, with optional per-sample
 * flags, an optional 10-second time axis and cached minimum and maximum values. Replacing or
 * appending whole arrays through AsArray, BinaryData, the data constructors, AppendRange and the
 * ratio-array Rescale recomputes the cached extremes. AddItem only widens them, and indexer writes
 * leave them untouched. For XML, samples, flags and the raw 10-second axis travel as BinaryData
 * properties, while Name and the parent link are not serialized. Quantity details and the shared
 * time axis come from the parent channel, so ParentChannel has to be set before QuantityInfo or
 * Times give more than the empty default.
 */
namespace Elsalix.PowerView.PQ
{
    using Calculator;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Equality and hashing hinge on ID, and each instance starts with its own GUID, so two
    /// measurements with identical samples but different IDs are not Equal; IsDeepCopyOf is the
    /// comparison that ignores ID.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/PQData.xsd"), DesignerCategory("code"), GeneratedCode("xsd", "2.0.50727.42"), DebuggerDisplay("Name = {Name}")]
    public class PQMeasurement : INotifyPropertyChanged, IPQSimpleProperties, ISupportUnitPrefixScaling, ISupportQuantityUnit, ISupportQuantityInfo, IPQMeasurement, IPQMeasurementInfo, IUniqueDeepCopy, ITypeInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The owning channel sets this back-reference, and XML leaves it out, so after
        /// deserialization it stays null until assigned; QuantityInfo, Times and ToString read it.
        /// </summary>
        [XmlIgnore]
        public PQChannel ParentChannel;
        /// <summary>
        /// Each new instance gets its own GUID; the ID setter and GetUniqueDeepCopy replace it.
        /// </summary>
        private string _idField = Guid.NewGuid().ToString();
        private string _nameField;
        private IntervalType _intervalTypeField;
        private bool _intervalTypeFieldSpecified;
        private UnitInfo _unitInfoField;
        private FeatureValues _featureValuesField;

        /// <summary>
        /// Sample buffer; null means the measurement has no data.
        /// </summary>
        [XmlIgnore]
        private float[] _actualValue;

        private ConversionConstants conversionConstantsField;

        [XmlIgnore]
        public float[] AsArray
        {
            get
            {
                return this._actualValue;
            }
            // Stores the given array reference itself and recomputes Min and Max over it; later
            // writes into that array through the getter do not refresh them.
            private set
            {
                this._actualValue = value;
                this.CalculateFeatureValues();
            }
        }

        public DateTime[] Times
        {
            get
            {
                // Frequency10sDetailed measurements that carry their own raw axis use the adjusted
                // 10-second stamps; every other case uses the parent record's shared time axis,
                // which is null when the channel has no parent record.
                if (this.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed && this._timeAxis10S != null)
                    return this.ActualTimeAxis10s;
                else
                    return this.ParentChannel.ParentRecord?.ParentPQDataSingleRecord.PQTimeAxis.ActualDateTime;
            }
        }
        private DateTime[] _timeAxis10S;

        public void SetData(float[] values)
        {
            this.AsArray = values;
        }

        public void SetFlags(int[] values)
        {
            this.Flags = values;
        }

        /// <summary>
        /// Element writes bypass CalculateFeatureValues, so Min, Max and MaxAbsoluteValue keep
        /// their old values until it is called.
        /// </summary>
        [XmlIgnore]
        public float this[int index]
        {
            get
            {
                return this._actualValue[index];
            }
            set
            {
                this._actualValue[index] = value;
            }
        }

        [XmlIgnore]
        public int Length => this._actualValue.Length;

        [XmlIgnore]
        public FeatureValues FeatureValues
        {
            get
            {
                return this._featureValuesField;
            }
            set
            {
                this._featureValuesField = value;
                this.OnPropertyChanged("FeatureValues");
            }
        }

        /// <summary>
        /// XML carrier for the samples: the getter wraps the current array, and the setter goes
        /// through AsArray so deserialized data gets its Min and Max computed. A payload that is
        /// not a float array becomes null through the as-cast, leaving the measurement without
        /// data.
        /// </summary>
        public BinaryData BinaryData
        {
            get
            {
                if (this._actualValue != null)
                {
                    return new BinaryData(this._actualValue);
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    this.AsArray = value.ToArray() as float[];
                }
                else
                {
                    this.AsArray = null;
                }
            }
        }

        /// <summary>
        /// Read from the cached feature values, not from the samples.
        /// </summary>
        [XmlIgnore]
        public float Max => (float)this._featureValuesField[FeatureType.Max].Data;

        [XmlIgnore]
        public float Min => (float)this._featureValuesField[FeatureType.Min].Data;

        [XmlAttribute]
        public string ID
        {
            get
            {
                return this._idField;
            }
            set
            {
                this._idField = value;
            }
        }

        [XmlIgnore]
        public string Name
        {
            get
            {
                return this._nameField;
            }
            set
            {
                this._nameField = value;
            }
        }

        public IntervalType IntervalType
        {
            get
            {
                return this._intervalTypeField;
            }
            set
            {
                this._intervalTypeField = value;
                // Keeps the XmlSerializer Specified flag in step: Undefined is left out of the
                // XML, and any other value is written.
                this._intervalTypeFieldSpecified = value != IntervalType.Undefined;
            }
        }

        [XmlIgnore]
        public bool IntervalTypeSpecified
        {
            get
            {
                return this._intervalTypeFieldSpecified;
            }
            set
            {
                this._intervalTypeFieldSpecified = value;
            }
        }

        public UnitInfo UnitInfo
        {
            get
            {
                return this._unitInfoField;
            }
            set
            {
                this._unitInfoField = value;
            }
        }

        /// <summary>
        /// Creates empty feature values, empty conversion constants and an empty unit; every public
        /// constructor reaches this one, directly or through another constructor.
        /// </summary>
        protected PQMeasurement()
        {
            this.conversionConstantsField = new ConversionConstants();
            this._featureValuesField = new FeatureValues();
            this.UnitInfo = UnitInfo.Empty;
        }

        public PQMeasurement(IntervalType intervalType)
            : this()
        {
            this.IntervalType = intervalType;
        }

        public PQMeasurement(IntervalType intervalType, UnitInfo unitInfo)
            : this()
        {
            this.IntervalType = intervalType;
            this._unitInfoField = unitInfo;
        }

        public PQMeasurement(IntervalType intervalType, UnitInfo unitInfo, float[] actualData)
            : this(intervalType, unitInfo)
        {
            this.AsArray = actualData;
        }

        public PQMeasurement(IntervalType intervalType, Unit unit)
            : this()
        {
            this.IntervalType = intervalType;
            this._unitInfoField = new UnitInfo(unit);
        }

        public PQMeasurement(IntervalType intervalType, Unit unit, float[] actualData)
            : this()
        {
            this.IntervalType = intervalType;
            this._unitInfoField = new UnitInfo(unit);
            this.AsArray = actualData;
        }

        public PQMeasurement(IntervalType intervalType, Unit unit, float[] actualData, int[] flag)
            : this()
        {
            this.IntervalType = intervalType;
            this._unitInfoField = new UnitInfo(unit);
            this.AsArray = actualData;
            this.Flags = flag;
        }

        /// <summary>
        /// The stamps become the measurement's own raw 10-second axis, which Times prefers for
        /// Frequency10sDetailed quantities.
        /// </summary>
        public PQMeasurement(IntervalType intervalType, Unit unit, float[] actualData, int[] flag, DateTime[] timeStamps)
            : this()
        {
            this.IntervalType = intervalType;
            this._unitInfoField = new UnitInfo(unit);
            this.AsArray = actualData;
            this.Flags = flag;
            this.TimeAxis10s = timeStamps;
        }

        /// <summary>
        /// Only ever grows: a null buffer is created at the requested size, a shorter one is
        /// resized keeping its values and padding with zeros, and a long enough one is left alone.
        /// Feature values are not touched.
        /// </summary>
        public void AllocateBuffer(int size)
        {
            if (this._actualValue == null)
            {
                this._actualValue = new float[size];
            }
            else if (this._actualValue.Length < size)
            {
                Array.Resize(ref this._actualValue, size);
            }
        }

        /// <summary>
        /// Grows the buffer to index + 1 when needed, so writing index 5 into a 3-element buffer
        /// gives 6 elements with zeros at 3 and 4. Min and Max are only widened by the new item:
        /// overwriting an old extreme does not narrow them, and the padding zeros are not counted.
        /// </summary>
        public void AddItem(int index, float item)
        {
            if (this._actualValue == null || index >= this._actualValue.Length)
            {
                this.AllocateBuffer(index + 1);
            }
            this._actualValue[index] = item;
            this.UpdateFeatures(item);
        }

        /// <summary>
        /// NaN samples are skipped; otherwise the item replaces the cached Min or Max only when it
        /// lies beyond it. No PropertyChanged is raised here.
        /// </summary>
        private void UpdateFeatures(float item)
        {
            if (float.IsNaN(item))
            {
                return;
            }
            if ((float)this._featureValuesField[FeatureType.Min].Data > item)
            {
                this._featureValuesField[FeatureType.Min].Data = item;
            }
            if ((float)this._featureValuesField[FeatureType.Max].Data < item)
            {
                this._featureValuesField[FeatureType.Max].Data = item;
            }
        }

        /// <summary>
        /// Full recomputation. Null data resets to fresh feature values. Non-empty data seeds Min
        /// with float.MaxValue and Max with float.MinValue (the most negative float), then folds in
        /// every sample, and a seed that survives, as when all samples are NaN, becomes 0. For [3,
        /// -1, NaN] this gives Min -1 and Max 3; for [NaN, NaN] both are 0. An empty array skips
        /// the seeding, so the previous extremes stay.
        /// </summary>
        public void CalculateFeatureValues()
        {
            if (this._actualValue == null)
            {
                this._featureValuesField = new FeatureValues();
                return;
            }
            if (this._actualValue.Length != 0)
            {
                this._featureValuesField[FeatureType.Min].Data = float.MaxValue;
                this._featureValuesField[FeatureType.Max].Data = float.MinValue;
            }
            foreach (var value in this._actualValue)
            {
                this.UpdateFeatures(value);
            }
            if ((float)this._featureValuesField[FeatureType.Max].Data == float.MinValue)
            {
                this._featureValuesField[FeatureType.Max].Data = 0.0;
            }
            if ((float)this._featureValuesField[FeatureType.Min].Data == float.MaxValue)
            {
                this._featureValuesField[FeatureType.Min].Data = 0.0;
            }
        }

        /// <summary>
        /// Appends after the current last sample: 4 existing samples plus 3 items grow the buffer
        /// to 7, the items land in positions 4 to 6, and Min and Max are recomputed over all 7.
        /// </summary>
        public void AppendRange(float[] items)
        {
            int startIndex;
            if (this._actualValue != null)
            {
                startIndex = this._actualValue.Length;
            }
            else
            {
                startIndex = 0;
            }
            this.AllocateBuffer(startIndex + items.Length);
            Array.Copy(items, 0, this._actualValue, startIndex, items.Length);
            this.CalculateFeatureValues();
        }

        /// <summary>
        /// Only the other measurement's raw samples are appended; its flags, time axis and unit are
        /// not merged.
        /// </summary>
        public void AppendRange(PQMeasurement otherMeas)
        {
            this.AppendRange(otherMeas._actualValue);
        }

        /// <summary>
        /// Prefers the explicit name; otherwise uses the parent channel's text followed by the
        /// unit, and a fixed placeholder when there is neither.
        /// </summary>
        public override string ToString()
        {
            if (_nameField != null)
            {
                return _nameField;
            }

            if (this.ParentChannel != null)
            {
                return this.ParentChannel?.ToString() + ((this.UnitInfo != null) ? " " + this.UnitInfo?.ToString() : string.Empty);
            }
            return "name null, parent null";
        }

        /// <summary>
        /// IntervalType is treated as a bit set and matches when it shares any bit with the filter;
        /// an Undefined interval matches every filter.
        /// </summary>
        public bool IsIntervalType(IntervalType intervalFilter)
        {
            if (IntervalType != IntervalType.Undefined)
            {
                return (IntervalType & intervalFilter) > 0;
            }
            return true;
        }

        /// <summary>
        /// Multiplies each sample in place by the ratio at the same index, so ratios must be at
        /// least as long as the data; Min and Max are then recomputed. Flags and time axis stay
        /// unchanged.
        /// </summary>
        public void Rescale(float[] ratios)
        {
            if (this._actualValue == null)
            {
                return;
            }
            for (int i = 0; i < this.AsArray.Length; i++)
            {
                AsArray[i] = AsArray[i] * ratios[i];
            }
            this.CalculateFeatureValues();
            return;
        }

        /// <summary>
        /// Missing data and a ratio of exactly 1.0 return early; otherwise the calculator that
        /// ScalingCalculatorProvider picks for this measurement does the rescaling.
        /// </summary>
        public void Rescale(double ratio)
        {
            if (this._actualValue == null)
            {
                return;
            }
            if (ratio == 1.0)
            {
                return;
            }
            var rc = ScalingCalculatorProvider.GetCalculator(this);
            rc.Rescale(this, (float)ratio);

            return;
        }

        /// <summary>
        /// Derived from the cached extremes: Min -5 and Max 3 give 5.
        /// </summary>
        [XmlIgnore]
        public double MaxAbsoluteValue => Math.Max(Math.Abs(this.Min), Math.Abs(this.Max));

        /// <summary>
        /// UnitInfo.SetUnitPrefix returns the value that is stored in place of the current one;
        /// this method does not touch the samples.
        /// </summary>
        public void ChangePrefix(UnitPrefix unitPrefix)
        {
            this.UnitInfo = this.UnitInfo.SetUnitPrefix(unitPrefix);
        }

        /// <summary>
        /// Delegates to RootMeanSquareCalc over the current samples, and returns 0 when there is no
        /// data.
        /// </summary>
        [XmlIgnore]
        public double AvgAbsoluteValue
        {
            get
            {
                if (this.AsArray == null)
                    return 0;
                return new RootMeanSquareCalc().Calculate(this.AsArray);
            }
        }

        /// <summary>
        /// Not stored per measurement: it comes from the parent channel, or is QuantityInfo.Empty
        /// when there is none.
        /// </summary>
        public QuantityInfo QuantityInfo
        {
            get
            {
                if (this.ParentChannel != null)
                {
                    return this.ParentChannel.QuantityInfo;
                }
                return QuantityInfo.Empty;
            }
        }

        /// <summary>
        /// Per-sample flag values, kept out of the XML elements by ShouldSerializeFlags and carried
        /// by BinaryFlags instead.
        /// </summary>
        public int[] Flags
        {
            get;
            set;
        }

        /// <summary>
        /// Neither copied by GetUniqueDeepCopy nor compared by Equals.
        /// </summary>
        [XmlIgnore]
        public int[] ReferenceTimeIndex
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention; returning false keeps Flags out of the
        /// XML, so the flags are written only once, through BinaryFlags.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeFlags()
        {
            return false;
        }

        /// <summary>
        /// Same wrapping as BinaryData, but for the flags; a payload that is not an int array
        /// becomes null.
        /// </summary>
        public BinaryData BinaryFlags
        {
            get
            {
                if (this.Flags != null)
                {
                    return new BinaryData(this.Flags);
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    this.Flags = value.ToArray() as int[];
                }
                else
                {
                    this.Flags = null;
                }
            }
        }

        /// <summary>
        /// Spreads repeated raw stamps over 10-second steps. Each run of equal stamps is numbered
        /// from 1, and stamp k of the run gets k × 10 s added, so raw [t, t, t, u] becomes [t+10s,
        /// t+20s, t+30s, u+10s]. The result is cached on first read and reused until
        /// Invalidate10STimeLineCache is called. Times reads it only when a raw axis exists.
        /// </summary>
        [XmlIgnore]
        public DateTime[] ActualTimeAxis10s
        {
            get
            {
                if (this._timeAxisCache != null)
                {
                    return this._timeAxisCache;
                }
                this._timeAxisCache = new DateTime[this._timeAxis10S.Length];
                DateTime time = this._timeAxis10S.FirstOrDefault();
                int timeCounter = 0;
                for (int i = 0; i < this._timeAxis10S.Length; i++)
                {
                    DateTime actDat = this._timeAxis10S[i];
                    if (time == actDat)
                    {
                        timeCounter++;
                    }
                    else
                    {
                        timeCounter = 1;
                        time = actDat;
                    }
                    this._timeAxisCache[i] = actDat.AddSeconds(timeCounter * 10.0);
                }
                return this._timeAxisCache;
            }
        }

        private object _obj = new object();

        /// <summary>
        /// Raw stamps as supplied. The setter does not clear the adjusted cache, so after assigning
        /// a new axis call Invalidate10STimeLineCache to have ActualTimeAxis10s rebuilt.
        /// </summary>
        public DateTime[] TimeAxis10s
        {
            get
            {
                lock (this._obj)
                {
                    return this._timeAxis10S;
                }
            }
            set
            {
                this._timeAxis10S = value;
            }
        }

        private DateTime[] _timeAxisCache;

        public void Invalidate10STimeLineCache()
        {
            this._timeAxisCache = null;
        }

        /// <summary>
        /// Keeps the raw axis out of the XML elements; it is serialized through TimeAxis10sBinary.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTimeAxis10s()
        {
            return false;
        }

        public BinaryData TimeAxis10sBinary
        {
            get
            {
                if (this.TimeAxis10s != null)
                {
                    return new BinaryData(this.TimeAxis10s);
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    this.TimeAxis10s = value.ToArray() as DateTime[];
                }
                else
                {
                    this.TimeAxis10s = null;
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ConversionConstants ConversionConstants
        {
            get
            {
                return this.conversionConstantsField;
            }
            set
            {
                this.conversionConstantsField = value;
            }
        }

        /// <summary>
        /// Compares by value only against an object of the same runtime type. Samples, flags and
        /// the raw time axis are checked element by element, then feature values, ID, Name,
        /// interval type, unit and conversion constants. Objects of another type fall back to
        /// reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                var that = obj as PQMeasurement;
                if (that != null)
                {
                    if (this.AsArray != null)
                    {
                        if (that.AsArray == null || this.AsArray.Length != that.AsArray.Length)
                        {
                            return false;
                        }
                        for (int i = this.AsArray.Length, i_item = 0; i_item < i; ++i_item)
                        {
                            if (this.AsArray[i_item] != that.AsArray[i_item])
                            {
                                return false;
                            }
                        }
                    }
                    if (this.Flags != null)
                    {
                        if (that.Flags == null || this.Flags.Length != that.Flags.Length)
                        {
                            return false;
                        }
                        for (int i = this.Flags.Length, i_item = 0; i_item < i; ++i_item)
                        {
                            if (this.Flags[i_item] != that.Flags[i_item])
                            {
                                return false;
                            }
                        }
                    }
                    // Identical references, including both null, pass without calling Equals.
                    if ((object)this.FeatureValues != that.FeatureValues && this.FeatureValues != null && !this.FeatureValues.Equals(that.FeatureValues))
                    {
                        return false;
                    }
                    if (this.ID != that.ID)
                    {
                        return false;
                    }
                    if (this.Name != that.Name)
                    {
                        return false;
                    }
                    if (this.IntervalType != that.IntervalType)
                    {
                        return false;
                    }
                    if (this.UnitInfo != that.UnitInfo)
                    {
                        return false;
                    }
                    if ((object)this.ConversionConstants != that.ConversionConstants && this.ConversionConstants != null && !this.ConversionConstants.Equals(that.ConversionConstants))
                    {
                        return false;
                    }
                    if (this._timeAxis10S != null)
                    {
                        if (that._timeAxis10S == null || this._timeAxis10S.Length != that._timeAxis10S.Length)
                        {
                            return false;
                        }
                        for (int i = this._timeAxis10S.Length, i_item = 0; i_item < i; ++i_item)
                        {
                            if (this._timeAxis10S[i_item] != that._timeAxis10S[i_item])
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Hashes the ID, which Equals also requires to match, so equal measurements share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.ID != null)
            {
                return this.ID.GetHashCode();
            }
            return base.GetHashCode();
        }

        /// <summary>
        /// Builds an independent copy with a new ID. Arrays, feature values and conversion
        /// constants are duplicated, while the ParentChannel and UnitInfo references are shared.
        /// The adjusted 10-second cache and ReferenceTimeIndex are not carried over, so the copy
        /// rebuilds its adjusted axis on first read.
        /// </summary>
        public PQMeasurement GetUniqueDeepCopy()
        {
            var rc = new PQMeasurement();


            if (this.AsArray != null)
            {
                // Assigning through AsArray recomputes features on the zero-filled array. The
                // copied FeatureValues assigned further down overwrite that result, so that
                // assignment has to stay after this one.
                rc.AsArray = new float[this.AsArray.Length];
                for (int i = 0; i < this.AsArray.Length; ++i)
                {
                    rc.AsArray[i] = this.AsArray[i];
                }
            }

            if (this._timeAxis10S != null)
            {
                rc._timeAxis10S = new DateTime[this._timeAxis10S.Length];
                for (int i = 0; i < this._timeAxis10S.Length; ++i)
                {
                    rc._timeAxis10S[i] = this._timeAxis10S[i];
                }
            }

            if (this.Flags != null)
            {
                rc.Flags = new int[this.Flags.Length];
                for (int i = 0; i < this.Flags.Length; ++i)
                {
                    rc.Flags[i] = this.Flags[i];
                }
            }

            if (this.FeatureValues != null)
            {
                rc.FeatureValues = this.FeatureValues.GetUniqueDeepCopy();
            }

            // The fresh ID keeps the copy from being Equal to its source.
            rc.ID = Guid.NewGuid().ToString();

            rc.Name = this.Name;

            rc.IntervalType = this.IntervalType;

            rc.UnitInfo = this.UnitInfo;

            rc.ParentChannel = this.ParentChannel;

            if (this.ConversionConstants != null)
            {
                rc.ConversionConstants = this.ConversionConstants.GetUniqueDeepCopy();
            }

            return rc;
        }

        /// <summary>
        /// Runs the same member checks as Equals except ID, comparing feature values and conversion
        /// constants through their own IsDeepCopyOf; a null or differently typed argument gives
        /// false.
        /// </summary>
        public bool IsDeepCopyOf(PQMeasurement obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                var that = obj as PQMeasurement;
                if (that != null)
                {


                    if (this.AsArray != null)
                    {
                        if (that.AsArray == null || this.AsArray.Length != that.AsArray.Length)
                        {
                            return false;
                        }
                        for (int i = this.AsArray.Length, i_item = 0; i_item < i; ++i_item)
                        {
                            if (this.AsArray[i_item] != that.AsArray[i_item])
                            {
                                return false;
                            }
                        }
                    }

                    if (this._timeAxis10S != null)
                    {
                        if (that._timeAxis10S == null || this._timeAxis10S.Length != that._timeAxis10S.Length)
                        {
                            return false;
                        }
                        for (int i = this._timeAxis10S.Length, i_item = 0; i_item < i; ++i_item)
                        {
                            if (this._timeAxis10S[i_item] != that._timeAxis10S[i_item])
                            {
                                return false;
                            }
                        }
                    }

                    if (this.Flags != null)
                    {
                        if (that.Flags == null || this.Flags.Length != that.Flags.Length)
                        {
                            return false;
                        }
                        for (int i = this.Flags.Length, i_item = 0; i_item < i; ++i_item)
                        {
                            if (this.Flags[i_item] != that.Flags[i_item])
                            {
                                return false;
                            }
                        }
                    }

                    if ((object)this.FeatureValues != that.FeatureValues && this.FeatureValues != null && !this.FeatureValues.IsDeepCopyOf(that.FeatureValues))
                    {
                        return false;
                    }

                    if (this.Name != that.Name)
                    {
                        return false;
                    }

                    if (this.IntervalType != that.IntervalType)
                    {
                        return false;
                    }

                    if (this.UnitInfo != that.UnitInfo)
                    {
                        return false;
                    }

                    if ((object)this.ConversionConstants != that.ConversionConstants && this.ConversionConstants != null && !this.ConversionConstants.IsDeepCopyOf(that.ConversionConstants))
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        /// <summary>
        /// An argument that is not a PQMeasurement becomes null and so yields false.
        /// </summary>
        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return this.IsDeepCopyOf(other as PQMeasurement);
        }

        [XmlIgnore]
        public PQType PQType => Elsalix.PowerView.PQ.PQType.PQMeasurement;
    }
}
