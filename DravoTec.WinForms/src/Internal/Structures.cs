/*
 * Holds the chart's plain data carriers and small helpers. AttributesBase keeps one set of series
 * or point drawing attributes and exposes each through an AttributeCode switch; SetAttribute also
 * records the touched attribute in multiMaskSet. LineInfo and PointLabelAttributesBase are
 * value-type groups inside it, and each persists itself through one IPersistBase Serialize method
 * used for both loading and saving. ProductInfo resolves install paths from a read-only machine
 * registry key. InstanceDescriptorConverter lets designer serialization rebuild objects through
 * their parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace DravoTec.WinForms.Internal {
	/// <summary>
	/// Mutable bag of drawing attributes for a series or point, read and written generically by
	/// AttributeCode through GetAttribute and SetAttribute. multiMaskSet collects a MultiFlag bit
	/// for every code passed to SetAttribute. galleryType and the other unset reference fields
	/// start null.
	/// </summary>
	public sealed class AttributesBase {
		public const MarkerShape MarkerShapeDefault = MarkerShape.Marble;
		public const BorderEffect BorderEffectDefault = BorderEffect.Dark;

		public AttributesFlags flags;

		public short volume;

		public BorderEffect borderEffect;

		public BarShape barShape;

		public Image image;

		public FillMode fillMode;

		public Color color;

		public Color alternateColor;

		/// <summary>
		/// -1 is kept here until a pattern is assigned; it is not one of the named HatchStyle
		/// members.
		/// </summary>
		public HatchStyle pattern = (HatchStyle) (-1);

		public Link link;

		public short sliceSeparation;

		public LineInfo border;

		public LineInfo line;

		public short markerSize;

		public MarkerShape markerShape;

		public PointLabelAttributesBase pointLabels;

		public AxisX axisX;

		public AxisY axisY;

		public string text;

		public Stacked stacked;

		public Gallery gallery;

		public short markerStep;

		public Font markerFont;

		public int seriesIndex;

		public int pointIndex;

		public object source = null;

		public MultiFlag multiMask;

		public MultiFlag multiMaskSet;

		public IGalleryType galleryType;

		public IGalleryTypeEx galleryTypeEx;

		public int galleryIndex;

		public GalleryProp typeProp;

		/// <summary>
		/// LineInfo and PointLabelAttributesBase are structs, so line, border and pointLabels
		/// already exist and their fields can be set in place. Center and Far match the defaults
		/// passed in PointLabelAttributesBase.Serialize.
		/// </summary>
		public AttributesBase() {
			line.width = 2;
			border.width = 1;
			this.flags = AttributesFlags.None;
			volume = 75;
			pointLabels = new PointLabelAttributesBase();
			pointLabels.alignment = StringAlignment.Center;
			pointLabels.lineAlignment = StringAlignment.Far;
			fillMode = FillMode.Solid;
			color = Color.Empty;
			alternateColor = Color.Empty;
			gallery = Gallery.Lines;
			stacked = Stacked.No;
			markerStep = 1;
			markerShape = MarkerShape.Marble;
			markerSize = 3;
			borderEffect = BorderEffect.Dark;
			text = String.Empty;
			barShape = BarShape.Rectangle;
		}

		/// <summary>
		/// MemberwiseClone copies the structs line, border and pointLabels by value, but reference
		/// fields such as image and markerFont stay shared with the original. source and multiMask
		/// are cleared while multiMaskSet is copied, so the clone still knows which attributes were
		/// set.
		/// </summary>
		public AttributesBase Clone() {
			AttributesBase attrs = (AttributesBase) this.MemberwiseClone();
			attrs.source = null;
			attrs.multiMask = (MultiFlag)0;
			return attrs;
		}

		/// <summary>
		/// True when any bit of flag is set, so a combined mask passes if only one of its bits is
		/// on.
		/// </summary>
		public bool IsFlag(AttributesFlags flag) {
			if ((this.flags & flag) != 0)
				return true;
			else
				return false;
		}
		public void SetFlag(AttributesFlags flag, bool set) {
			if (set)
				this.flags |= flag;
			else
				this.flags &= ~flag;
		}
		
		/// <summary>
		/// Precondition: galleryType must be assigned first, because the constructor leaves it
		/// null.
		/// </summary>
		public int GetReqSeries() {
			return galleryType.GetNumSeries(galleryIndex);
		}

		/// <summary>
		/// Indexed by the numeric value of AttributeCode, so entries must stay in the enum's
		/// declaration order. Some flags appear more than once, so different codes share one bit.
		/// The final 0 maps its code to no bit at all.
		/// </summary>
		private static MultiFlag[] attribToMask = new MultiFlag[] {MultiFlag.CylSides, MultiFlag.MarkerShape, MultiFlag.MarkerSize, MultiFlag.Picture, 
	MultiFlag.Volume, MultiFlag.BorderWidth, MultiFlag.BorderStyle, MultiFlag.BorderWidth, MultiFlag.BorderStyle, MultiFlag.BorderColor, MultiFlag.PointLabelAlignment, 
	MultiFlag.PointLabelAngle, MultiFlag.FillMode, MultiFlag.BorderEffect, MultiFlag.Color, MultiFlag.BkColor, MultiFlag.Link, MultiFlag.MarkerStep, MultiFlag.Stacked, 
	MultiFlag.AxisY, MultiFlag.AxisX, MultiFlag.Gallery, MultiFlag.Pattern, MultiFlag.Visible, MultiFlag.Border, MultiFlag.PointLabels, MultiFlag.SeparateSlice, 
	MultiFlag.PointLabelTextColor, MultiFlag.PointLabelBackColor, MultiFlag.PointLabelBorderColor, MultiFlag.PointLabelBorderWidth, MultiFlag.PointLabelFont, 
	MultiFlag.Tag, MultiFlag.Text, MultiFlag.LineCap, MultiFlag.LineCap, MultiFlag.InternalBorder, MultiFlag.MarkerFont, MultiFlag.PointLabelAlignment,
	MultiFlag.PointLabelAlignment, MultiFlag.PointLabels, MultiFlag.PointLabels, MultiFlag.Border, 0
			};
		/// <summary>
		/// A code outside the table's range throws IndexOutOfRangeException rather than
		/// ArgumentException.
		/// </summary>
		public static MultiFlag AttributeCodeToMultiFlag(AttributeCode attribute) {
			return attribToMask[(int)attribute];
		}
		/// <summary>
		/// Returns boxed copies, so changing the result does not change this object. Visible and
		/// Border_Visible are stored as inverted flags and are negated back here. Tag always reads
		/// as null and DelayedMultiMask as a boxed int 0.
		/// </summary>
		public object GetAttribute(AttributeCode attributeCode) {
			switch(attributeCode) {
				case AttributeCode.MarkerShape: return markerShape;
				case AttributeCode.MarkerSize: return markerSize;
				case AttributeCode.Picture: return image;
				case AttributeCode.Volume: return volume;
				case AttributeCode.Border_Width: return border.width;
				case AttributeCode.Border_Style: return border.dashStyle;
				case AttributeCode.Line_Width: return line.width;
				case AttributeCode.Line_Style: return line.dashStyle;
				case AttributeCode.Border_Color: return border.color;
				case AttributeCode.PointLabels_Alignment: return pointLabels.alignment;
				case AttributeCode.PointLabels_Angle: return pointLabels.angle;
				case AttributeCode.FillMode: return fillMode;
				case AttributeCode.Border_Effect: return borderEffect; 
				case AttributeCode.Color: return color;
				case AttributeCode.AlternateColor: return alternateColor;
				case AttributeCode.Link: return link;
				case AttributeCode.MarkerStep: return markerStep;
				case AttributeCode.Stacked: return stacked;
				case AttributeCode.AxisY: return axisY;
				case AttributeCode.AxisX: return axisX;
				case AttributeCode.Gallery: return gallery;
				case AttributeCode.Pattern: return pattern;
				case AttributeCode.Visible: return !IsFlag(AttributesFlags.HideSeries);
				case AttributeCode.Border_Visible: return !IsFlag(AttributesFlags.NoBorders);
				case AttributeCode.PointLabels_Visible: return pointLabels.visible;
				case AttributeCode.SeparateSlice: return sliceSeparation;
				case AttributeCode.PointLabels_TextColor: return pointLabels.textColor;
				case AttributeCode.PointLabels_BackColor: return pointLabels.backColor;
				case AttributeCode.PointLabels_BorderColor: return pointLabels.borderColor;
				case AttributeCode.PointLabels_BorderWidth: return pointLabels.borderWidth;
				case AttributeCode.PointLabels_Font: return pointLabels.font;
				case AttributeCode.Tag: return null;
				case AttributeCode.Text: return this.text;
				case AttributeCode.Line_StartCap: return line.startCap;
				case AttributeCode.Line_EndCap: return line.endCap;
				case AttributeCode.Border_BetweenSegments: return IsFlag(AttributesFlags.InternalBorder);
				case AttributeCode.MarkerFont: return markerFont;
				case AttributeCode.PointLabels_LineAlignment: return pointLabels.lineAlignment;
				case AttributeCode.PointLabels_Offset: return pointLabels.offset;
				case AttributeCode.PointLabels_Format: return pointLabels.format;
				case AttributeCode.PointLabels_RichText: return pointLabels.richText;
				case AttributeCode.Border_UseForLines: return IsFlag(AttributesFlags.UseBorderForLines);
				case AttributeCode.BarShape: return barShape;
				case AttributeCode.DelayedMultiMask: return 0;
				default: throw new ArgumentException(Chart.GetResourceString("ErrAttrCode"));
			}
		}
		/// <summary>
		/// Each case unboxes to the exact field type, so a null or wrongly typed value throws
		/// before anything is stored. Tag and DelayedMultiMask store nothing but still reach the
		/// mask update. Because that update comes last, a failed cast or an unknown code leaves
		/// multiMaskSet unchanged.
		/// </summary>
		public void SetAttribute(AttributeCode attributeCode, object/*!*/ thisValue) {
			switch(attributeCode) {
				case AttributeCode.MarkerShape: this.markerShape = (MarkerShape)thisValue; break;
				case AttributeCode.MarkerSize: this.markerSize = (short)thisValue; break;
				case AttributeCode.Picture: this.image = (Image)thisValue; break;
				case AttributeCode.Volume: this.volume = (short)thisValue; break;
				case AttributeCode.Border_Width: this.border.width = (short)thisValue; break;
				case AttributeCode.Border_Style: this.border.dashStyle = (DashStyle)thisValue; break;
				case AttributeCode.Line_Width: this.line.width = (short)thisValue; break;
				case AttributeCode.Line_Style: this.line.dashStyle = (DashStyle)thisValue; break;
				case AttributeCode.Border_Color: this.border.color = (Color)thisValue; break;
				case AttributeCode.PointLabels_Alignment: this.pointLabels.alignment = (StringAlignment)thisValue; break;
				case AttributeCode.PointLabels_Angle: this.pointLabels.angle = (short)thisValue; break;
				case AttributeCode.FillMode: this.fillMode = (FillMode)thisValue; break;
				case AttributeCode.Border_Effect: this.borderEffect = (BorderEffect)thisValue; break;
				case AttributeCode.Color: this.color = (Color)thisValue; break;
				case AttributeCode.AlternateColor: this.alternateColor = (Color)thisValue; break;
				case AttributeCode.Link: this.link = (Link)thisValue; break;
				case AttributeCode.MarkerStep: this.markerStep = (short)thisValue; break;
				case AttributeCode.Stacked: this.stacked = (Stacked)thisValue; break;
				case AttributeCode.AxisY: this.axisY = (AxisY)thisValue; break;
				case AttributeCode.AxisX: this.axisX = (AxisX)thisValue; break;
				case AttributeCode.Gallery: this.gallery = (Gallery)thisValue; break;
				// Pattern may arrive as a boxed HatchStyle or a boxed short: unboxing needs the exact
				// type, so any other boxed type throws InvalidCastException. The same holds for
				// every (short) case; a boxed int fails.
				case AttributeCode.Pattern: this.pattern = (thisValue is HatchStyle) ? (HatchStyle)thisValue : (HatchStyle)(short)thisValue; break;
				// Visible true clears HideSeries, and false sets it.
				case AttributeCode.Visible: this.SetFlag(AttributesFlags.HideSeries, !(bool)thisValue); break;
				case AttributeCode.Border_Visible: this.SetFlag(AttributesFlags.NoBorders, !(bool)thisValue); break;
				case AttributeCode.PointLabels_Visible: this.pointLabels.visible = (bool)thisValue; break;
				case AttributeCode.SeparateSlice: this.sliceSeparation = (short)thisValue; break;
				case AttributeCode.PointLabels_TextColor: this.pointLabels.textColor = (Color)thisValue; break;
				case AttributeCode.PointLabels_BackColor: this.pointLabels.backColor = (Color)thisValue; break;
				case AttributeCode.PointLabels_BorderColor: this.pointLabels.borderColor = (Color)thisValue; break;
				case AttributeCode.PointLabels_BorderWidth: this.pointLabels.borderWidth = (short)thisValue; break;
				case AttributeCode.PointLabels_Font: this.pointLabels.font = (Font)thisValue; break;
				case AttributeCode.Text: this.text = (string)thisValue; break;
				case AttributeCode.MarkerFont: this.markerFont = (Font)thisValue; break;
				case AttributeCode.Line_StartCap: this.line.startCap = (LineCap)thisValue; break;
				case AttributeCode.Line_EndCap: this.line.endCap = (LineCap)thisValue; break;
				case AttributeCode.Border_BetweenSegments: this.SetFlag(AttributesFlags.InternalBorder, (bool)thisValue); break;
				case AttributeCode.PointLabels_LineAlignment: this.pointLabels.lineAlignment = (StringAlignment)thisValue; break;
				case AttributeCode.PointLabels_Offset: this.pointLabels.offset = (Point)thisValue; break;
				case AttributeCode.PointLabels_Format: this.pointLabels.format = (string)thisValue; break;
				case AttributeCode.PointLabels_RichText: this.pointLabels.richText = (bool)thisValue; break;
				case AttributeCode.Border_UseForLines: this.SetFlag(AttributesFlags.UseBorderForLines, (bool)thisValue); break;
				case AttributeCode.BarShape: this.barShape = (BarShape)thisValue; break;
				case AttributeCode.Tag:
				case AttributeCode.DelayedMultiMask: break;
				default: throw new ArgumentException(Chart.GetResourceString("ErrAttrCode"));
			}
			// Done after the switch so the bit is recorded only once the assignment has succeeded.
			multiMaskSet |= AttributeCodeToMultiFlag(attributeCode);
		}
	}

	/// <summary>
	/// Width, colour, dash and caps of one line. The default struct has width 0; AttributesBase
	/// sets 2 for line and 1 for border.
	/// </summary>
	public struct LineInfo : IPersistable {
		public short width;

		public Color color;

		public DashStyle dashStyle;

		public LineCap startCap;

		public LineCap endCap;

		/// <summary>
		/// Returns a new Pen on each call, which the caller must dispose. DashStyle.Custom is not
		/// copied because no dash pattern is stored, so such a line draws with the pen's default
		/// solid style.
		/// </summary>
		public Pen/*!*/ CreatePen() {
			Pen pen = new Pen(color, width);
			if (dashStyle != DashStyle.Custom)
				pen.DashStyle = dashStyle;
			pen.StartCap = startCap;
			pen.EndCap = endCap;
			return pen;
		}
		/// <summary>
		/// The same calls load or save depending on the persister. Width and Color travel by ref,
		/// while the enum fields are passed in and assigned from the returned object, with Solid
		/// and Flat as the default arguments.
		/// </summary>
		public void Serialize(bool saving, IPersistBase/*!*/ pers) {
			pers.Serialize("Width", ref width, 1);
			pers.Serialize("Color", ref color);
			dashStyle = (DashStyle)pers.Serialize("Style", dashStyle, DashStyle.Solid);
			startCap = (LineCap)pers.Serialize("StartCap", startCap, LineCap.Flat);
			endCap = (LineCap)pers.Serialize("EndCap", endCap, LineCap.Flat);
		}
		/// <summary>
		/// Requires exactly LineInfo, not merely a compatible object, and then compares all five
		/// fields.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null || obj.GetType() != typeof(LineInfo)) {
				return false;
			}

			LineInfo l = (LineInfo) obj;
			return Equals(ref l);
		}
		/// <summary>
		/// Uses only width and color. This stays consistent with Equals because lines that are
		/// equal always share those two values.
		/// </summary>
		public override int GetHashCode() {
			return width + color.GetHashCode();
		}
		public bool Equals(ref LineInfo line) {
			return width == line.width && color == line.color &&  // short circuit if possible
				dashStyle == line.dashStyle && startCap == line.startCap && endCap == line.endCap;
		}

		public static bool operator ==(LineInfo a, LineInfo b) {
			return a.Equals(ref b);
		}

		public static bool operator !=(LineInfo a, LineInfo b) {
			return !a.Equals(ref b);
		}
	}

	/// <summary>
	/// Point label settings embedded by value in AttributesBase.pointLabels.
	/// </summary>
	public struct PointLabelAttributesBase : IPersistable {
		public bool visible;

		public short angle;

		public StringAlignment/*!*/ alignment;

		public StringAlignment/*!*/ lineAlignment;

		public Font font;

		public Color textColor;

		public Color backColor;

		public Color borderColor;

		public short borderWidth;

		public Point offset;

		public string format;

		public bool richText;

		/// <summary>
		/// FileContents is a bitmask that selects which groups are read or written. For example, a
		/// value with only Fonts set touches just font and leaves every other field as it is. The
		/// Center and Far defaults match the AttributesBase constructor.
		/// </summary>
		public void Serialize(bool saving, IPersistBase/*!*/ pers) {
			var fc = (FileContents)pers.FileContents;
			if ((fc & FileContents.General) != 0) {
				pers.Serialize("Visible", ref visible, false);
				pers.Serialize("Angle", ref angle, 0);
				pers.Serialize("Format", ref format);
				alignment = (StringAlignment)pers.Serialize("Alignment", alignment, StringAlignment.Center);
				lineAlignment = (StringAlignment)pers.Serialize("LineAlignment", lineAlignment, StringAlignment.Far);
				pers.Serialize("Offset", ref offset);
				pers.Serialize("RichText", ref richText, false);
			}
			if ((fc & FileContents.Fonts) != 0) {
				pers.Serialize("Font", ref font);
			}
			if ((fc & FileContents.ColorsAndStyles) != 0) {
				pers.Serialize("TextColor", ref textColor);
				pers.Serialize("BackColor", ref backColor);
				pers.Serialize("BorderColor", ref borderColor);
				pers.Serialize("BorderWidth", ref borderWidth, 1);
			}
		}
	}

	/// <summary>
	/// Integer 3D coordinate with public mutable fields.
	/// </summary>
	public struct Point3D {
		public int x;
		public int y;
		public int z;
		public Point3D(int x, int y, int z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		/// <summary>
		/// The separators are literal commas and only the numbers follow the current culture, so
		/// (1, -2, 3) gives "1,-2,3".
		/// </summary>
		public override string ToString() {
			return String.Format(CultureInfo.CurrentCulture, "{0},{1},{2}", this.x, this.y, this.z);
		}
	}


    /// <summary>
    /// Static-only holder of product identity and install path lookup; the private constructor
    /// prevents instances.
    /// </summary>
    public sealed class ProductInfo {
        public const string Version = "7.0";
		public const string VirtualFolder = "dravotec70";
        public const string Name = "DravoTec for .NET";

        /// <summary>
        /// When set, ResolvePath uses this directly and skips the registry lookup.
        /// </summary>
        static internal string BasePath;

        /// <summary>
        /// Built from Name and Version under the Software hive, so each product version reads its
        /// own key.
        /// </summary>
        public static string RegistryPath {
            get {
                return String.Format(CultureInfo.InvariantCulture, @"Software\Example Vendor, Inc.\{0}\{1}", Name, Version);
            }
        }

        /// <summary>
        /// Reads PathName from the machine key and appends folder when one is given. If no path is
        /// found, the result is an empty string even when folder is non-null. The persister is
        /// disposed by the using block.
        /// </summary>
        public static string GetSubdirectory(string folder) {
            String path = null;
            using(IPersistBase pers = ReadMachineConfiguration(null)) {
                pers.Serialize("PathName", ref path);
            }
            if (path != null) {
                if (folder != null)
                    path = System.IO.Path.Combine(path, folder);
            }
            else
                path = String.Empty;
            return path;
        }

		/// <summary>
		/// value must be null or non-empty, because its first character is checked and an empty
		/// string throws IndexOutOfRangeException. A backslash is inserted only when value lacks
		/// one, so "Sub" and "\Sub" give the same key. If Start fails to open the key, a read-only
		/// ObjectPersister is returned instead, so callers always get an object to read from and
		/// dispose.
		/// </summary>
		public static IPersistBase ReadMachineConfiguration(string value) {
            string key = RegistryPath;
            if (value != null) {
                if (value[0] != '\\') {
                    key += @"\";
                }
                key += value;
            }
            IPersistBase pers = new RegistryPersister(Registry.LocalMachine, key);
            if (pers.Start(null, null, PersFlags.ReadOnly)) {
                return pers;
            }
			return new ObjectPersister(PersFlags.ReadOnly);
        }
		
		private ProductInfo() {
		}

        /// <summary>
        /// With BasePath null and no registry path, GetSubdirectory returns "" and Combine("",
        /// "x.htm") yields the relative "x.htm".
        /// </summary>
        internal static string ResolvePath(string partialPath) {
            string path = BasePath;
            if (path == null) {
                path = GetSubdirectory("bin");
            }
            return System.IO.Path.Combine(path, partialPath);
        }

        internal static string ResolveFileUrl(string partialPath, bool url) {
            string path = ResolvePath(partialPath);
            if (url) {
                return "file:///" + path.Replace("\\", "/");
            }
            return path;
        }
    }

	/// <summary>
	/// Lets designer code serialization describe a value as a call to its parameterless
	/// constructor, while keeping the expandable property grid behaviour.
	/// </summary>
	[ComVisible(false)]
	public class InstanceDescriptorConverter : ExpandableObjectConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor)) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// isComplete is false, so the serializer still writes the object's properties after
		/// constructing it. The constructor is looked up on the value's runtime type, so derived
		/// types are rebuilt as themselves.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor)) {
				ConstructorInfo ci = value.GetType().GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(ci, null, false);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
