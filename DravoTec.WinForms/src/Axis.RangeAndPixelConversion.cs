using System;
using System.Drawing;
using System.ComponentModel;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;
using System.ComponentModel.Design;


namespace DravoTec.WinForms {
	/// <summary>
	/// The Axis class represents the parent class for the <see cref="AxisY">AxisY class</see>
	/// and the <see cref="AxisX">AxisX class</see>.
	/// <seealso cref="System.ComponentModel.TypeConverterAttribute"/>
	/// </summary>
	public abstract partial class Axis : AxisSectionBase, IPersistable, ILegendItemCollection, IScrollBarContainer, IUIObjPaint, IUIObjectTrack, IHighlightObject, IRequiresAmbient, IRequiresIndex, IDisposable {

		[TypeConverter(typeof(MinMaxConverter))]
		[EldevexDescription("Axis.Max")]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)]
		public double Max
		{
			get { return dataMax; }
			set
			{
				// An invalid value turns the maximum back to automatic scaling, with
				// double.MinValue as the unset marker that ShouldSerializeMax and ResetScale also
				// rely on.
				if (!IsValidValue(value))
				{
					dataMax = double.MinValue;
					styles |= AxisStyles.AutoScale;
				}
				else
				{
					dataMax = value;
					// A valid value fixes the maximum, so automatic scaling is switched off.
					styles &= (~AxisStyles.AutoScale);
				}
				// Design-time edits need their own repaint so the designer surface shows the new
				// limit at once.
				if (Ambient != null && Ambient.DesignMode)
				{
					Repaint(RepaintFlags.DesignTime);
				}
				RequestMarginRepaint();
			}
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Axis.Visible")]
		[DefaultValue(true)]
		public bool Visible
		{
			get { return (this.styles & AxisStyles.Hide) == 0; }
			set
			{
				SetStyle(AxisStyles.Hide, !value);
				this.Repaint(RepaintFlags.General | repaintFlags);
			}
		}

		[EldevexDescription("Axis.LabelsFormat")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ValueFormat LabelsFormat
		{
			get { return this.valueFormat; }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[EldevexDescription("Axis.Title")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Title Title
		{
			get
			{
				// The title is created lazily; it is wired to the ambient and owner only when an
				// ambient exists, so a title created before that stays unattached.
				if (title == null)
				{
					title = new Title();
					if (this.Ambient != null)
					{
						this.UpdateTitleDock(Ambient.ScaleInfo);
						AmbientUtils.SetAmbient(title, this.Ambient);
						title.Owner = this;
						Repaint(RepaintFlags.Data | repaintFlags);
					}
				}
				return title;
			}
			set
			{
				title = value;
				this.Repaint(RepaintFlags.General);
			}
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Axis.ForceZero")]
		[DefaultValue(true)]
		public bool ForceZero
		{
			get { return this.HasStyle(AxisStyles.ForceZero); }
			set { this.SetStyle(AxisStyles.ForceZero, value); }
		}

		/// <summary>
		/// Set/Get the position of the axis
		/// </summary>
		[NotifyParentProperty(true)]
		[EldevexDescription("Axis.Position")]
		public AxisPosition Position
		{
			get { return this.axisPosition; }
			set
			{
				this.axisPosition = value;
				Repaint(RepaintFlags.Graphics);
			}
		}

		/// <summary>
		/// Converts a distance in axis units to actual pixel width
		/// </summary>
		/// <param name="distance">in axis units</param>
		/// <returns>width in pixels</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int DistanceToPixel(double distance) {
			// Adds 0.5 before truncating to round to the nearest pixel; 2.4 pixels becomes 2 and
			// 2.6 becomes 3 for non-negative results.
			return (int)(this.ToLogValue(distance) * this.pixelScale + 0.5);
		}

		/// <summary>
		/// Calculates the pixel position of the specified axis value
		/// </summary>
		/// <param name="value">the value to evaluate</param>
		/// <returns>the axis pixel position</returns>
		public int ValueToPixel(double value)
		{
			return ValueToPixel(this.Ambient.ScaleInfo, value);
		}

		/// <summary>
		/// Calculates the corresponding axis value of the specified pixel position,
		/// based on the current axis settings
		/// </summary>
		/// <param name="pixel">the pixel position</param>
		/// <returns>a double representing the value that corresponds to the specified pixel position</returns>
		public double PixelToValue(int pixel)
		{
			return PixelToValue(this.Ambient.ScaleInfo, pixel);
		}

		/// <summary>
		/// Resets the axis scale to its initial value
		/// </summary>
		public void ResetScale()
		{
			// These sentinels mark both limits as unset; AdjustScale returns early while minValue
			// still holds double.MaxValue.
			minValue = double.MaxValue;
			dataMax = double.MinValue;
			styles |= AxisStyles.AutoScale;
			Repaint(RepaintFlags.General | repaintFlags);
		}

		/// <summary>
		/// This methods takes the calculated scales and adjust to min, max.
		/// </summary>
		public void AdjustScale()
		{
			// Automatic scaling is switched on even when there is nothing to adjust yet.
			this.styles |= AxisStyles.AutoScale;
			if (minValue == double.MaxValue) {
				return;
			}
			// The scale adjuster is fed limits in ascending order, so reversed limits
			// are swapped before the call and swapped back afterwards to keep the caller's
			// orientation.
			bool bInverted = minValue > this.dataMax;
			if (bInverted)
				PersistenceHelper.Swap(ref minValue, ref dataMax);
			// Cached scale data is refreshed before adjusting so the adjustment works from current
			// settings.
			this.UpdateCachedData(Ambient.ScaleInfo);
			axisScale.Adjust(ref minValue, ref dataMax);
			if (bInverted)
				PersistenceHelper.Swap(ref minValue, ref dataMax);
			Repaint(RepaintFlags.General | repaintFlags);
		}

		protected internal virtual AxisFlags Flags { get { return AxisFlags.None; } }

		protected internal virtual int GetDistance(int xyDist,int point) {
			return xyDist;
		}

		protected internal virtual AttributesBase ApplyAttributes(AttributesBase attributes) {
			return null;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMin()
		{
			// Limits chosen by automatic scaling are not persisted, only limits the user fixed.
			if ((styles & AxisStyles.AutoScale) != 0)
				return false;

			return minValue != double.MaxValue;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMax()
		{
			if ((styles & AxisStyles.AutoScale) != 0)
				return false;

			return dataMax != double.MinValue;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePosition()
		{
			// Position is persisted only when it differs from the default: the first axis defaults
			// to Near and every other axis to something else.
			return IsFirstAxis() != (axisPosition == AxisPosition.Near);
		}

		private enum LabelLayout {
			First = 0,
			Second = 1,
			Third = 2,
			Fourth = 3,
			Fifth = 4
		}
	}
}
