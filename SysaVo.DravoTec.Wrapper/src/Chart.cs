/*
 * Exposes a library chart control through wrapper types: the constructor builds or adopts the
 * inner chart, and each library event it subscribes to is raised again to wrapper subscribers.
 * RegisterForEvents attaches a private On... handler to each inner event. Each handler checks for
 * subscribers, wraps the library args in the matching wrapper args type and invokes the wrapper
 * event with this object as sender. The point label, axis label and axis args wrappers also
 * receive m_chart. Most events use an explicit backing delegate with add and remove accessors,
 * while DataChangedByUser, GetPointLabel and GetAxisLabel are field-like events that behave the
 * same way here.
 */
using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;
using SysaVo.DravoTec.Wrapper.Internal;
using SysaVo.DravoTec.Wrapper.Base;
using System.ComponentModel;

namespace SysaVo.DravoTec.Wrapper
{
    /// <summary>
    /// Kept off the designer toolbox and given InstanceDescriptorConverter as its type converter.
    /// </summary>
    [ToolboxItem(false)]
    [TypeConverter(typeof(Internal.InstanceDescriptorConverter))]
	public class Chart : ChartWinForms
	{
        /// <summary>
        /// Because base(chart, steal) runs before this body, m_chart is available when
        /// RegisterForEvents attaches handlers to it; steal is passed through without being read
        /// here.
        /// </summary>
        public Chart(global::DravoTec.WinForms.Chart chart, bool steal)
            : base(chart, steal)
        {
            RegisterForEvents();
        }

        /// <summary>
        /// Creates a fresh library chart, passes steal as true and goes through the two-argument
        /// constructor, so events are registered on this path too.
        /// </summary>
        public Chart()
            : this(new global::DravoTec.WinForms.Chart(), true)
        {
        }

        /// <summary>
        /// Each read builds a new Axis wrapper over the inner X axis, which is also given the inner
        /// chart.
        /// </summary>
        public Axis AxisX
        {
            get
            {
                return new Axis(m_chart.AxisX, m_chart);
            }
        }

        /// <summary>
        /// Hooks each inner chart event to a handler that re-raises it with this wrapper as sender
        /// and wrapped args.
        /// </summary>
        private void RegisterForEvents()
        {
            m_chart.ChangedByUser += new global::DravoTec.WinForms.ChangedByUserEventHandler(OnChangedByUser);
            m_chart.DataChangedByUser += new global::DravoTec.WinForms.PointLabelEventHandler(OnDataChangedByUser);
            m_chart.GetTip += new global::DravoTec.WinForms.GetTipEventHandler(OnGetTip);
            m_chart.InternalCommand += new global::DravoTec.WinForms.CommandUIEventHandler(OnInternalCommand);
            m_chart.MouseDown += new global::DravoTec.WinForms.HitTestEventHandler(OnMouseDown);
            m_chart.MouseMove += new global::DravoTec.WinForms.HitTestEventHandler(OnMouseMove);
            m_chart.MouseUp += new global::DravoTec.WinForms.HitTestEventHandler(OnMouseUp);
            m_chart.MouseDoubleClick += new global::DravoTec.WinForms.HitTestEventHandler(OnDoubleClick);
            m_chart.ProcessUrl += new global::DravoTec.WinForms.ProcessUrlEventHandler(OnProcessUrl);
            m_chart.UserCommand += new global::DravoTec.WinForms.CommandUIEventHandler(OnUserCommand);
            m_chart.UserScroll += new global::DravoTec.WinForms.AxisEventHandler(OnUserScroll);
            m_chart.GetAxisLabel += new global::DravoTec.WinForms.AxisLabelEventHandler(OnGetAxisLabel);
            m_chart.GetPointLabel += new global::DravoTec.WinForms.PointLabelEventHandler(OnGetPointLabel);
            m_chart.PaintMarker += new global::DravoTec.WinForms.PaintMarkerEventHandler(OnPaintMarker);
            m_chart.PostPaint += new global::DravoTec.WinForms.CustomPaintEventHandler(OnPostPaint);
            m_chart.PrePaint += new global::DravoTec.WinForms.CustomPaintEventHandler(OnPrePaint);
            m_chart.PrePaintMarker += new global::DravoTec.WinForms.PaintMarkerEventHandler(OnPrePaintMarker);
            m_chart.ConditionalAttributesCallback += new global::DravoTec.WinForms.ConditionalAttributesEventHandler(OnConditionalAttributes);
            ((global::DravoTec.WinForms.Internal.Highlight.IHighlightManager)m_chart.Highlight).Highlighted += new global::DravoTec.WinForms.Internal.Highlight.HighlightEventHandler(OnHighlighted);
        }

        #region Events
        #region ChangedByUser

        /// <summary>
        /// Backing delegate for ChangedByUser; the accessors below only add to or remove from it,
        /// and OnChangedByUser is the only place that invokes it.
        /// </summary>
        private ChangedByUserEventHandler ChangedByUser_;
        public new event ChangedByUserEventHandler ChangedByUser
        {
            add
            {
                ChangedByUser_ += value;
            }
            remove
            {
                ChangedByUser_ -= value;
            }
        }

        /// <summary>
        /// Called by the inner chart. It does nothing when there are no subscribers; otherwise it
        /// wraps e so that subscribers get wrapper args, with this wrapper as sender rather than
        /// the inner chart.
        /// </summary>
        private void OnChangedByUser(object sender, global::DravoTec.WinForms.ChangedByUserEventArgs e)
        {
            if (ChangedByUser_ != null)
            {
                ChangedByUser_(this, new ChangedByUserEventArgs(e));
            }
        }
        #endregion

        #region DataChangedByUser
        /// <summary>
        /// Field-like event: the compiler supplies the backing delegate that OnDataChangedByUser
        /// tests and invokes.
        /// </summary>
        public new event PointLabelEventHandler DataChangedByUser;

        /// <summary>
        /// Wraps e together with m_chart, because PointLabelEventArgs takes the chart as well as
        /// the library args.
        /// </summary>
        private void OnDataChangedByUser(object sender, global::DravoTec.WinForms.PointLabelEventArgs e)
        {
			if (DataChangedByUser != null)
			{
                DataChangedByUser(this, new PointLabelEventArgs(e, m_chart ));
			}
        }
        #endregion
        #region GetTip

        private GetTipEventHandler GetTip_;
        public new event GetTipEventHandler GetTip
        {
            add
            {
                GetTip_ += value;
            }
            remove
            {
                GetTip_ -= value;
            }
        }

        /// <summary>
        /// Forwards the library GetTip event with its args wrapped in the wrapper GetTipEventArgs;
        /// nothing is raised when no handler is attached.
        /// </summary>
        private void OnGetTip(object sender, global::DravoTec.WinForms.GetTipEventArgs e)
        {
            if (GetTip_ != null)
            {
                GetTip_(this, new GetTipEventArgs(e));
            }
        }
        #endregion
        #region DoubleClick

        /// <summary>
        /// The wrapper calls this event DoubleClick, but the inner MouseDoubleClick event feeds it,
        /// using the same MouseEventArgsX wrapping as the other mouse events.
        /// </summary>
        private MouseEventHandlerX DoubleClick_;
        public new event MouseEventHandlerX DoubleClick
        {
            add
            {
                DoubleClick_ += value;
            }
            remove
            {
                DoubleClick_ -= value;
            }
        }

        /// <summary>
        /// Wraps the library hit-test args in MouseEventArgsX, the same type that HitTestEx in
        /// ChartWinForms returns, so event handlers and manual hit tests get the same args type.
        /// </summary>
        private void OnDoubleClick(object sender, global::DravoTec.WinForms.HitTestEventArgs e)
        {
            if (DoubleClick_ != null)
            {
                DoubleClick_(this, new MouseEventArgsX(e));
            }
        }
        #endregion
        #region MouseDown

        /// <summary>
        /// Mouse down, move and up each keep a separate backing delegate, so subscribing to one
        /// never triggers the others.
        /// </summary>
        private MouseEventHandlerX MouseDown_;
        public new event MouseEventHandlerX MouseDown
        {
            add
            {
                MouseDown_ += value;
            }
            remove
            {
                MouseDown_ -= value;
            }
        }

        private void OnMouseDown(object sender, global::DravoTec.WinForms.HitTestEventArgs e)
        {
            if (MouseDown_ != null)
            {
                MouseDown_(this, new MouseEventArgsX(e));
            }
        }
        #endregion
        #region MouseMove

        private MouseEventHandlerX MouseMove_;
        public new event MouseEventHandlerX MouseMove
        {
            add
            {
                MouseMove_ += value;
            }
            remove
            {
                MouseMove_ -= value;
            }
        }

        /// <summary>
        /// Called on every inner mouse move; when there are no subscribers the check returns at
        /// once and no args object is allocated.
        /// </summary>
        private void OnMouseMove(object sender, global::DravoTec.WinForms.HitTestEventArgs e)
        {
            if (MouseMove_ != null)
            {
                MouseMove_(this, new MouseEventArgsX(e));
            }
        }
        #endregion
        #region MouseUp

        private MouseEventHandlerX MouseUp_;
        public new event MouseEventHandlerX MouseUp
        {
            add
            {
                MouseUp_ += value;
            }
            remove
            {
                MouseUp_ -= value;
            }
        }

        private void OnMouseUp(object sender, global::DravoTec.WinForms.HitTestEventArgs e)
        {
            if (MouseUp_ != null)
            {
                MouseUp_(this, new MouseEventArgsX(e));
            }
        }
        #endregion
        #region Highlighted

        /// <summary>
        /// Base.HighlightEventHandler is the wrapper delegate; the inner source is the Highlighted
        /// event of the chart's Highlight object, reached through the IHighlightManager cast in
        /// RegisterForEvents.
        /// </summary>
        private Base.HighlightEventHandler Highlighted_;
        public new event Base.HighlightEventHandler Highlighted
        {
            add
            {
                Highlighted_ += value;
            }
            remove
            {
                Highlighted_ -= value;
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one is fed by the highlight manager rather than by the
        /// chart itself, but it still passes this wrapper as sender.
        /// </summary>
        private void OnHighlighted(object sender, global::DravoTec.WinForms.Internal.Highlight.HighlightEventArgs e)
        {
            if (Highlighted_ != null)
            {
                Highlighted_(this, new Base.HighlightEventArgs(e));
            }
        }
        #endregion

        #region GetPointLabel
        /// <summary>
        /// Field-like, like DataChangedByUser, and raised with the same PointLabelEventArgs type
        /// built from e and m_chart.
        /// </summary>
        public new event PointLabelEventHandler GetPointLabel;

        private void OnGetPointLabel(object sender, global::DravoTec.WinForms.PointLabelEventArgs e)
        {
			if (GetPointLabel != null)
			{
                GetPointLabel(this, new PointLabelEventArgs(e, m_chart ));
			}
        }
        #endregion

        #region ProcessUrl

        private ProcessUrlEventHandler ProcessUrl_;
        public new event SysaVo.DravoTec.Wrapper.ProcessUrlEventHandler ProcessUrl
        {
            add
            {
                ProcessUrl_ += value;
            }
            remove
            {
                ProcessUrl_ -= value;
            }
        }

        private void OnProcessUrl(object sender, global::DravoTec.WinForms.ProcessUrlEventArgs e)
        {
            if (ProcessUrl_ != null)
            {
                ProcessUrl_(this, new ProcessUrlEventArgs(e));
            }
        }
        #endregion

        #region ConditionalAttributesCallback

        private ConditionalAttributesEventHandler ConditionalAttributesCallback_;
        public new event ConditionalAttributesEventHandler ConditionalAttributesCallback
        {
            add
            {
                ConditionalAttributesCallback_ += value;
            }
            remove
            {
                ConditionalAttributesCallback_ -= value;
            }
        }

        /// <summary>
        /// Raised by the inner ConditionalAttributesCallback event, whose name the wrapper event
        /// keeps; when there are no subscribers the library args are not touched.
        /// </summary>
        private void OnConditionalAttributes(object sender, global::DravoTec.WinForms.ConditionalAttributesEventArgs e)
        {
            if (ConditionalAttributesCallback_ != null)
            {
                ConditionalAttributesCallback_(this, new ConditionalAttributesEventArgs(e));
            }
        }
        #endregion

        #region GetAxisLabel
        /// <summary>
        /// The third field-like event; its AxisLabelEventArgs is built from both e and m_chart.
        /// </summary>
        public new event AxisLabelEventHandler GetAxisLabel;

        private void OnGetAxisLabel(object sender, global::DravoTec.WinForms.AxisLabelEventArgs e)
        {
            if (GetAxisLabel != null)
			{
                GetAxisLabel(this, new AxisLabelEventArgs(e, m_chart));
			}
        }
        #endregion

        #region InternalCommand

        /// <summary>
        /// Wrapper counterpart of the library's InternalCommand. It shares CommandUIEventArgs with
        /// UserCommand but keeps its own delegate, so the two events stay separate.
        /// </summary>
        private CommandUIEventHandler InternalCommand_;

        public new event CommandUIEventHandler InternalCommand
        {
            add
            {
                InternalCommand_ += value;
            }
            remove
            {
                InternalCommand_ -= value;
            }
        }

        /// <summary>
        /// Setting Handled on the wrapper args writes to e.Handled, because CommandUIEventArgs
        /// forwards that property to the args it wraps.
        /// </summary>
        private void OnInternalCommand(object sender, global::DravoTec.WinForms.CommandUIEventArgs e)
        {
            if (InternalCommand_ != null)
            {
                InternalCommand_(this, new CommandUIEventArgs(e));
            }
        }
        #endregion
        #region PaintMarker

        /// <summary>
        /// PaintMarker and PrePaintMarker both wrap their args in PaintMarkerEventArgs; they differ
        /// only in the inner event they are attached to.
        /// </summary>
        private PaintMarkerEventHandler PaintMarker_;
        public new event PaintMarkerEventHandler PaintMarker
        {
            add
            {
                PaintMarker_ += value;
            }
            remove
            {
                PaintMarker_ -= value;
            }
        }

        private void OnPaintMarker(object sender, global::DravoTec.WinForms.PaintMarkerEventArgs e)
        {
            if (PaintMarker_ != null)
            {
                PaintMarker_(this, new PaintMarkerEventArgs(e));
            }
        }
        #endregion
        #region PostPaint

        /// <summary>
        /// PostPaint and PrePaint carry library CustomPaintEventArgs, which reach wrapper
        /// subscribers as WHEventArgs.
        /// </summary>
        private WHEventHandler PostPaint_;
        public new event WHEventHandler PostPaint
        {
            add
            {
                PostPaint_ += value;
            }
            remove
            {
                PostPaint_ -= value;
            }
        }

        private void OnPostPaint(object sender, global::DravoTec.WinForms.CustomPaintEventArgs e)
        {
            if (PostPaint_ != null)
            {
                PostPaint_(this, new WHEventArgs(e));
            }
        }
        #endregion
        #region PrePaint

        private WHEventHandler PrePaint_;
        public new event WHEventHandler PrePaint
        {
            add
            {
                PrePaint_ += value;
            }
            remove
            {
                PrePaint_ -= value;
            }
        }

        private void OnPrePaint(object sender, global::DravoTec.WinForms.CustomPaintEventArgs e)
        {
            if (PrePaint_ != null)
            {
                PrePaint_(this, new WHEventArgs(e));
            }
        }
        #endregion
        #region PrePaintMarker

        private PaintMarkerEventHandler PrePaintMarker_;
        /// <summary>
        /// Kept separate from PaintMarker_, so handlers attached to one marker event are not called
        /// for the other.
        /// </summary>
        public new event PaintMarkerEventHandler PrePaintMarker
        {
            add
            {
                PrePaintMarker_ += value;
            }
            remove
            {
                PrePaintMarker_ -= value;
            }
        }

        private void OnPrePaintMarker(object sender, global::DravoTec.WinForms.PaintMarkerEventArgs e)
        {
            if (PrePaintMarker_ != null)
            {
                PrePaintMarker_(this, new PaintMarkerEventArgs(e));
            }
        }
        #endregion
        #region UserCommand

        private CommandUIEventHandler UserCommand_;
        public new event CommandUIEventHandler UserCommand
        {
            add
            {
                UserCommand_ += value;
            }
            remove
            {
                UserCommand_ -= value;
            }
        }

        /// <summary>
        /// Same shape as OnInternalCommand, but fed by the inner UserCommand event.
        /// </summary>
        private void OnUserCommand(object sender, global::DravoTec.WinForms.CommandUIEventArgs e)
        {
            if (UserCommand_ != null)
            {
                UserCommand_(this, new CommandUIEventArgs(e));
            }
        }
        #endregion
        #region UserScroll

        private AxisEventHandler UserScroll_;
        public new event AxisEventHandler UserScroll
        {
            add
            {
                UserScroll_ += value;
            }
            remove
            {
                UserScroll_ -= value;
            }
        }

        /// <summary>
        /// AxisEventArgs receives m_chart as well as e, as AxisLabelEventArgs does.
        /// </summary>
        private void OnUserScroll(object sender, global::DravoTec.WinForms.AxisEventArgs e)
        {
            if (UserScroll_ != null)
            {
                UserScroll_(this, new AxisEventArgs(e, m_chart));
            }
        }
        #endregion
        #endregion
    }
}
