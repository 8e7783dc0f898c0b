/*
 * Keeps the chart's annotation objects in step with the annotation list stored in the active view
 * snapshot. ShowAnnotations rebuilds the chart's annotation layer from the snapshot, but only when
 * the dirty flag is set. The flag is set at construction, when the active snapshot changes, or by
 * Invalidate. When the user creates, selects or deletes an object on the chart, the handlers copy
 * each object's pixel bounds, colours and text back into its tagged AxisAnnotation and store the
 * list in the snapshot. The Add methods turn pixel rectangles into descriptors, append them to the
 * snapshot and force a rebuild through the chart data's tracker.
 */
using DravoTec.WinForms;
using DravoTec.WinForms.Annotation;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Class used for tracking and mapping
    /// </summary>
    class AnnotationTracker
    {
        /// <summary>
        /// One annotation layer, created once and reused. ClearChart empties it and ShowAnnotations
        /// adds it back to the chart's extensions on every rebuild.
        /// </summary>
        private readonly Annotations _annotations = new Annotations { EnableUI = true };
        private readonly IChartData _chartData;
        private readonly Chart _chart;
        private readonly IViewSnapshotManager _snapshotManager;
        /// <summary>
        /// Built on first use rather than in the constructor; every projection created by this
        /// class shares this one coordinate manager.
        /// </summary>
        private readonly Lazy<ICoordinateManager> _coordinateManager;
        /// <summary>
        /// Starts true so that the first ShowAnnotations call always builds the layer.
        /// </summary>
        private bool _dirty = true;

        public event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;

        public AnnotationTracker(IChartData chartData)
        {
            _chartData = chartData;
            _chart = chartData.Chart;
            _snapshotManager = _chartData.ParentView.SnapshotManager;
            // A snapshot switch only marks the annotations stale; nothing is redrawn until
            // ShowAnnotations is called.
            _snapshotManager.ActiveSnapshotChanged += _snapshotManager_ActiveSnapshotChanged;
            _coordinateManager = new Lazy<ICoordinateManager>(() => new CoordinateManager(_chartData));
        }

        private void _snapshotManager_ActiveSnapshotChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private AnnotationSnapshot Snapshot
        {
            // Looked up on every access by view name and property key, so it always returns the
            // annotation data of whichever snapshot is active at the time.
            get { return _snapshotManager.GetViewProperty<AnnotationSnapshot>(_chartData.ParentView.Name, "ChartAnnotations"); }
        }

        public void Invalidate()
        {
            _dirty = true;
        }


        /// <summary>
        /// Handlers are detached first, so selection events raised while objects are torn down do
        /// not reach the code that writes back to the snapshot. This also pairs with
        /// AttachHandlers, which keeps handlers from stacking up over repeated rebuilds.
        /// </summary>
        public void ClearChart()
        {
            if (_annotations != null)
            {
                DetachHandlers(_annotations);

                // Each object is handled in two separately guarded steps, so a failure on one
                // object is logged and the loop goes on with the rest.
                foreach (AnnotationObject obj in _annotations.List)
                {
                    try
                    {
                        AnnotationText text = obj as AnnotationText;
                        if (text != null && text.Active)
                        {
                            text.Active = false;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(this, e);
                    }
                    try
                    {
                        obj.Dispose();
                        obj.Detach();
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(this, e);
                    }

                }
                // The list is emptied only after the loop, because it cannot change while it is
                // being enumerated.
                _annotations.List.Clear();
            }
            // This clears every chart extension, not only this annotation layer.
            _chart.Extensions.Clear();
        }

        public void ShowAnnotations()
        {
            // With no Invalidate since the last build, the call returns at once and the chart
            // keeps its current objects.
            if (!_dirty)
            {
                return;
            }
            try
            {
                ClearChart();
                _chart.SuspendLayout();
                // The flag is cleared before building, so a call to Invalidate made during the
                // build will still be seen by the next call.
                _dirty = false;

                _chart.Extensions.Add(_annotations);
                AttachHandlers(_annotations);

                // Distinct drops duplicates according to AxisAnnotation's equality. Entries whose
                // anchor quantity has no axis on this chart are skipped here but stay in the
                // snapshot.
                foreach (AxisAnnotation annotationData in Snapshot.Annotations.Distinct())
                {
                    if (_chartData.FindAxisByQuantityUnit(annotationData.AnchorQuantity) != null)
                    {
                        IBoundsProjection projection = GetBoundsProjection(annotationData);
                        // The factory gets the bounds projection for this entry, a projection
                        // bound to the entry's anchor axis, and a projection built without axis
                        // information.
                        IAnnotationFactory factory = new AnnotationFactory(projection, GetPixelToAxisProjection(annotationData.AnchorQuantity), new PixelToAxisProjection(_coordinateManager.Value));
                        IAnnotationObjectPostFormatter formatter = factory.CreateFrom(annotationData);

                        // The object joins the layer before its formatting is applied.
                        _annotations.List.Add(formatter.AnnotationObject);
                        formatter.ApplyFormatting();
                    }
                }
            }
            finally
            {
                _chart.ResumeLayout();
            }
        }

        private void AttachHandlers(Annotations annotations)
        {
            annotations.SelectionChanged += _annotations_SelectionChanged;
            annotations.SelectionDeleted += _annotations_SelectionChanged;

            annotations.ObjectCreated += _annotations_ObjectCreated;
        }

        private void DetachHandlers(Annotations annotations)
        {
            annotations.SelectionChanged -= _annotations_SelectionChanged;
            annotations.SelectionDeleted -= _annotations_SelectionChanged;

            annotations.ObjectCreated -= _annotations_ObjectCreated;
        }

        private void _annotations_ObjectCreated(object sender, AnnotationEventArgs e)
        {
            // A newly created object goes through the same write-back path as a selection change.
            _annotations_SelectionChanged(sender, e);
        }

        private void _annotations_SelectionChanged(object sender, EventArgs e)
        {
            Annotations annotations = sender as Annotations;
            if (annotations == null)
            {
                return;
            }

            // Nothing is written back unless the layer reports a change.
            if (!annotations.IsDirty)
            {
                return;
            }

            // If the object positions look degenerate, they are not allowed to overwrite the
            // stored ones.
            if (this.CoordinatesWentCrazy(annotations))
            {
                return;
            }

            IEnumerable<AxisAnnotation> source = GetUpdatedAnnotations(annotations);
            // Replaces the snapshot's annotation list with the updated entries; chart objects
            // without an AxisAnnotation tag are not carried over.
            Snapshot.SetAnnotations(source);
        }

        /// <summary>
        /// Updates the AxisAnnotation instances held in each object's Tag in place and returns them
        /// in the order of the chart list.
        /// </summary>
        private IEnumerable<AxisAnnotation> GetUpdatedAnnotations(Annotations annotations)
        {
            List<AxisAnnotation> result = new List<AxisAnnotation>();

            foreach (AnnotationObject annOject in annotations.List)
            {
                AxisAnnotation origData = annOject.Tag as AxisAnnotation;

                if (origData == null)
                {
                    continue;
                }
                // Once bounds come from a real chart object, auto-fit is turned off so that the
                // stored size is used on later rebuilds.
                origData.Descriptor.ShouldAutoFit = false;

                Rectangle bounds = annOject.ObjectBounds;
                // Pixel bounds are converted to axis values through the projection of the
                // annotation's own anchor axis.
                origData.Descriptor.SetBounds(bounds.Left, bounds.Top, bounds.Width, bounds.Height, GetPixelToAxisProjection(origData.AnchorQuantity));

                origData.Descriptor.BackColor = annOject.Color;
                origData.Descriptor.Border.FromLine(annOject.Border);

                AnnotationText text = annOject as AnnotationText;
                if (text != null)
                {

                    origData.Descriptor.Text = text.Text;
                    origData.Descriptor.Font.FromFont(text.Font);
                    origData.Descriptor.Font.Color = text.TextColor;
                }
                result.Add(origData);
            }
            return result;
        }

        /// <summary>
        /// Returns false for an empty list. It also returns false as soon as any tagged object has
        /// a positive Left or Top. Otherwise it returns false if any tagged object's converted Left
        /// or Top matches its stored value. Example: a single object at (0,0) whose converted left
        /// and top both differ from the stored descriptor gives true. A non-empty list with no
        /// tagged objects also gives true.
        /// </summary>
        private bool CoordinatesWentCrazy(Annotations annotations)
        {
            if (annotations.List.Count == 0)
            {
                return false;
            }
            foreach (AnnotationObject obj in annotations.List)
            {
                if (obj.Tag is AxisAnnotation)
                {
                    Rectangle bounds = obj.ObjectBounds;
                    if (bounds.Left > 0 || bounds.Top > 0)
                    {
                        return false;
                    }
                }
            }

            foreach (AnnotationObject annOject in annotations.List)
            {
                AxisAnnotation origData = annOject.Tag as AxisAnnotation;

                if (origData == null)
                {
                    continue;
                }

                Rectangle bounds = annOject.ObjectBounds;

                // A throwaway descriptor, used only to convert the current pixel bounds for
                // comparison; the stored descriptor is left unchanged.
                AnnotationDescriptor descriptor = new AnnotationDescriptor(origData.Descriptor.Type);
                descriptor.SetBounds(bounds.Left, bounds.Top, bounds.Width, bounds.Height, GetPixelToAxisProjection(origData.AnchorQuantity));

                if (descriptor.Left == origData.Descriptor.Left)
                {
                    return false;
                }
                if (descriptor.Top == origData.Descriptor.Top)
                {
                    return false;
                }

            }

            return true;
        }





        #region Updates

        /// <summary>
        /// Like AddText, this enables auto-fit and raises SnapshotDataChanged before the rebuild.
        /// </summary>
        public void AddBalloon(ISupportQuantityUnit axisInfo, string text, Color backColor, Rectangle bounds)
        {
            AnnotationDescriptor desc = new AnnotationDescriptor(AnnotationType.Balloon);
            desc.Text = text;
            desc.BackColor = backColor;
            desc.ShouldAutoFit = true;
            desc.SetBounds(bounds, true, GetPixelToAxisProjection(axisInfo));

            Snapshot.Annotations.Add(new AxisAnnotation(axisInfo, desc));

            OnSnapshotDataChanged();
            OnAnnotationAdded();
        }

        public void AddArrow(ISupportQuantityUnit axisInfo, Rectangle bounds)
        {
            AnnotationDescriptor desc = new AnnotationDescriptor(AnnotationType.Arrow);
            desc.SetBounds(bounds, GetPixelToAxisProjection(axisInfo));
            Snapshot.Annotations.Add(new AxisAnnotation(axisInfo, desc));
            OnSnapshotDataChanged();
            OnAnnotationAdded();
        }

        public void AddText(ISupportQuantityUnit axisInfo, string text, Color backColor, Rectangle bounds)
        {
            AnnotationDescriptor desc = new AnnotationDescriptor(AnnotationType.TextBox);
            desc.BackColor = backColor;
            desc.Text = text;
            desc.ShouldAutoFit = true;
            desc.SetBounds(bounds, true, GetPixelToAxisProjection(axisInfo));
            Snapshot.Annotations.Add(new AxisAnnotation(axisInfo, desc));

            OnSnapshotDataChanged();
            OnAnnotationAdded();
        }

        public void AddMarker1(ISupportQuantityUnit axisInfo, Rectangle bounds)
        {
            AddMarker(axisInfo, bounds, AnnotationType.Marker1);
        }

        public void AddMarker2(ISupportQuantityUnit axisInfo, Rectangle bounds)
        {

            AddMarker(axisInfo, bounds, AnnotationType.Marker2);
        }

        /// <summary>
        /// Any existing entry of the same marker type is removed before the new one is added, so
        /// afterwards the list holds exactly one marker of that type. Unlike the shape methods,
        /// this raises no SnapshotDataChanged and only rebuilds.
        /// </summary>
        private void AddMarker(ISupportQuantityUnit axisInfo, Rectangle bounds, AnnotationType markerType)
        {
            AnnotationDescriptor desc = new AnnotationDescriptor(markerType);
            desc.ShouldAutoFit = true;
            desc.SetBounds(bounds, true, GetPixelToAxisProjection(axisInfo));

            Snapshot.Annotations.RemoveAll(x => x.Descriptor.Type == markerType);
            Snapshot.Annotations.Add(new AxisAnnotation(axisInfo, desc));


            OnAnnotationAdded();
        }

        /// <summary>
        /// Removes both marker types and rebuilds, without raising SnapshotDataChanged.
        /// </summary>
        public void RemoveMarkers()
        {
            Snapshot.Annotations.RemoveAll(x => x.Descriptor.Type == AnnotationType.Marker1);
            Snapshot.Annotations.RemoveAll(x => x.Descriptor.Type == AnnotationType.Marker2);
            OnAnnotationAdded();
        }

        public void AddEllipse(ISupportQuantityUnit axisInfo, Rectangle bounds)
        {
            AnnotationDescriptor desc = new AnnotationDescriptor(AnnotationType.Circle);
            desc.SetBounds(bounds, GetPixelToAxisProjection(axisInfo));
            Snapshot.Annotations.Add(new AxisAnnotation(axisInfo, desc));
            OnSnapshotDataChanged();
            OnAnnotationAdded();
        }

        public void AddRectangle(ISupportQuantityUnit axisInfo, Rectangle bounds)
        {
            AnnotationDescriptor desc = new AnnotationDescriptor(AnnotationType.Rectangle);
            desc.SetBounds(bounds, GetPixelToAxisProjection(axisInfo));
            Snapshot.Annotations.Add(new AxisAnnotation(axisInfo, desc));
            OnSnapshotDataChanged();
            OnAnnotationAdded();
        }
        #endregion Updates



        /// <summary>
        /// A new projection is made on every call, bound to the given axis, over the shared
        /// coordinate manager.
        /// </summary>
        private IAxisProjection GetPixelToAxisProjection(ISupportQuantityUnit axisInfo)
        {
            return new PixelToAxisProjection(_coordinateManager.Value, axisInfo);
        }

        /// <summary>
        /// IsSizeInPixels on the descriptor selects FixedBoundsProjection; otherwise
        /// AnchoredBoundsProjection is used. Both are built from the anchor quantity.
        /// </summary>
        private IBoundsProjection GetBoundsProjection(AxisAnnotation axisAnn)
        {
            if (axisAnn.Descriptor.IsSizeInPixels)
            {
                return new FixedBoundsProjection(_coordinateManager.Value, axisAnn.AnchorQuantity);
            }

            return new AnchoredBoundsProjection(_coordinateManager.Value, axisAnn.AnchorQuantity);
        }

        void OnAnnotationAdded()
        {
            // Invalidate must come first, otherwise the dirty check in ShowAnnotations would skip
            // the rebuild.
            _chartData.AnnotationTracker.Invalidate();
            _chartData.AnnotationTracker.ShowAnnotations();
        }

        void OnSnapshotDataChanged()
        {
            if (SnapshotDataChanged != null)
            {
                // The event carries the current snapshot; with no subscribers nothing is raised.
                SnapshotDataChanged(this, new SnapshotPropertyEventArgs(Snapshot));
            }
        }




    }
}
