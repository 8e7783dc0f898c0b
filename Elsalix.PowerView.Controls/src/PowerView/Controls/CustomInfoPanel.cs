/*
 * Widens itself to its parent's client width, but never below MinWidth, and draws a one-pixel dark
 * line along its bottom edge. The width is recalculated on Load, on every Layout event and at the
 * start of each paint, so it follows the parent as the parent resizes. Subclasses put their setup
 * in Initialize, which runs once on Load after the first stretch, so it already sees the stretched
 * width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Provides a panel that stretches to the width of its parent to display information.
    /// </summary>
    public class CustomInfoPanel : UserControl
    {

        /// <summary>
        /// Lower bound on the stretched width: a parent 300 pixels wide still gives a 430-pixel
        /// panel.
        /// </summary>
        protected const int MinWidth = 430;

        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomInfoPanel()
        {
            InitializeComponent();

            // AllPaintingInWmPaint skips the separate background-erase step, and with DoubleBuffer
            // and UserPaint all drawing goes through an off-screen buffer in OnPaint.
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// The extended style is added only when Utility.IsXpOrLater is true; otherwise the base
        /// parameters are returned unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                if (Utility.IsXpOrLater)
                {
                    cp.ExStyle |= 0x02000000;	// WS_EX_COMPOSITED to reduce flickering
                }
                return cp;
            }
        }

        private void CustomInfoPanel_Load(object sender, EventArgs e)
        {
            Stretch();
            Initialize();
        }

        private void CustomInfoPanel_Layout(object sender, LayoutEventArgs e)
        {
            Stretch();
        }

        /// <summary>
        /// Hook for subclasses. It is empty here and is called once from the Load handler, after
        /// Stretch.
        /// </summary>
        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// With a parent, the wheel moves focus to the parent and base.OnMouseWheel is not called,
        /// so this control does not handle the wheel itself.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (Parent != null)
            {
                Parent.Focus();
            }
            else
            {
                base.OnMouseWheel(e);
            }
        }

        /// <summary>
        /// Does nothing until the control has a parent. Width is assigned only when it differs, so
        /// the repeated calls from Load, Layout and OnPaint do not reassign the same value.
        /// </summary>
        protected void Stretch()
        {
            if (Parent == null)
            {
                return;
            }

            var width = Parent.ClientRectangle.Width;
            if (width < MinWidth)
            {
                width = MinWidth;
            }
            if (Width != width)
            {
                Width = width;
            }
        }

        /// <summary>
        /// Stretches before drawing so the bottom line spans the current width; the line sits at
        /// Height - 1, the last visible pixel row.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Stretch();
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer size of 378 is below MinWidth, so the first Stretch after parenting widens
        /// the panel to at least 430.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            DoubleBuffered = true;
            Margin = new Padding(0);
            Name = "CustomInfoPanel";
            Size = new Size(378, 82);
            Layout += new LayoutEventHandler(CustomInfoPanel_Layout);
            Load += new EventHandler(CustomInfoPanel_Load);
            ResumeLayout(false);
        }
    }
}
