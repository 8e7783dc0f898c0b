/*
 * Lets the user inspect, edit, drag and highlight one chart point or series hit. Attribute reads
 * check up to three PointAttributes layers, then fall back to the chart-wide AllSeries attributes.
 * Writes go to the first layer that already holds the attribute; otherwise they go to the series,
 * or to the point's color. SetTrackState must run before dragging, because MouseTrack needs its
 * rectangle and gallery flags. BeginMouseTrack then records the cursor-to-value offset,
 * MouseTracking writes each new value, and EndMouseTrack restores label arranging and clears the
 * rectangle.
 */
using System;
using System.Drawing;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal sealed class PointInteraction : DravoTec.WinForms.Internal.Highlight.IHighlightObject, IUIObjectTrack
	{	
		Chart							vCht;
		IAmbient						ambient;
		/// <summary>
		/// Layers in lookup order: this series' attributes for the point, the point's attributes
		/// for all series (-1), then the series' own attributes. Slots that are never filled stay
		/// null and are skipped.
		/// </summary>
		PointAttributes[]				paList;
		int								seriesIndex;
		int								index;
		HitType							hitType;
		bool							isMarker;
		GalleryProp						galleryProp;
		int								markerID;
		Rectangle						rectZoom;		
		/// <summary>
		/// Offset between the value under the cursor and the point's stored value at drag start,
		/// subtracted on each move so the point keeps its distance from the cursor instead of
		/// jumping to it; zero on logarithmic axes.
		/// </summary>
		double							VX = 0.0, VY = 0.0;

		public PointInteraction(Chart chart, int series, int index, bool marker, bool outer):base()
		{
			ambient = chart;
			vCht = chart;
			SeriesAttributesCollection	pa1 = chart.Series;
			PointAttributesCollection	pa2 = chart.Points;

			seriesIndex			= series;
			this.index			= index;
			// The marker argument picks the hit type, while outer is what is kept in isMarker.
			hitType				= marker?HitType.Between:HitType.Point;
			isMarker			= outer;
			// With both collections null, paList stays null, so reads go straight to AllSeries and
			// writes to the series or point setters.
			if (pa2 == null && pa1 == null)
				return;
			int i=0;
			paList	= new PointAttributes[3];
			// An index of -1 means no point, so both point layers are skipped and only the series
			// layer can be filled.
			if (pa2 != null && index != -1)
			{
				if (series != -1)
					paList[i++]=pa2.GetOrCreateAttributes(series, index);
				paList[i++]=pa2.GetOrCreateAttributes(-1, index);
			}
			if (pa1 != null && series != -1)
				paList[i++]=pa1.GetItemOrNull(series);
		}

		
		void RepaintChart(RepaintFlags flags)
		{
			if (vCht != null)
				vCht.InvalidateComponents(flags);
		}
	
		/// <summary>
		/// Returns the first non-null value in paList order; if no layer holds one, AllSeries
		/// resolves the value for this series and point.
		/// </summary>
		public object GetAttribute(AttributeCode value)
		{	
			object attributeValue = null;
			PointAttributes	pointAttr=null;
			if (paList!=null)
			{
				PointAttributes[] paListLocal = paList;
				int count = paListLocal.Length;
				for (int i=0;i < count; i++)
				{
					pointAttr = paListLocal[i];
					if (pointAttr!=null)
					{
						attributeValue = pointAttr.GetAttribute(value,false);
						if (attributeValue!=null)
							return attributeValue;
					}
				}
			}
			return ((PointAttributes)vCht.AllSeries).GetAttributeFor(value, seriesIndex, index, this);
		}
		
		/// <summary>
		/// Only a layer that already holds an explicit value is overwritten, so a setting keeps the
		/// scope it was first defined at.
		/// </summary>
		void SetAttribute(AttributeCode value, object attributeValue)
		{
			if (paList != null)
			{
				PointAttributes[] paListLocal = paList;
				int count = paListLocal.Length;
				for (int i=0;i < count; i++)
				{
					PointAttributes	pointAttr = paListLocal[i];
					if (pointAttr!=null)
					{
						if (pointAttr.GetAttribute(value,false)!=null)
						{
							pointAttr.SetAttribute(value,attributeValue);
							RepaintChart(RepaintFlags.NewRenderBuffer | RepaintFlags.IgnoreSeriesUpdate);
							return;
						}
					}										
				}
			}
			// Color goes to the series unless MultipleColors is on, in which case it goes to the
			// point at this index across the chart.
			if (value == AttributeCode.Color)
			{
				if (!vCht.AllSeries.MultipleColors)				
					vCht.Series[seriesIndex].Color = (Color)attributeValue;
				else
					vCht.Points[index].Color = (Color)attributeValue;
				return;
			}
			vCht.Series[seriesIndex].SetAttribute(value,attributeValue);
		}

		#region IUIObject Members

		HitType IHitTestElement.HitType 
		{
			get { return hitType; }
		}

		System.Object IHitTestElement.ContextData 
		{
			// A new SeriesPointIndex is built on each call; IsHighlight casts its obj argument
			// back to this type.
			get { return new SeriesPointIndex(seriesIndex, index); }
		}

		int IUIObject.GetCommandMenu() 
		{
			// The gallery entry is enabled only when gallery changes are allowed, and the label
			// item's check mark mirrors current label visibility.
			ambient.GetCommand(CommandId.Gallery).Enabled = ambient.ScaleInfo.IsChangeAllowed(AllowChanges.SeriesGallery);
			ambient.GetCommand(CommandId.PointLabels).Checked = (bool)GetAttribute(AttributeCode.PointLabels_Visible); 
			return (int)(CommandsDrawFlags.Gallery | CommandsDrawFlags.Advanced);
		}

		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool doDefaultProcessing) 
		{
			switch ((CommandId)e.nID)
			{
				case CommandId.Color:
				{
					Color	c=(Color)GetAttribute(AttributeCode.Color);
					// Keeps the current alpha and takes RGB from palette entry nID2, so a
					// half-transparent color stays half-transparent.
					SetAttribute(AttributeCode.Color, Color.FromArgb(c.A,ambient.GetPaletteColor(e.nID2)));
					return;
				}
				case CommandId.Gallery:
					// Other notifications for the gallery command are ignored.
					if (e.nNotify == CommandEventNotify.Command)
						vCht.ApplyGalleryIndex(seriesIndex, e.nID2);
					break;
				case CommandId.PointLabels:
					SetAttribute(AttributeCode.PointLabels_Visible,!(bool)GetAttribute(AttributeCode.PointLabels_Visible));
					vCht.RequestRepaint(RepaintFlags.UpdateScrollBars );
					break;
				case CommandId.Line:
					vCht.ApplyGalleryIndex(seriesIndex, 29481 + e.nID2);
					break;	
				case CommandId.Font:
				{
					Font fontOriginal = (Font)GetAttribute(AttributeCode.PointLabels_Font);
					Font fontNew = PersistenceHelper.EditFont(fontOriginal, ref doDefaultProcessing);
					// If the editor returns the same Font instance, nothing is written and no
					// repaint is requested.
					if (!Object.ReferenceEquals(fontNew, fontOriginal)) 
						SetAttribute(AttributeCode.PointLabels_Font, fontNew);
					break;
				}
				case CommandId.TextColor:
				{
					Color	c=(Color)GetAttribute(AttributeCode.PointLabels_TextColor);
					SetAttribute(AttributeCode.PointLabels_TextColor, Color.FromArgb(c.A,ambient.GetPaletteColor(e.nID2)));
					return;
				}
				case CommandId.BringSeriesToFront:
					vCht.Series[seriesIndex].BringToFront();
					break;
				case CommandId.SendSeriesToBack:
					vCht.Series[seriesIndex].SendToBack();
					break;
				case CommandId.Options:
					doDefaultProcessing = false;
					ambient.ShowPropertiesDialog(this, 1);
					break;
				default:
					// Commands not handled here set bContinue so that processing can go on
					// elsewhere.
					e.bContinue = true;
					break;
			}
		}

		object IUIObject.GetValue(UIValue what) 
		{
			switch (what)
			{
				case UIValue.SeriesIndex: 
					return seriesIndex;
				case UIValue.PointIndex: 
					return index;
				case UIValue.Color: 
					return (Color)GetAttribute(AttributeCode.Color);
				case UIValue.Link:
					return (Link)GetAttribute(AttributeCode.Link);
			}
			return null;
		}

		string IUIObject.GetString(UIString what) 
		{			
			switch (what)
			{
				case UIString.Info:
					// Both indexes must be non-negative; otherwise Info yields null.
					if (seriesIndex >= 0 && index >= 0)
						return vCht.GetInfoString(vCht.ToolTipFormat, hitType, seriesIndex, index, GetInfoStringFlag.Title);
					break;
				case UIString.Location:
					// For series 2, point 5 this gives "P,2,5".
					return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", 'P', seriesIndex, index);
			}
			return null;
		}
		#endregion		

        /// <summary>
        /// Must be called before a drag; while galleryProp lacks Axis or rectZoom is empty,
        /// MouseTrack returns false.
        /// </summary>
        public void SetTrackState(System.Drawing.Rectangle rect, DravoTec.WinForms.Internal.GalleryProp newGalleryProp, int newMarkerID)
		{
			rectZoom	= rect;
			galleryProp	= newGalleryProp;
			markerID	= newMarkerID;
		}
		
		bool IUIObject.MouseTrack(int x, int y)
		{
			ScaleInfoBase	scaleInfo = ambient.ScaleInfo;
			// Dragging is refused when m_dataRaw and m_data differ, since the drag writes into
			// m_data.
			if (scaleInfo.m_dataRaw != scaleInfo.m_data)
				return false;
			if ((galleryProp&GalleryProp.Axis)==0)
				return false;	
			if (!scaleInfo.IsChangeAllowed(AllowChanges.AllowDrag))
				return false;
			return rectZoom.Contains(x, y);
		}

		#region IUIObjectTrack Members
		UITrackDirection IUIObjectTrack.BeginMouseTrack(int x, int y)
		{
			ScaleInfoBase	scaleInfo = ambient.ScaleInfo;

			// On horizontal charts the coordinates are swapped so x always maps to the X axis and
			// y to the Y axis.
			if (scaleInfo.m_bHorizontal)
				PersistenceHelper.Swap(ref x, ref y);

			AxisX	ax;
			AxisY	ay;
			ambient.GetSeriesAxes(seriesIndex, out ax, out ay);
			double	VX = ax.PixelToValue(scaleInfo, x);
			double	VY = ay.PixelToValue(scaleInfo, y);
			// Example: cursor reads 12.5 over a point stored as 12.0, so VY is 0.5; a later cursor
			// reading of 15.5 stores 15.0.
			if (ay.LogBase == 0)
				this.VY = VY - scaleInfo.m_data.Y[seriesIndex,index];
			else
				this.VY = 0;
			if (scaleInfo.m_bUseXData)
			{
				if (ax.LogBase == 0)
					this.VX = VX - scaleInfo.m_data.X[seriesIndex,index];
				else
					this.VX = 0;
			}
			// Label auto-arrange stays suspended until EndMouseTrack resumes it.
			vCht.AllSeries.PointLabelOrganizer.SuspendAutoArrange();
			// X data allows both directions; otherwise only the value axis moves, which is
			// horizontal on horizontal charts.
			if (scaleInfo.m_bUseXData)
				return UITrackDirection.Both;
			if (scaleInfo.m_bHorizontal)
				return UITrackDirection.Horizontal;
			return UITrackDirection.Vertical;
		}
				
		void IUIObjectTrack.MouseTracking(int x, int y)
		{
			ScaleInfoBase	scaleInfo = ambient.ScaleInfo;
			if (scaleInfo.m_bHorizontal)
				PersistenceHelper.Swap(ref x, ref y);

			AxisX	ax;
			AxisY	ay;
			ambient.GetSeriesAxes(seriesIndex, out ax, out ay);
			double	VX = ax.PixelToValue(scaleInfo, x) - this.VX;
			double	VY = ay.PixelToValue(scaleInfo, y) - this.VY;
			System.Globalization.CultureInfo culture = ambient.Culture;
			// Handlers can claim the change by setting Handled; the stored value is then kept and
			// reread, so the hover text shows what is actually stored.
			PointLabelEventArgs	ex = new PointLabelEventArgs(VY.ToString(culture),seriesIndex,index, ay);
			vCht.OnDataChangedByUser(ex);
			bool	save=false;
			// Both writes sit inside one SuspendUpdate/ResumeUpdate bracket.
			scaleInfo.m_data.SuspendUpdate();
			if (!ex.Handled)
			{
				scaleInfo.m_data.Y[seriesIndex,index] = VY;
				save=true;
			}
			else
				VY = scaleInfo.m_data.Y[seriesIndex,index];
			if (scaleInfo.m_bUseXData)
			{
				ex = new PointLabelEventArgs(VX.ToString(culture),seriesIndex,index, ax);
				vCht.OnDataChangedByUser(ex);
				if (!ex.Handled)
				{
					scaleInfo.m_data.X[seriesIndex,index] = VX;
					save=true;
				}
				else
					VX = scaleInfo.m_data.X[seriesIndex,index];
			}
			scaleInfo.m_data.ResumeUpdate();
			// If handlers claimed every change, there is no hover text and no repaint.
			if (!save)
				return;

			if (scaleInfo.IsStyle(ChartStyles.ToolTips))
			{
				string	text;
				if (scaleInfo.m_bUseXData)
					text = String.Format(culture, "{0},{1}", ax.GetValueFormat().FormatNumber(VX), ay.GetValueFormat().FormatNumber(VY - this.VY));
				else
					text = ay.GetValueFormat().FormatNumber(VY);
				vCht.DrawWindow.ShowHoverText(text);
			}

			// With X data the whole render buffer and grid are redone. Otherwise only this point
			// is invalidated, with its connecting line when Connected and the index is not the
			// scroll position, and with markerID only when Marker is set.
			if (scaleInfo.m_bUseXData)
				RepaintChart(RepaintFlags.NewRenderBuffer | RepaintFlags.RefreshGrid);
			else
				((IDataAmbient)ambient).InvalidatePoint(index, galleryProp, (galleryProp & GalleryProp.Connected)!=0 && index != scaleInfo.m_nScrollPos, false, (galleryProp & GalleryProp.Marker)!=0 ? markerID : 0);
		}
		
		void IUIObjectTrack.EndMouseTrack(int x, int y)
		{
			ScaleInfoBase	scaleInfo = ambient.ScaleInfo;
			if (scaleInfo.IsStyle(ChartStyles.ToolTips))
				vCht.DrawWindow.ResetHover();
			vCht.AllSeries.PointLabelOrganizer.ResumeAutoArrange();
            // Clearing the rectangle makes MouseTrack return false until SetTrackState supplies a
            // new one.
            this.rectZoom = Rectangle.Empty;
		}
		#endregion

		#region IHighlightObject Members
		bool DravoTec.WinForms.Internal.Highlight.IHighlightObject.IsHighlight(Chart chart, object obj, DravoTec.WinForms.Internal.Highlight.HighlightEventArgs hlEventArgs)
		{
			SeriesPointIndex			od=(SeriesPointIndex)obj;
			int							series = od.series;
			int							point  = od.point;
            DravoTec.WinForms.Internal.Highlight.SeriesPointResolver resolver;
			Pane						pane=null;
			ScaleInfoBase				scaleInfo=null;

			// Point attributes resolver
			if (vCht.ShouldSerializePoint() && !vCht.Highlight.IgnorePointAttributes)
			{
				// A resolver set here ends the method before the series/point logic runs.
				PointAttributes pa = vCht.Points.GetOrCreateAttributes(series, point);
				if (pa != null)
					hlEventArgs.Resolver = new DravoTec.WinForms.Internal.Highlight.PointAttributesResolver(vCht, pa);
			}
			if (hlEventArgs.Resolver != null)
				return true;

			// Series or point resolver
			scaleInfo = ambient.ScaleInfo;
			// Series is dropped for one-series galleries, when every series is painted, or when no
			// series was hit; the highlight then applies immediately.
			if ((scaleInfo.m_dwTypeProp & GalleryProp.OneSeries) != 0 || scaleInfo.m_seriesCount <= vCht.AllSeries.GetSeriesPaintCount() || series < 0)
			{
				hlEventArgs.Mode = HighlightModes.Immediate;
				series = -1;
			}
			else if (scaleInfo.m_paneInfo == null)
			{
				if (scaleInfo.IsFlag(AttributesFlags.EachBar))
					series = -1;
				else
					point = -1;
			}
			else
			{
				pane = vCht.Series[series].Pane;
				// With panes, the per-pane series count decides: a pane holding one series, or
				// EachBar, drops the series; otherwise the point is dropped.
				if (scaleInfo.m_paneInfo[pane.Index].seriesCount == 1 || scaleInfo.IsFlag(AttributesFlags.EachBar))
					series = -1;
				else
					point = -1;
			}
			// od.point is passed along as well, so the resolver still gets the hit point when
			// point was set to -1 above.
			resolver = new DravoTec.WinForms.Internal.Highlight.SeriesPointResolver(vCht, series, point, pane, hitType==HitType.Point, this.isMarker, od.point);
			hlEventArgs.Resolver = resolver;
			return true;
		}	// IsHighlight
		#endregion

		public int GetSeriesIndex()
		{
			return seriesIndex;
		}

		public int GetPointIndex()
		{
			return index;
		}
	} //PointInteraction
}
