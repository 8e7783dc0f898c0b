/*
 * Holds the highlight and link settings for legend-style targets and routes mouse input to a
 * highlight manager. SetAmbient supplies the manager and its mode. Enabled, Control and SetVisible
 * each re-run UpdateHandler, which keeps at most one subscription of the target's OnHighlight to
 * the manager's Highlighted event, and only while the owner is visible and the handler flag is
 * set. Mouse, hover and point calls reach the manager only while highlighting is enabled, and link
 * handling needs both the click and URL flags. All settings share one flags word whose low three
 * bits hold the current mode.
 */
namespace DravoTec.WinForms
{
    using DravoTec.WinForms.Internal;
    using DravoTec.WinForms.Internal.Highlight;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Specifies highlighting properties.
    /// </summary>
    public class HighlightLegendAttributes : IPersistable, IRequiresAmbient
    {
        /// <summary>
        /// Holds the named bits from HighlightLegendFlags plus the highlight mode in bits 0x1 to
        /// 0x4. The public constructor leaves this at zero, so highlighting stays disabled until
        /// Enabled is set.
        /// </summary>
        private HighlightLegendFlags flags;
        private IHighlightTarget target;
        private IAmbient ambient;
        private IHighlightManager highlightManager;
        /// <summary>
        /// Is non-null exactly while it is subscribed to the manager's Highlighted event, which
        /// lets UpdateHandler avoid adding the same handler twice.
        /// </summary>
        private HighlightEventHandler highlightHandler;
        private bool visible;
        private Control control;

        /// <summary>
        /// Initializes a new instance of the <see cref="HighlightLegendAttributes"/> class.
        /// </summary>
        public HighlightLegendAttributes()
        {
        }

        /// <summary>
        /// Starts from DefaultFlags, so highlighting, handler subscription and URLs are on but
        /// clicks are not.
        /// </summary>
        internal HighlightLegendAttributes(IHighlightTarget target)
        {
            Defaults();
            this.target = target;
        }

        void IPersistable.Serialize(bool writing, IPersistBase source)
        {
            SerializeFlags(source);
        }

        internal IHighlightTarget Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        /// <summary>
        /// The manager is assigned before UpdateHandler runs because subscription is skipped while
        /// the manager is null. An earlier Enabled or SetVisible call that could not subscribe is
        /// completed here.
        /// </summary>
        void IRequiresAmbient.SetAmbient(IAmbient ambient)
        {
            this.ambient = ambient;
            highlightManager = this.ambient.HighlightManager;
            SetMode(highlightManager.Mode);
            UpdateHandler();
        }

        internal IAmbient Ambient
        {
            get
            {
                return ambient;
            }
        }

        internal void SerializeFlags(IPersistBase source)
        {
            // The value passed out is masked to 0x700, so the mode bits and ClickEnabled are left
            // out of it. The returned value replaces every bit of flags.
            flags = (HighlightLegendFlags)source.Serialize("Flags", flags & HighlightLegendFlags.DefaultFlags, HighlightLegendFlags.DefaultFlags);
        }

        private void Defaults()
        {
            flags = HighlightLegendFlags.DefaultFlags;
        }

        /// <summary>
        /// Gets or sets a value that specifies if highlight is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return (flags & HighlightLegendFlags.HighlightEnabled) != 0;
            }
            // Highlighting and handler subscription switch together, and UpdateHandler then
            // subscribes or unsubscribes to match.
            set
            {
                if (value)
                {
                    flags |= HighlightLegendFlags.HighlightEnabled | HighlightLegendFlags.HandlerSubscribed;
                }
                else
                {
                    flags &= ~(HighlightLegendFlags.HighlightEnabled | HighlightLegendFlags.HandlerSubscribed);
                }
                UpdateHandler();
            }
        }

        internal Control Control
        {
            get
            {
                return control;
            }
            set
            {
                // A null control leaves the stored visibility and the subscription state
                // unchanged.
                control = value;
                if (control != null)
                {
                    visible = control.Visible;
                    UpdateHandler();
                }
            }
        }

        internal IHighlightManager HighlightManager
        {
            get
            {
                return highlightManager;
            }
        }

        /// <summary>
        /// Forwarding to the manager needs the manager from SetAmbient. The cursor is changed only
        /// when clicks and URLs are both enabled.
        /// </summary>
        internal void HandleMouseMove(MouseEventArgs e, IHighlightSource topCanvas)
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) != 0)
            {
                highlightManager.OnMouseMove(e.X, e.Y, topCanvas);
            }

            if ((flags & (HighlightLegendFlags.ClickEnabled | HighlightLegendFlags.UrlEnabled)) == (HighlightLegendFlags.ClickEnabled | HighlightLegendFlags.UrlEnabled))
            {
                control.Cursor = GetLinkObject(e.X, e.Y, topCanvas) != null ? Cursors.Hand : Cursors.Arrow;
            }
        }

        internal void NotifyMouseLeave(IHighlightSource topCanvas)
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) != 0)
            {
                highlightManager.OnMouseLeave(topCanvas);
            }
        }

        internal void NotifyMouseEnter(IHighlightSource topCanvas)
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) != 0)
            {
                highlightManager.OnMouseEnter(topCanvas);
            }
        }

        internal void NotifyMouseHover(IHighlightSource topCanvas)
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) != 0)
            {
                highlightManager.OnMouseHover(control, topCanvas);
            }
        }

        internal void HandleClick(MouseEventArgs e, IHighlightSource topCanvas)
        {
            // Both flags are required, so with only one of them set, clicks are ignored.
            if ((flags & (HighlightLegendFlags.ClickEnabled | HighlightLegendFlags.UrlEnabled)) != (HighlightLegendFlags.ClickEnabled | HighlightLegendFlags.UrlEnabled))
            {
                return;
            }

            IUIObject uiObject = GetLinkObject(e.X, e.Y, topCanvas);
            if (uiObject != null)
            {
                highlightManager.GenerateEvent(HighlightEvent.Url, uiObject);
            }
        }

        internal void SetVisible(bool value)
        {
            visible = value;
            UpdateHandler();
        }

        /// <summary>
        /// Only the low three bits of value are kept, so a mode of 9 is stored as 1 and a mode of 8
        /// as 0. The named flags above 0x7 stay untouched.
        /// </summary>
        internal void SetMode(HighlightModes value)
        {
            flags &= ~(HighlightLegendFlags)7;
            flags = (HighlightLegendFlags)((int)flags | ((int)value & 7));
        }

        /// <summary>
        /// Hit-tests in Immediate mode and returns the object only when it carries an ILink with a
        /// non-null FinalUrl. A miss, a missing object, a missing link or a missing URL all yield
        /// null.
        /// </summary>
        private IUIObject GetLinkObject(int pageX, int pageY, IHighlightSource topCanvas)
        {
            HighlightEventArgs args = new HighlightEventArgs();
            args.Mode = HighlightModes.Immediate;
            if (!topCanvas.IsHighlight(null, new System.Drawing.Point(pageX, pageY), args))
            {
                return null;
            }

            IUIObject uiObject = highlightManager.GetUIObject(args);
            if (uiObject != null)
            {
                ILink link = uiObject.GetValue(UIValue.Link) as ILink;
                if (link == null || link.FinalUrl == null)
                {
                    uiObject = null;
                }
            }
            return uiObject;
        }

        /// <summary>
        /// Subscribing needs a non-null target and manager, and it also copies the manager's
        /// current mode into the flags.
        /// </summary>
        private void UpdateHandler()
        {
            if (visible && (flags & HighlightLegendFlags.HandlerSubscribed) != 0)
            {
                if (highlightHandler == null && highlightManager != null)
                {
                    highlightHandler = new HighlightEventHandler(target.OnHighlight);
                    highlightManager.Highlighted += highlightHandler;
                    SetMode(highlightManager.Mode);
                }
            }
            else if (highlightHandler != null)
            {
                if (highlightManager != null)
                {
                    highlightManager.Highlighted -= highlightHandler;
                }
                // The field is cleared even when there is no manager, so the next subscription
                // starts fresh.
                highlightHandler = null;
            }
        }

        /// <summary>
        /// Returns without effect while disabled. The args start in On mode and are switched to
        /// Immediate before the resolver picks the series and point.
        /// </summary>
        internal void HighlightPoint(Chart chart, int series, int point)
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) == 0)
            {
                return;
            }

            HighlightEventArgs args = new HighlightEventArgs(HighlightModes.On);
            args.Resolver = new DravoTec.WinForms.Internal.Highlight.SeriesPointResolver(chart, series, point);
            args.Mode = HighlightModes.Immediate;
            highlightManager.HighlightItem(target, args);
        }

        internal void ClearHighlight()
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) != 0)
            {
                highlightManager.ClearHighlight(target);
            }
        }

        /// <summary>
        /// The lock value goes to the manager unchanged, and only while highlighting is enabled.
        /// </summary>
        internal void LockHighlight(int value)
        {
            if ((flags & HighlightLegendFlags.HighlightEnabled) != 0)
            {
                highlightManager.Lock(value);
            }
        }

        [Flags]
        internal enum HighlightLegendFlags
        {
            ClickEnabled = 0x0020,
            HighlightEnabled = 0x0100,
            HandlerSubscribed = 0x0200,
            UrlEnabled = 0x0400,
            /// <summary>
            /// 0x700 combines HighlightEnabled, HandlerSubscribed and UrlEnabled, so ClickEnabled
            /// is not part of it.
            /// </summary>
            DefaultFlags = 0x0700,
            AllFlags = 0x0700,
        }
    }
}
