using System;
using System.Drawing;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Descriptor for analyzer annotations
    /// </summary>
    public class AnnotationDescriptor : IEquatable<AnnotationDescriptor>
    {
        #region Properties

        /// <summary>
        /// Unique ID of the annotation
        /// </summary>
        public string ID { get; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Annotation type
        /// </summary>
        [XmlAttribute]
        public AnnotationType Type { get; set; }

        /// <summary>
        /// Left position of the annotation
        /// </summary>
        [XmlAttribute]
        public double Left { get; set; }

        /// <summary>
        /// Top position of the annotation
        /// </summary>
        [XmlAttribute]
        public double Top { get; set; }

        /// <summary>
        /// Width of the annotation
        /// </summary>
        [XmlAttribute]
        public double Width { get; set; }

        /// <summary>
        /// Height of the annotation
        /// </summary>
        [XmlAttribute]
        public double Height { get; set; }

        /// <summary>
        /// Indicates whether autofit should be applied for the annotation.
        /// </summary>
        [XmlAttribute]
        public bool ShouldAutoFit { get; set; }

        /// <summary>
        /// Indicates whether <see cref="Width"/> and <see cref="Height"/> are in chart
        /// coordinate system or pixels.
        /// </summary>
        [XmlAttribute]
        public bool IsSizeInPixels { get; set; }

        /// <summary>
        /// Text of the annotation (if applicable)
        /// </summary>
        [XmlAttribute]
        public string Text
        {
            // Unset text reads as "", but Equals and GetHashCode use the field, so null text and
            // "" text are not equal.
            get { return _text ?? ""; }
            set { _text = value; }
        }
        private string _text;

        /// <summary>
        /// Font information of the annotation
        /// </summary>
        public FontDescriptor Font { get; set; } = new FontDescriptor();

        /// <summary>
        /// Border information of the annotation
        /// </summary>
        public LineDescriptor Border { get; set; } = new LineDescriptor();

        /// <summary>
        /// Color of the annotation background
        /// </summary>
        [XmlIgnore]
        public Color BackColor { get; set; }

        /// <summary>
        /// Color of the annotation background in HTML format.
        /// Used only for XML serialization.
        /// </summary>
        [XmlAttribute]
        public string BkColor
        {
            // Named colours are written by name and others as #RRGGBB without alpha, so partial
            // transparency of an unnamed colour does not survive XML.
            get { return ColorTranslator.ToHtml(BackColor); }
            // A string FromHtml cannot read throws during deserialization.
            set { BackColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Location point (<see cref="Left"/> and <see cref="Top"/>)
        /// </summary>
        [XmlIgnore]
        public Point<double> Location
        {
            get { return new Point<double>(Left, Top); }
        }

        /// <summary>
        /// Size point (<see cref="Width"/> and <see cref="Height"/>)
        /// </summary>
        [XmlIgnore]
        public Point<double> Size
        {
            // When IsSizeInPixels is false this holds the projected far corner in axis units, not
            // a width and height.
            get { return new Point<double>(Width, Height); }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationDescriptor"/> class
        /// </summary>
        public AnnotationDescriptor(AnnotationType type)
        {
            Type = type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationDescriptor"/> class. This 
        /// constructor is only used for Serialization-/deserialization purposes.
        /// </summary>
        public AnnotationDescriptor()
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Sets bounds in axis coordinates
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="top">Top</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        private void SetBounds(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Sets bounds by projecting pixel position
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        /// <param name="projection">The chart's projection functions</param>
        internal void SetBounds(int x, int y, int width, int height, IAxisProjection projection)
        {
            // The position is projected in both modes; only the size depends on IsSizeInPixels.
            Point<double> location = projection.GetProjection(new Point<double>(x, y));
            Point<double> size;

            // The flag is read as it stands, so callers switching modes must set it first.
            if (IsSizeInPixels)
            {
                size = new Point<double>(width, height);
            }
            else
            {
                // Width and Height receive the axis coordinates of the opposite corner, not an
                // extent. Example: the pixel rectangle (10, 20, 30, 40) projects the point (40,
                // 60).
                size = projection.GetProjection(new Point<double>(x + width, y + height));
            }

            SetBounds(location.X, location.Y, size.X, size.Y);
        }
        /// <summary>
        /// Sets bounds by projecting pixel position
        /// </summary>
        /// <param name="bounds">Pixel position</param>
        /// <param name="projection">The chart's projection functions</param>
        internal void SetBounds(Rectangle bounds, IAxisProjection projection)
        {
            SetBounds(bounds.Left, bounds.Top, bounds.Width, bounds.Height, projection);
        }

        /// <summary>
        /// Sets bounds by projecting pixel position
        /// </summary>
        /// <param name="bounds">Pixel position</param>
        /// <param name="sizeInPixels">Indicates whether <see cref="Width"/> and 
        /// <see cref="Height"/> shall be in chart coordinate system or pixels.</param>
        /// <param name="projection">The chart's projection functions</param>
        internal void SetBounds(Rectangle bounds, bool sizeInPixels, IAxisProjection projection)
        {
            // This must come before the call, because SetBounds reads IsSizeInPixels.
            IsSizeInPixels = sizeInPixels;
            SetBounds(bounds, projection);
        }

        /// <summary>
        /// Creates a deep copy of this descriptor
        /// </summary>
        /// <returns>A deep copy of this descriptor</returns>
        public AnnotationDescriptor GetDeepCopy()
        {
            // This copies every field, including ID, so the copy has the same ID as the source.
            // The text string is shared, which is harmless because strings are immutable.
            AnnotationDescriptor result = (AnnotationDescriptor)MemberwiseClone();

            // Font and Border are objects and would otherwise be shared with the source.
            result.Font = Font.GetDeepCopy();
            result.Border = Border.GetDeepCopy();

            return result;
        }

        /// <summary>
        /// Gets the string representation of this annotation
        /// </summary>
        /// <returns>String representation of this annotation</returns>
        public override string ToString()
        {
            // Text is quoted only for balloons and text boxes, with no space, e.g. TextBox"Hi" at
            // (1.50, 2.00), size (30.00x4.00), autoFit=False. Numbers use the current culture's
            // decimal separator.
            return string.Format("{0} at ({1:0.00}, {2:0.00}), size ({3:0.00}x{4:0.00}), autoFit={5}",
                    Type.ToString() + ((Type == AnnotationType.Balloon ||
                    Type == AnnotationType.TextBox) ? "\"" + _text + "\"" : ""),
                    Left, Top, Width, Height, ShouldAutoFit);
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <c>true</c> if the current object is equal to the other parameter; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(AnnotationDescriptor other)
        {
            if (other == null)
                return false;

            // Only type, position, size and text count. ID, font, border, colour, autofit and
            // pixel mode are ignored, so a deep copy or a recoloured note compares equal. A NaN
            // coordinate makes a note unequal to itself.
            return
                Type == other.Type &&
                Left == other.Left &&
                Top == other.Top &&
                _text == other._text &&
                Width == other.Width &&
                Height == other.Height;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
		/// <param name="obj">The obj.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance;
        ///   otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as AnnotationDescriptor);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // This hashes a subset of the fields Equals compares, so equal notes get equal hashes;
            // notes differing only in size collide. The << operator binds tighter than ^. All
            // these fields are settable, so do not change them while the note is a hash key.
            return Type.GetHashCode() << 25 ^ (_text != null ? _text.GetHashCode() : 0) ^
                Left.GetHashCode() ^ Top.GetHashCode();
        }

        #endregion
    }
}
