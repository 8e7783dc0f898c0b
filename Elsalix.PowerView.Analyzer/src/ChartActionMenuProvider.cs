/*
 * Builds the chart's right-click menu for one hit-test: a visible-bounds submenu that sets the
 * upper or lower Y limit at the clicked pixel, two marker items, a remove-markers item and an
 * annotation submenu, followed by the base provider's items. The constructor resolves the
 * quantity/unit of the pane under the clicked Y pixel once, and every click handler passes it to
 * ChartData.AnnotationTracker with a rectangle anchored at the hit-test pixel. GetStep sizes that
 * rectangle from the axis's pixel span, or uses 40 when no axis applies. The marker handlers then
 * raise MarkerSet or RemoveMarkers so subscribers can follow the tracker's change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.ChartAnnotations;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using Point = Elsalix.PowerView.Common.Point<double>;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer
{
    internal class ChartActionMenuProvider : BaseChartActionMenuProvider
    {
        /// <summary>
        /// Placeholder annotation text, wrapped in brackets, used when the click gives no point,
        /// series or axis object text.
        /// </summary>
        private static readonly string ClickToEdit = "[" + Localization.GetString("ClickToEdit") + "]";
        /// <summary>
        /// Inside this class the name EventHandler means this delegate, not System.EventHandler;
        /// the menu items below still bind their (object, EventArgs) handlers through method-group
        /// conversion.
        /// </summary>
        public delegate void EventHandler(object sender, MarkerEventArgs markerArgs);
        public event EventHandler MarkerSet;
        public event EventHandler RemoveMarkers;

        public ChartActionMenuProvider(IChartData chartData, HitTestEventArgs e)
            : base(chartData, e, true)
        {
            // Resolved once, so every handler uses the pane under the original click, not the one
            // under the pointer when an item is chosen; GetStep tolerates a null result.
            ClickedAxisInfo = GetAxisInfo();
        }

        private ISupportQuantityUnit GetAxisInfo()
        {
            // The pane ID found from the clicked Y pixel is used directly as the axis ID for the
            // quantity lookup.
            return ChartData.GetQuantityInfoByAxisID(ChartData.GetPaneIdByPixel(HitTest.Y));
        }

        public override void AppendMenuItems(ToolStripItemCollection menu)
        {
            Point cursorCoordinates = CursorCoordinates;
            // With no usable cursor position nothing is appended, not even the base provider's
            // items.
            if (cursorCoordinates.IsEmpty)
                return;

            // ApplyDefaultSettings turns off image scaling and returns the same item, so it can
            // wrap a constructor call inline.
            ToolStripMenuItem addAnnotationMenu = ApplyDefaultSettings(new ToolStripMenuItem(Localization.GetString("ContextMenuAddAnnotation"), Resources.Shapes));

            ToolStripMenuItem[] addAnnotationMenuItems = new ToolStripMenuItem[]
            {
                new ToolStripMenuItem(Localization.GetString("ContextMenuAddBaloon"), null, OnAddBalloonClick),
                new ToolStripMenuItem(Localization.GetString("ContextMenuAddArrow"), null, OnAddArrowClick),
                new ToolStripMenuItem(Localization.GetString("ContextMenuAddText"), Resources.TextboxHS, OnAddTextClick),
                new ToolStripMenuItem(Localization.GetString("ContextMenuAddEllipse"), Resources.Circle, OnAddEllipseClick),
                new ToolStripMenuItem(Localization.GetString("ContextMenuAddRectangle"), Resources.Rectangle, OnAddRectangleClick),
            };

            foreach (ToolStripMenuItem item in addAnnotationMenuItems)
            {
                ApplyDefaultSettings(item);
            }

            ToolStripMenuItem yAxisLimitsMenuItem =
                ApplyDefaultSettings(new ToolStripMenuItem(Localization.GetString("Chart_ContextMenu_VisibleBounds")));

            // Both lambdas pass the fixed HitTest.Y pixel, so the limit lands where the menu was
            // opened.
            ToolStripMenuItem[] yAxisLimitsMenuItems =
            {
                new ToolStripMenuItem(Localization.GetString("Chart_ContextMenu_VisibleBounds_Upper"), null,
                    (s, e) => { ChartData.SetUpperYAxisLimit(HitTest.Y); }),
                new ToolStripMenuItem(Localization.GetString("Chart_ContextMenu_VisibleBounds_Lower"), null,
                    (s, e) => { ChartData.SetLowerYAxisLimit(HitTest.Y); })
            };

            foreach (var item in yAxisLimitsMenuItems)
            {
                ApplyDefaultSettings(item);
            }

            yAxisLimitsMenuItem.DropDownItems.AddRange(yAxisLimitsMenuItems);

            // The two marker items and the remove item skip ApplyDefaultSettings, so their images
            // keep the default scaling.
            ToolStripMenuItem addMarker1Menu = new ToolStripMenuItem(string.Format(Localization.GetString("ContextMenuAddMarker"), 1),
                                                                     Resources.FlagGreen,
                                                                     OnMarker1Click);

            ToolStripMenuItem addMarker2Menu = new ToolStripMenuItem(string.Format(Localization.GetString("ContextMenuAddMarker"), 2),
                                                                     Resources.FlagRed,
                                                                     OnMarker2Click);

            ToolStripMenuItem removeMarkersMenu = new ToolStripMenuItem(Localization.GetString("ContextMenuRemoveMarkers"), null,
                                                                        OnRemoveMarkersClick);

            addAnnotationMenu.DropDownItems.AddRange(addAnnotationMenuItems);

            // Items appear in the order added here, and the base provider's items follow after
            // them.
            menu.Add(yAxisLimitsMenuItem);
            menu.Add(addMarker1Menu);
            menu.Add(addMarker2Menu);
            menu.Add(removeMarkersMenu);
            menu.Add(addAnnotationMenu);

            base.AppendMenuItems(menu);
        }

        private void OnRemoveMarkersClick(object sender, EventArgs e)
        {
            // The tracker drops the markers first; the event then carries empty MarkerEventArgs
            // because no position applies.
            ChartData.AnnotationTracker.RemoveMarkers();
            OnRemoveMarkers(sender, new MarkerEventArgs());
        }

        private void OnMarker1Click(object sender, EventArgs e)
        {
            Size step = GetStep();
            // The marker rectangle starts at Y 0 and uses only the clicked X, while the raised
            // event still carries the full click point.
            ChartData.AnnotationTracker.AddMarker1(ClickedAxisInfo, new Rectangle(HitTest.X, 0, step.Width, step.Height));
            OnMarkerSet(sender, new MarkerEventArgs(new System.Drawing.Point(HitTest.X, HitTest.Y), AnnotationType.Marker1));
        }

        private void OnMarker2Click(object sender, EventArgs e)
        {
            Size step = GetStep();
            ChartData.AnnotationTracker.AddMarker2(ClickedAxisInfo, new Rectangle(HitTest.X, 0, step.Width, step.Height));
            OnMarkerSet(sender, new MarkerEventArgs(new System.Drawing.Point(HitTest.X, HitTest.Y), AnnotationType.Marker2));
        }

        private static ToolStripMenuItem ApplyDefaultSettings(ToolStripMenuItem toolStripMenuItem)
        {
            toolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            
            return toolStripMenuItem;
        }

        private ISupportQuantityUnit ClickedAxisInfo { get; }

        private void OnAddBalloonClick(object sender, EventArgs e)
        {
            Size step = GetStep();
            string description = GetDescription();

            ChartData.AnnotationTracker.AddBalloon(ClickedAxisInfo, description, SystemColors.Info, new Rectangle(HitTest.X, HitTest.Y, step.Width, step.Height));
        }

        private void OnAddTextClick(object sender, EventArgs e)
        {
            Size step = GetStep();
            string description = GetDescription();

            ChartData.AnnotationTracker.AddText(ClickedAxisInfo, description, SystemColors.Info, new Rectangle(HitTest.X, HitTest.Y, step.Width, step.Height));
        }

        /// <summary>
        /// Later checks override earlier ones: a point or series hit gives tooltip text, an axis
        /// hit gives the hit object's text, and any other hit keeps the placeholder.
        /// </summary>
        private string GetDescription()
        {
            string text = ClickToEdit;

            if (HitTest.HitType == HitType.Point || HitTest.HitType == HitType.Series)
            {
                text = GetCurrentPointText();
            }

            if (HitTest.HitType == HitType.Axis)
            {
                text = GetCurrentFlagText();
            }

            return text;
        }

        private string GetCurrentFlagText()
        {
            string text = ClickToEdit;

            // A null hit object leaves the placeholder in place.
            if (HitTest.Object != null)
            {
                text = HitTest.Object.ToString();
            }
            
            return text;
        }

        private string GetCurrentPointText()
        {
            // The cast requires the X axis data to be a TimeMeasurement; any other type throws
            // InvalidCastException.
            var xAxisData = (TimeMeasurement)ChartData.GetXAxisData();
            var yAxisData = ChartData.GetMeasurementBySeriesNo(HitTest.Series);

            // The series measurement is wrapped as a single-item MultipleIntervals so the shared
            // chart tooltip formatter can render the value at HitTest.Point.
            return Localization.GetChartTooltip(new MultipleIntervals(yAxisData.QuantityInfo, EnumerableHelper.FromSingleItem(new ValueMeasurement(yAxisData)), yAxisData.IntervalType), xAxisData, HitTest.Point);
        }

        private void OnAddArrowClick(object sender, EventArgs e)
        {
            Size step = GetStep();
            // With step 40 and a click at (100, 200), the rectangle becomes (140, 160, -40, 40),
            // so its far corner (X+Width, Y+Height) falls exactly on the clicked pixel.
            step.Width = -step.Width;

            ChartData.AnnotationTracker.AddArrow(ClickedAxisInfo,
                                new Rectangle(HitTest.X - step.Width, HitTest.Y - step.Height,
                                              step.Width, step.Height));
        }

        private void OnAddEllipseClick(object sender, EventArgs e)
        {
            AddWithBounds(ChartData.AnnotationTracker.AddEllipse);
        }

        private void OnAddRectangleClick(object sender, EventArgs e)
        {
            AddWithBounds(ChartData.AnnotationTracker.AddRectangle);
        }

        /// <summary>
        /// Ellipses and rectangles share this path: a step-sized box whose top-left corner is the
        /// clicked pixel.
        /// </summary>
        private void AddWithBounds(Action<ISupportQuantityUnit, Rectangle> addAction)
        {
            AddWithBounds(addAction, GetStep());
        }

        private void AddWithBounds(Action<ISupportQuantityUnit, Rectangle> addAction, Size step)
        {
            addAction(ClickedAxisInfo, new Rectangle(HitTest.X, HitTest.Y, step.Width, step.Height));
        }

        private Size GetStep()
        {
            if (ClickedAxisInfo != null)
            {
                return GetStep(ClickedAxisInfo);
            }
            // With no axis info the fixed 40x40 default applies, which is also what
            // GetStep(axisInfo) returns for null.
            return new Size(40, 40);
        }

        private Size GetStep(ISupportQuantityUnit axisInfo)
        {
            int size = 40;

            if (axisInfo != null)
            {
                var axis = ChartData.FindAxisByQuantityUnit(axisInfo);
                if (axis != null)
                {
                    var minPixel = axis.ValueToPixel(axis.Min);
                    var maxPixel = axis.ValueToPixel(axis.Max);

                    // Half the axis's pixel extent, using integer division; the sign is normalised
                    // below because screen Y grows downward, so Min usually maps below Max.
                    size = (minPixel - maxPixel) / 2;

                    if (size < 0)
                    {
                        size = -size;
                    }

                    // Results above 60 are capped at 50, and smaller ones shrink by 10, so the
                    // size never exceeds 50: a 300-pixel axis gives 150 and then 50, while a
                    // 100-pixel axis gives 50 and then 40.
                    if (size > 60)
                    {
                        size = 50;
                    }
                    else
                    {
                        size -= 10;
                    }
                }
            }

            return new Size(size, size);
        }

        private void OnMarkerSet(object sender, MarkerEventArgs args)
        {
            // Raising the event does nothing when there are no subscribers.
            MarkerSet?.Invoke(sender, args);
        }

        private void OnRemoveMarkers(object sender, MarkerEventArgs args)
        {
            RemoveMarkers?.Invoke(sender, args);
        }
    }
}
