/*
 * Animates credit bubbles across a control and forwards one window message to a chart surface.
 * Each CreditBubble owns a timer whose ticks move it along a sloped line and turn its text. When a
 * tick finds it outside the client area, Reset starts it again at an edge with the next text and
 * color. The static nameIndex and colorIndex are shared by every bubble, so successive resets
 * cycle through the lists. A bubble with numSubBalls above zero adds one child, and both Draw and
 * Dispose recurse down that chain.
 */
namespace DravoTec.WinForms
{
    using DravoTec.WinForms.Internal;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    internal sealed class HostMessageWindow : Control
    {
        private ChartSurface surface;

        public HostMessageWindow(ChartSurface surface)
        {
            this.surface = surface;
        }

        /// <summary>
        /// Lets the base class handle every message first, then calls ShowCrosshairs on the surface
        /// when message number 530 arrives.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 530:
                    this.surface.ShowCrosshairs();
                    break;
            }
        }
    }

    internal class CreditBubble : IDisposable
    {
        private const int SIZE = 100;
        private const int MAX_SIZE = 100;
        private const int STEP = 2;
        private const int MAX_TICKS = 0x2710;
        private const int MARGIN = 40;
        private IAmbient ambient;
        private Color bubbleColor;
        private Color textColor;
        private int fontSize;
        private int angle;
        private int direction;
        private double slope;
        private int baseY;
        private int offset;
        private Rectangle bounds;
        private string text;
        private ITimerControl timer;
        private int ticks;
        private int numSubBalls;
        private Control control;
        private Random random;
        private CreditBubble child;
        private static int nameIndex = 0;
        private static int colorIndex = 0;
        private static string[] names = new string[] { "The\nDravoTec\nTeam", "AnnaT", "BrunoK", "CarlaM", "DavidS", "EllaW", "GeorgeN", "HannaL", "IgorV", "JuliaP", "KevinD", "LauraZ" };

        /// <summary>
        /// The constructor calls Reset before the timer starts, so the first tick already has a
        /// position, text and color.
        /// </summary>
        public CreditBubble(Control control, IAmbient ambient, int numSubBalls, int velocityFactor)
        {
            this.numSubBalls = numSubBalls;
            this.control = control;
            this.ambient = ambient;
            this.random = new Random();
            this.Reset();
            this.timer = new ToolTipTimer(new EventHandler(this.OnTimerTick), velocityFactor);
            this.timer.Start();
        }

        private void Reset()
        {
            this.ticks = 0;
            this.angle = 0;
            // A nameIndex of 0 gives a level, rightward, vertically centered pass. For a height of
            // 300, baseY is 150 - 50 = 100, so the bubble spans rows 100 to 200.
            if (nameIndex == 0)
            {
                this.slope = 0.0;
                this.direction = 2;
                this.baseY = this.control.Height / 2;
            }
            else
            {
                // The slope falls in (-1, 1]. Next(9) < 5 picks rightward for 5 of its 9 values.
                this.slope = 1.0 - (2.0 * this.random.NextDouble());
                this.direction = (this.random.Next(9) < 5) ? 2 : -2;
                this.baseY = this.random.Next(this.control.Height / 2);
            }
            this.bubbleColor = PersistenceHelper.MakeColor(170, this.ambient.GetDefaultSeriesColor(colorIndex));
            this.textColor = ((IAmbientDisplay) this.ambient).GetElementColor(ElementColor.TextColor);
            this.fontSize = (nameIndex == 0) ? 10 : 14;
            this.text = names[nameIndex];
            nameIndex = (nameIndex + 1) % names.Length;
            // colorIndex wraps after 16 values, independently of nameIndex.
            colorIndex = (colorIndex + 1) % 0x10;
            this.bounds = new Rectangle(0, 0, 100, 100);
            // A rightward bubble starts fully left of the client area at X = -100. A leftward one
            // starts at X = Width, just past the right edge.
            this.offset = (this.direction > 0) ? -100 : 0;
            this.bounds.X = (this.direction > 0) ? -100 : this.control.Width;
            // A negative slope makes Y shrink as offset grows, so baseY is pushed down to leave
            // room to rise.
            if (this.slope < 0.0)
            {
                this.baseY += (this.control.Height - 100) / 2;
            }
            else
            {
                this.baseY -= 50;
            }
        }

        private void OnTimerTick(object sender, EventArgs args)
        {
            // The ticks counter grows by 2 per tick, so the single child appears on the 101st tick
            // after a reset. It is never replaced, because the child field is only set while it is
            // null.
            if ((this.numSubBalls > 0) && (this.child == null) && (this.ticks == 200))
            {
                this.child = new CreditBubble(this.control, this.ambient, this.numSubBalls - 1, 1);
            }
            // The test uses the position from the previous tick.
            Rectangle visible = Rectangle.Intersect(this.control.ClientRectangle, this.bounds);
            if (visible.IsEmpty)
            {
                this.Reset();
                this.control.Refresh();
                return;
            }
            if (this.direction > 0)
            {
                this.bounds.X = this.offset;
                this.angle = (this.angle + 10) % 360;
            }
            else
            {
                // Leftward X counts back from the right edge. At width 400 and offset 60, X is
                // 340.
                this.bounds.X = this.control.Width - this.offset;
                // Adding 360 before subtracting keeps the angle non-negative; 0 becomes 350.
                this.angle = ((this.angle + 360) - 10) % 360;
            }
            // With offset 60, slope 0.5 and baseY 40, Y becomes 70.
            this.bounds.Y = (int) ((this.offset * this.slope) + this.baseY);
            this.offset += 2;
            this.ticks += 2;
            // Only a bubble with no child repaints while moving. Draw reaches the parents through
            // the chain.
            if (this.child == null)
            {
                this.control.Refresh();
            }
            this.timer.Interval = 80;
        }

        public void Draw(Graphics graphics)
        {
            GraphicsEx ex = new GraphicsEx(graphics, false);
            ex.Smooth = SmoothFlags.Lines | SmoothFlags.Text;
            Brush brush = new SolidBrush(this.bubbleColor);
            try
            {
                graphics.FillEllipse(brush, this.bounds);
            }
            finally
            {
                if (brush != null)
                {
                    brush.Dispose();
                }
            }
            Brush brush2 = new SolidBrush(this.textColor);
            Font font = new Font("Arial", this.fontSize, FontStyle.Bold);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            // The text is centered on the midpoint of the bounds and rotated by the current angle.
            ex.DrawStringAngle(this.text, font, brush2, new Point((this.bounds.X + this.bounds.Right) / 2, (this.bounds.Y + this.bounds.Bottom) / 2), format, this.angle);
            format.Dispose();
            brush2.Dispose();
            font.Dispose();
            if (this.child != null)
            {
                // The child is drawn after this bubble, so it appears on top.
                this.child.Draw(graphics);
            }
            ex.Dispose();
        }

        /// <summary>
        /// Disposes this bubble's timer before the child's, down the whole chain.
        /// </summary>
        public void Dispose()
        {
            this.timer.Configure(1, true);
            this.timer.Dispose();
            if (this.child != null)
            {
                this.child.Dispose();
            }
        }
    }
}
