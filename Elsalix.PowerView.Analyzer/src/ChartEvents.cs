using System;

using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Class that contains all custom chart events subscriptions.
    /// </summary>
    internal class ChartEvents : IDisposable
    {
        #region Members

        private readonly Chart _chart;
        private bool _disposed;

        #endregion // Members

        #region Events

        /// <summary>
        /// OnMouseHover custom Chart event.
        /// </summary>
        public event EventHandler<ChartTipEventArgs> TipPoint;

        /// <summary>
        /// Chart 'on click' event.
        /// </summary>
        public event EventHandler<ChartTipEventArgs> Click;

        /// <summary>
        /// Chart painted event.
        /// </summary>
        public event EventHandler ChartPainted;

        /// <summary>
        /// Event raised when chart lost focus.
        /// </summary>
        public event EventHandler LostFocus;

        /// <summary>
        /// chart_LostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chart_LostFocus(object sender, EventArgs e)
        {
            LostFocus?.Invoke(this, e);
        }

        #endregion // Events

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ChartEvents class.
        /// </summary>
        /// <param name="chartData">
        /// Chart data holding the reference to chart.
        /// </param>
        public ChartEvents(IChartData chartData)
        {
            _chart = chartData.Chart;
            // Right-click menus are switched off so clicks reach MouseUp.
            _chart.ContextMenus = false;

            AttachHandlers();
        }

        #endregion // Constructors

        #region Subscriptions


        /// <summary>
        /// Every handler added here must also be removed in DetachHandlers, or the chart keeps this
        /// object alive and keeps raising its events after disposal.
        /// </summary>
        private void AttachHandlers()
        {
            _chart.GetTip  += chart_GetTip;
            _chart.MouseUp += chart_MouseUpEvent;

            _chart.PostPaint += chart_PostPaint;

            _chart.LostFocus += chart_LostFocus;
        }

        private void DetachHandlers()
        {
            _chart.GetTip  -= chart_GetTip;
            _chart.MouseUp -= chart_MouseUpEvent;

            _chart.PostPaint -= chart_PostPaint;

            _chart.LostFocus -= chart_LostFocus;
        }

        #endregion // Subscriptions

        #region Event handlers

        /// <summary>
        /// Handler raised when tip text for whatever point on series must be displayed on mouse hover.
        /// </summary>
        /// <param name="sender">
        /// Chart raising event. 
        /// </param>
        /// <param name="e">
        /// GetTip event arguments that contain fields that specify: cursor coordinates, current point hit by cursor, current series hit by cursor, current hit detection mode 
        /// Clients should set the Text property with the tip string that should be displayed.
        /// </param>
        private void chart_GetTip(object sender, GetTipEventArgs e)
        {
            switch (e.HitType)
            {
                case HitType.Point:
                case HitType.PointLabel:
                    {
                        // With no subscriber, point and point-label hits show the chart's default
                        // text untrimmed.
                        if(TipPoint != null)
                        {
                            var eventArguments = new ChartTipEventArgs(e.Series, e.Point, e.HitType);

                            TipPoint(this, eventArguments);

                            // A subscriber that leaves Text null keeps the chart's default tip
                            // text; only a non-null value replaces it.
                            if (eventArguments.Text != null)
                            {
                                e.Text = eventArguments.Text;
                            }
                        }
                    } break;
                default:
                    {
                        // For every other hit type the chart's own tip text is kept and only
                        // trimmed of surrounding whitespace.
                        e.Text = e.Text.Trim();
                    } break;
            }
        }

        /// <summary>
        /// Handler raised when point is clicked on chart.
        /// </summary>
        /// <param name="sender">
        /// Chart raising event.
        /// </param>
        /// <param name="e">
        /// Chart hit test arguments  that contain information about all hit objects in a
        /// hit testing operation, as well as the screen coordinates specified for the test.
        /// </param>
        private void chart_MouseUpEvent(object sender, HitTestEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            var mouseClickHandler = Click;

            if (mouseClickHandler != null)
            {
                // Clicks are forwarded for every hit type, including empty areas, so subscribers
                // must check HitType themselves.
                var eventArguments = new ChartTipEventArgs(e.Series, e.Point, e.HitType);

                mouseClickHandler(this, eventArguments);
            }
        }

        void chart_PostPaint(object sender, CustomPaintEventArgs e)
        {
            ChartPainted?.Invoke(this, EventArgs.Empty);
        }

        #endregion // Event handlers

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release allocated resources.
        /// </summary>
        /// <param name="disposing">
        /// Determines whether resources should be disposed or finalized.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing, so handlers are detached only once.
            if (!_disposed)
            {   
                if (disposing)
                {
                    // Only the subscriptions are released; the chart itself is not disposed here.
                    DetachHandlers();
                }
                _disposed = true;
            }
        }

        #endregion // IDisposable implementation
    }
}
