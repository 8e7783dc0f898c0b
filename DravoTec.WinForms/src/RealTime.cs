using System;
using System.ComponentModel;
using DravoTec.WinForms.Internal;


namespace DravoTec.WinForms
{
    /// <summary>
    /// Provides automatic real-time management of chart data.
    /// </summary>
    public class RealTimeSettings : IPersistable
    {
        // fields
        private IDataEx data;
        private IDataAmbient ambient;
        private Line marker;
        private int bufferSize;
        private RealTimeMode mode;
        private int head;
        private int addedPoints;
        private int dataOffset;
        private int labelOffset;
        private RealTimeFlags flags;
        private int offset;

        /// <overloads>
        /// Creates a new instance of the RealTimeSettings object.
        /// </overloads>
        public RealTimeSettings()
        {
        }
        internal RealTimeSettings(DataValues value)
        {
            Attach(value);
        }
        internal void Attach(DataValues value)
        {
            data = value;
            ambient = value.Ambient;
        }

        //  Serializarion support
        void IPersistable.Serialize(bool writing, IPersistBase s)
        {
            s.Serialize("BufferSize", ref bufferSize, 0);
            s.Serialize("BufferHead", ref head, 0);
            s.Serialize("AddedPoints", ref addedPoints, 0);
            s.Serialize("DataOffset", ref dataOffset, 0);
            s.Serialize("LabelOffset", ref labelOffset, 0);
            // The enum overload returns the value read or kept; assigning it back keeps mode in
            // step with the stored setting, and Scroll is the default when absent.
            mode = (RealTimeMode)s.Serialize("Mode", mode, RealTimeMode.Scroll);
            flags = (RealTimeFlags)s.Serialize("Flags", flags, RealTimeFlags.None);
            marker = (Line)s.Serialize("LoopMarker", marker, "Line", ObjFlags.None);
            
        }
        internal void ResetBuffer()
        {
            head = labelOffset = dataOffset = 0;
            // When inserting at the beginning without filling the buffer, the added points are
            // shifted back out so the data lines up with a head of zero again.
            if ((flags & RealTimeFlags.ModeAdd) != 0 && (flags & RealTimeFlags.FullBuffer) == 0)
                data.ShiftData(addedPoints);
            flags &= ~RealTimeFlags.FullBuffer;
        }
        internal int ToBufferIndex(int point, bool hasVirtual)
        {
            if (hasVirtual)
                return point;
            // The buffer is circular: with bufferSize 10 and head 7, point 5 maps to slot 2. A
            // bufferSize of zero here would divide by zero, so callers reach this only with a
            // buffer.
            return (point + head) % bufferSize;
        }
        internal int GetRealIndex(int point)
        {
            // Without a buffer the index is only displaced by the point count taken at the last
            // BeginAddData.
            if (bufferSize == 0)
                return point + offset;
            else
            {
                bool loop = (flags & RealTimeFlags.FullBuffer) != 0;
                int retPoint = 0;
                // Folds the point into the buffer range before any reversal, so a reversed result
                // stays within 0..bufferSize-1.
                point %= bufferSize;
                if ((flags & RealTimeFlags.AppendMode) != 0)
                {
                    if (loop)
                        retPoint = point;
                    else
                        retPoint = offset + point;
                }
                else if ((flags & RealTimeFlags.ModeAdd) != 0 && loop)
                {
                    // Inserting at the beginning of a full buffer reverses the order; the
                    // correction only matters if point were to reach bufferSize.
                    retPoint = bufferSize - point - 1;
                    if (retPoint < 0)
                        retPoint += bufferSize;
                }
                else
                    retPoint = point;

                return ToBufferIndex(retPoint, false);
            }
        }
        internal bool AddingValues
        {
            get { return (flags & (RealTimeFlags.AppendMode | RealTimeFlags.ModeAdd)) != 0; }
        }
        internal int BufferHead
        {
            get { return head; }
        }
        internal int DataOffset
        {
            get { return dataOffset; }
        }
        internal int LabelOffset
        {
            get { return labelOffset; }
        }        

        #region IProperties implementation	
        private void SetRepaintFlags(RepaintFlags flags)
        {
            if (ambient != null)
                ambient.Repaint(flags);
        }

        /// <summary>
        /// Gets or sets the maximum amount of data (number of points) that can be stored, 
        /// the buffer is created only if this value is not zero.
        /// </summary>
        public int BufferSize
        {
            get { return bufferSize; }
            set
            {
                // Changing the size clears all values but keeps the series count, and trims the
                // point count to the new size; a size of zero keeps no points.
                bufferSize = value;
                int series = data.Series;
                int points = data.Points;                
                // Suspending updates keeps the clear and the resize from repainting one by one.
                data.SuspendUpdate();
                data.Clear();
                data.Series = series;
                data.Points = Math.Min(points, bufferSize);
                data.ResumeUpdate();
                SetRepaintFlags(RepaintFlags.Full);
            }
        }
        /// <summary>
        /// Gets or sets the operation mode for exceeding the buffer size
        /// </summary>
        public RealTimeMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                SetRepaintFlags(RepaintFlags.PlotArea);
            }
        }
        /// <summary>
        /// Gets the Line object with the definition of the loop marker.        
        /// </summary>
        public Line LoopMarker
        {
            get
            {
                if (marker == null)
                    marker = new Line(ambient, ElementColor.GridColor);
                return marker;
            }
        }     
        /// <summary>
        /// Gets a value indicating whether the buffer is full.
        /// </summary>
        public bool IsBufferFull
        {
            get { return (flags & RealTimeFlags.FullBuffer)!=0; }
        }
        /// <summary>
        /// Specifies faster scrolling at the expense of resource usage
        /// </summary>
        public bool FastScroll
        {
            get { return (flags & RealTimeFlags.FastScroll) != 0; }
            set
            {
                if (value)
                    flags |= RealTimeFlags.FastScroll;
                else
                    flags &= ~RealTimeFlags.FastScroll;
                // Everything except a full repaint is requested when toggling fast scrolling.
                SetRepaintFlags(RepaintFlags.All & ~RepaintFlags.Full);
            }
        }
        #endregion

        #region Operation data        
        /// <summary>
        /// Defines a batch adding operation - data will be added
        /// </summary>
        /// <param name="points">Specifies new number of points.</param> 
        /// <param name="action">Specifies the mode of operation - data adding is done either by appending at the end or by inserting at the beginning.</param>     
        public void BeginAddData(int points, RealTimeAction action)
        {            
            // Only one batch may be open at a time; the mode flags double as the open-batch marker
            // that EndAddData checks.
            if ((flags & (RealTimeFlags.AppendMode | RealTimeFlags.ModeAdd)) != 0)
                throw new InvalidOperationException("BeginAddData and EndAddData must be called in pairs");

            flags |= (action == RealTimeAction.Append) ? RealTimeFlags.AppendMode : RealTimeFlags.ModeAdd;
            // Remembers the count before the batch so GetRealIndex can address new points after
            // the old ones.
            offset = data.Points;
            addedPoints = points;
            points += offset;            
            // Exceeding the buffer caps the point count and marks the buffer full, which turns
            // EndAddData into looping: 8 points plus 5 added with a buffer of 10 gives 10 points
            // and FullBuffer set.
            if (bufferSize!=0 && points > bufferSize)
            {
                flags |= RealTimeFlags.FullBuffer;
                points = bufferSize;
            }
            data.Points = points;
            // Updates stay suspended until EndAddData resumes them, so the two calls must always
            // be paired.
            data.SuspendUpdate();
        }
        /// <summary>
        /// Ends adding data and updates the chart.
        /// </summary>
        /// <param name="scrollLabels">Indicates whether the labels should be also moved left or right when shifting their position.</param>
        /// <param name="scrollToEnd">Specifies if the new data should be immediately visible after completion of this operation (by scrolling to the end).</param>        
        public void EndAddData(bool scrollLabels, bool scrollToEnd)
        {
            if ((flags & (RealTimeFlags.AppendMode | RealTimeFlags.ModeAdd)) == 0)
                throw new InvalidOperationException("BeginAddData and EndAddData must be called in pairs");
            bool isLoop = (flags & RealTimeFlags.FullBuffer) != 0;
            bool isAddingAtEnd = (flags & RealTimeFlags.AppendMode) != 0;            

            // The head before moving is kept because appending invalidates from the old head while
            // inserting starts from the new one.
            int bufHead = head;
            if (isLoop)
            {
                if (isAddingAtEnd)
                    head = (bufHead + addedPoints) % bufferSize;
                else
                    head = (bufHead + bufferSize - addedPoints) % bufferSize;
            }

            bool repaint = true;
            Axis axis = ambient.GlobalAttributes.axisX;
            // Scrolling or a looping buffer handles its own redraw, so the full plot repaint is
            // skipped unless a scroll-to-end below needs it.
            if (axis.ScrollSize != 0 || isLoop)
            {
                repaint = false;
                if (mode == RealTimeMode.Loop)
                {
                    int scroll = 0;
                    // With markers shown, the invalidated width grows by the marker size plus the
                    // loop marker width, or one pixel when no loop marker was created.
                    if ((ambient.GlobalAttributes.typeProp & GalleryProp.Marker) != 0)
                    {
                        scroll = ambient.GlobalAttributes.markerSize;
                        if (marker != null)
                            scroll += marker.Width;
                        else
                            scroll++;
                    }

                    int start = isAddingAtEnd ? bufHead : head;
                    // Indexes passed here may run past bufferSize; i is not wrapped.
                    for (int i = start, j = 0; j < addedPoints; ++i, ++j)
                    {
                        ambient.InvalidatePoint(i, ambient.GlobalAttributes.typeProp, true, scrollLabels, scroll);
                    }
                }
                else if (isLoop)
                {
                    if (isAddingAtEnd)
                    {
                        // Appending grows dataOffset by the added count and inserting shrinks it,
                        // matching the scroll direction.
                        dataOffset += addedPoints;
                        ambient.ScrollPlotArea(addedPoints, scrollLabels, false);
                    }
                    else
                    {
                        dataOffset -= addedPoints;
                        ambient.ScrollPlotArea(-addedPoints, scrollLabels, false);
                    }

                    if (scrollLabels)
                        labelOffset = dataOffset;

                    if (scrollToEnd)
                        axis.ScrollPosition = isAddingAtEnd ? axis.ScrollSize : 0;
                }
                else if (scrollToEnd)
                {
                    // Without looping the scroll size does not yet include the new points, so they
                    // are added to reach the end.
                    axis.ScrollPosition = isAddingAtEnd ? axis.ScrollSize + addedPoints : 0;
                    repaint = true;
                }
            }

            // Clearing the mode flags closes the batch; FullBuffer is left set so later calls keep
            // looping.
            flags &= ~(RealTimeFlags.AppendMode | RealTimeFlags.ModeAdd);
            addedPoints = 0;
            data.ResumeUpdate();
            if (repaint)
                SetRepaintFlags(RepaintFlags.PlotArea | RepaintFlags.NoRandom);
            else
                SetRepaintFlags(RepaintFlags.None);
        }
        #endregion
    }
    /// <summary>
    /// Represents support for generating random data.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DisplayName("Data")]
    public class RandomData : IPersistable
    {
        private DataValues data;        
        private RandomDataStyles dstyles;

        /// <overloads>
        /// Creates a new instance of the RandomData object.
        /// </overloads> 
        public RandomData()
        {
        }
        internal RandomData(DataValues value)
        {
            data = value;
        }

        bool DesignMode
        {
            get { return data.Ambient.DesignMode; }
        }

        #region Methods
        /// <summary>
        /// Updates the chart using a random data.
        /// </summary>
        public void Update()
        {
            SetRandom(0, 0, RandomFlags.Invalidate);
        }

        void SetRandom(int series, int points, RandomFlags flags)
        {
            if ((dstyles & RandomDataStyles.Disabled) != 0)
                return;
            
            data.ApplyRandomData(series, points, flags);
        }
        internal void Attach(DataValues value)
        {
            data = value;
        }
        /// <summary>
        /// Returns a string that represents the current RandomData.
        /// </summary>
        /// <returns>A string that represents the current RandomData.</returns>
        public override string ToString()
        {
            return "Data Settings";
        }
        #endregion

        #region IProperties implementation
        /// <summary>
        /// Gets or sets the path to the file with random data.
        /// </summary>
        [DefaultValue(null)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public string File
        {
            get { return data.RandomDataFile;}
            set { data.RandomDataFile = value;}
        }
        /// <summary>
        /// Gets or sets the number of series required by the random data.
        /// </summary>
        [EldevexDescription("Data.Series")]        
        [DefaultValue(3)]
        [NotifyParentProperty(true)]
        public int Series
        {
            get { return data.Series; }
            set { SetRandom(value, 0, RandomFlags.Invalidate); }
        }
        /// <summary>
        /// Gets or sets the number of points required by the random data.
        /// </summary>
        [EldevexDescription("Data.Points")]        
        [NotifyParentProperty(true)]
        [DefaultValue(10)]
        public int Points
        {
            get { return data.Points; }
            set { SetRandom(0, value, RandomFlags.Invalidate); }
        }
        /// <summary>
        /// Gets or sets data (and labels) style for the random generator.
        /// </summary>        
        [Browsable(false)]
        [NotifyParentProperty(true)]
        [DefaultValue(RandomDataStyles.None)]
        public RandomDataStyles Style
        {
            get { return dstyles; }
            set
            {
                RandomDataStyles old = dstyles;
                dstyles = value;
                // Toggling only the Disabled bit does not regenerate data; any other change does,
                // unless Disabled is now set.
                if ((dstyles ^ old) == RandomDataStyles.Disabled) return;
                SetRandom(0, 0, RandomFlags.Invalidate);
            }
        }
        /// <summary>
        /// Gets or sets the compacted by value.
        /// </summary>
        [NotifyParentProperty(true)]
        [EldevexDescription("Data.CompactedBy")]
        [DefaultValue(0d)]
        public double CompactedBy
        {
            get { return data.CompactedBy; }
            set { data.CompactedBy = value;}
        }
        #endregion

        /// <summary>
        /// Resets the values of a random data.
        /// </summary>
        public void Reset()
        {
            dstyles = RandomDataStyles.None;
            // Restores the default of three series and ten points matching the DefaultValue
            // attributes.
            SetRandom(3, 10, RandomFlags.Invalidate);
        }
        #region Serialization support
        void IPersistable.Serialize(bool writing, IPersistBase s)
        {
            dstyles = (RandomDataStyles)s.Serialize("RandomDataStyles", dstyles, RandomDataStyles.None);
        }
        #endregion
    }
}
