/*
 * Hit-tests and paints one chart axis, with PaintAxis serving both drawing passes and detection
 * passes, chosen by the painter's m_bDetecting flag. PaintAxis checks the scroll bar first, then
 * sections inside the chart area, then either DetectAxisPaint for the axis area or the grid,
 * section and label painting, and last the label bounds, title and custom grid. DetectAxisPaint
 * and PaintAxis both rely on FindSectionAt to turn a point into a section. Each outcome is
 * returned as AxisPaint flags naming the part that was hit or a further pass the caller must run.
 */
using DravoTec.WinForms.Internal;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#pragma warning disable CS1591

namespace DravoTec.WinForms
{
    public abstract partial class Axis : AxisSectionBase, Internal.IPersistable, Internal.ILegendItemCollection, 
        Internal.IScrollBarContainer, Internal.IUIObjPaint, Internal.IUIObjectTrack, 
        Internal.Highlight.IHighlightObject, Internal.IRequiresAmbient, Internal.IRequiresIndex, IDisposable
    {
        /// <summary>
        /// Runs only in detection when the axis has the DetectArea style and the view is not
        /// rotated. A point outside the axis bounds yields None and a point on the title yields
        /// After. Any other point inside the bounds yields Detected whether or not a section was
        /// found, and a found section is marked detected and handed back through section.
        /// </summary>
        Internal.AxisPaint DetectAxisPaint(MarkerPainter painter, ref Internal.AxisPaintInfo paintInfo, ref AxisSection section)
        {
            if(!this.bounds.Contains(painter.m_xDetect,painter.m_yDetect))
                return Internal.AxisPaint.None;
            if(this.title!=null)
            {
                // Title bounds depend on paintInfo, so PaintAxis builds it with BuildPaintInfo
                // before calling here.
                Rectangle titleBounds = GetTitleBounds(painter,this.bounds,ref paintInfo);
                if(titleBounds.Contains(painter.m_xDetect,painter.m_yDetect))
                    return Internal.AxisPaint.After;
            }
            section=this.FindSectionAt(painter,painter.m_xDetect,painter.m_yDetect);
            if(section!=null)
                section.detected=true;
            return Internal.AxisPaint.Detected;
        }

        /// <summary>
        /// Searches from the last section to the first, so the later one wins where sections
        /// overlap: with sections [0,10] and [5,15], a value of 7 returns [5,15]. Returns null when
        /// there are no sections or none contains the point.
        /// </summary>
        AxisSection FindSectionAt(MarkerPainter painter,int x,int y)
        {
            if(this.sections==null)
                return null;
            if(painter.IsFlag(Internal.AttributesFlags.Show3D))
            {
                for(int i=this.sections.Count-1;i>=0;i--)
                {
                    AxisSection ret=this.sections[i];
                    // In 3D the pixel is not converted to a value; instead each section's range is
                    // filled through the painter, and DetectCheck reports whether that fill
                    // covered the detect point.
                    painter.FillAxisRange(painter.m_brushFill,painter.m_attributesThis.color,ret.From,ret.To,this);
                    if(painter.DetectCheck())
                        return ret;
                }
                return null;
            }
            // A vertical axis converts the y coordinate and a horizontal one the x coordinate;
            // both ends of a section's range are inclusive.
            if(!IsHorizontal(painter.m_scaleInfo))
            {
                double value=PixelToValue(y);
                for(int j=this.sections.Count-1;j>=0;j--)
                {
                    AxisSection ret2=this.sections[j];
                    if(value>=ret2.From && value<=ret2.To)
                        return ret2;
                }
            }
            else
            {
                double value=PixelToValue(x);
                for(int j=this.sections.Count-1;j>=0;j--)
                {
                    AxisSection ret2=this.sections[j];
                    if(value>=ret2.From && value<=ret2.To)
                        return ret2;
                }
            }
            return null;
        }

        internal Internal.AxisPaint PaintAxis(MarkerPainter painter,Rectangle[] rects,ref Internal.RepaintFlags repaint,Internal.AxisPaint paintAction,out AxisSection section)
        {
            section=null;
            // With an invalid range or a zero step nothing is painted or detected, and section
            // stays null.
            if(!HasValidRange() || this.stepValue==0.0) return Internal.AxisPaint.None;
            calculateScrollFromMinMaxFlag=false;
            Internal.ScaleInfoBase scaleInfo=painter.m_scaleInfo;
            Internal.IGraphicsEx gx=painter.m_gx;
            bool bShow3D=painter.IsFlag(Internal.AttributesFlags.Show3D);
            Internal.AxisPaintInfo apa=this.BuildPaintInfo(scaleInfo,gx,bShow3D,rects);
            // A visible scroll bar is handled first: a hit on it ends detection with Before, and
            // in a drawing pass it is painted into rects[5].
            if(apa.scrollBarVisible)
            {
                if(painter.m_bDetecting)
                {
                    if(scrollBar.IsHit(painter.m_xDetect,painter.m_yDetect))
                        return Internal.AxisPaint.Before;
                }
                else
                    this.PaintAxis(painter,rects[5],ref apa);
            }
            else if(!hasCachedLayout)
            {
                // The scroll bar object is released only when it is hidden and no cached layout
                // exists.
                scrollBar=null;
            }

            HighlightState state=HighlightState.Normal;
            // A section hit inside the chart area ends detection here with the section's m flag
            // cleared. This differs from DetectAxisPaint, which sets detected to true for a hit over the
            // axis area itself.
            if(painter.m_bDetecting)
            if(this.sections!=null)
            if(painter.m_rcChart.Contains(painter.m_xDetect,painter.m_yDetect))
            if((section=this.FindSectionAt(painter,painter.m_xDetect,painter.m_yDetect))!=null)
            {
                section.detected=false;
                return Internal.AxisPaint.Detected;
            }
            if(painter.m_bDetecting && !painter.m_rotatedView && (this.styles&AxisStyles.DetectArea)!=0)
            {
                apa.axisPaintRet=this.DetectAxisPaint(painter,ref apa,ref section);
            }
            else if((paintAction & (Internal.AxisPaint.Grid | Internal.AxisPaint.Labels))!=0)
            {
                // bFirstInGroup is true for a horizontal axis when bAxis2 is set and RF_Down is
                // clear in repaint, or bAxis2 is clear and RF_Up is clear; vertical axes test
                // RF_Right and RF_Left the same way.
                if(apa.bHorz)
                    apa.bFirstInGroup=(((int)repaint & (int)Internal.RepaintFlags.RF_Down)==0) && apa.bAxis2 || (((int)repaint & (int)Internal.RepaintFlags.RF_Up)==0) && !apa.bAxis2;
                else
                    apa.bFirstInGroup=(((int)repaint & (int)Internal.RepaintFlags.RF_Right)==0) && apa.bAxis2 || (((int)repaint & (int)Internal.RepaintFlags.RF_Left)==0) && !apa.bAxis2;
                // The axis line is drawn only when there is no scroll bar and the axis is not
                // first in its group.
                if(!apa.scrollBarVisible && !apa.bFirstInGroup)
                    this.DrawAxisLine(painter,rects,ref apa);
                Color clText;
                if(painter.IsStyle(ChartStyles.Monochrome))
                    clText=Color.Black;
                else
                    clText=TextColor;
                Color clText1;
                // clText1 keeps the colour from before highlighting; sections are painted with the
                // possibly highlighted clText, and the label is switched back to clText1 before
                // PaintLabel.
                clText1=clText;
                Color colorInterlaced=this.Grids.InterlacedColor;
                state=this.ResolveHighlightState(painter,ref clText,ref colorInterlaced);
                apa.highlightGridState=state;
                // The grid is never painted in the Highlighted state, while state keeps the
                // unchanged value for the title.
                if(apa.highlightGridState==HighlightState.Highlighted)
                {
                    apa.highlightGridState=HighlightState.Normal;
                }

                Internal.DrawTextStyles dts;
                int nLines=this.GetLabelAngle(painter,rects,ref apa,out dts);
                Size labelSize=
                    this.ComputeAxisSize(this.stepValue,apa.clipped,apa.bHorz,apa.useTwoLevels,apa.szLabel);
                apa.rcLabel=AlignLabelRect(apa.alignment,apa.lineAlignment,labelSize);
                // Labels are forced to one line by the SingleLine style, by having no labels or by
                // two-level labels; otherwise clipped labels wrap, and unclipped ones skip
                // clipping.
                if((styles&AxisStyles.SingleLine)!=0 || !apa.hasLabels || apa.useTwoLevels)
                    dts|=Internal.DrawTextStyles.SingleLine;
                else if(apa.clipped)
                    dts|=Internal.DrawTextStyles.WordBreak;
                if(!apa.clipped)
                    dts|=Internal.DrawTextStyles.NoClipping;
                if(apa.hasLabels)
                    if((styles&AxisStyles.FixRightAligned)!=0)
                        dts|=Internal.DrawTextStyles.RightAlignBug;
                apa.back=(paintAction & Internal.AxisPaint.Before)!=0;
                // In the Before pass the GridFront style adds Grid and After to the result, so the
                // caller must run an After pass for the grid.
                if(apa.back && (styles & AxisStyles.GridFront)!=0)
                {
                    apa.axisPaintRet=apa.axisPaintRet|Internal.AxisPaint.Grid|Internal.AxisPaint.After;
                }
                double fromAxis, fromChart;
                this.GetScaleBounds(out fromAxis,out fromChart,true);
                // FullPaint spans the whole data range, dataMinimum to dataMaximum, instead of the
                // scale bounds.
                if((paintAction & Internal.AxisPaint.FullPaint)!=0)
                {
                    fromAxis=dataMinimum;
                    fromChart=dataMaximum;
                }
                Internal.SectionAttributes attributes=default(Internal.SectionAttributes);
                attributes.TextDrawing=new Internal.DrawText(clText,apa.alignment,apa.lineAlignment,dts,nLines);
                attributes.TextDrawing.Trimming=this.labelTrimming;
                attributes.font=ambientFont.Get(Ambient);
                attributes.colorInterlaced=colorInterlaced;
                attributes.interlaced=this.Grids.Interlaced;
                this.PaintAxisSection(painter,rects,repaint,paintAction,ref attributes,ref apa,fromAxis,fromChart);
                section=apa.axisSection;
                attributes.TextDrawing.Color=clText1;
                this.PaintLabel(painter,ref apa,ref attributes,apa.xAct,apa.yAct);
                // The DrawText is created on each call and disposed here, so attributes must not
                // be used after this point.
                attributes.TextDrawing.Dispose();
            }
            // A detection hit returns before label bounds, repaint flags and the title are
            // updated.
            if(painter.m_bDetecting)
                if((apa.axisPaintRet & Internal.AxisPaint.Detected)!=0)
                {
                    return apa.axisPaintRet;
                }
            this.SetLabelBounds(rects,ref apa);
            // The axis's own repaintFlags are merged into the caller's repaint value, the same
            // value read above to decide bFirstInGroup.
            repaint|=repaintFlags;
            // The title gets the highlight state as resolved, so unlike the grid it can still be
            // Highlighted.
            if((paintAction & Internal.AxisPaint.Title)!=0)
                this.PaintTitle(painter,this.bounds,ref apa,state);
            gx.CurrentObject=null;
            this.PaintCustomGrid(painter,paintAction,ref apa);
            return apa.axisPaintRet;
        }
    }
}
