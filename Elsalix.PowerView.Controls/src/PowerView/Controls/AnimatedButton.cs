/*
 * Draws a clickable image-and-caption button whose image grows slightly while the pointer is over
 * it. Mouse enter and leave set a hover flag and start a 10 ms timer. Each tick steps a shared
 * animation value toward its target, renders a fresh off-screen frame holding the scaled image and
 * the caption, and invalidates the control. Painting only copies the last rendered frame, and the
 * timer stops itself once the value reaches its target.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    public class AnimatedButton : Control
    {
        /// <summary>
        /// Off-screen frame that each timer tick builds and OnPaint copies; it is replaced and
        /// disposed only under imageLock.
        /// </summary>
        private Bitmap _frame;
        private readonly object imageLock = new object(); // Define a lock object

        private Color _inactiveTextColor = Color.LightBlue;
        public Color InactiveTextColor
        {
            get { return _inactiveTextColor; }
            set { _inactiveTextColor = value; }
        }
        private Color _activeTextColor = Color.White;
        public Color ActiveTextColor
        {
            get { return _activeTextColor; }
            set { _activeTextColor = value; }
        }

        public AnimatedButton()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
            // Starting the timer here renders the first frame; with the pointer away the value is
            // already at its target, so that same tick also stops the timer.
            animTimer.Start();
        }

        public AnimatedButton(Image img) : this()
        {
            Image = img;
        }

        private Image _img;
        public Image Image
        {
            set { _img = value; }
            get { return _img; }
        }

        /// <summary>
        /// Draws nothing until the first tick has built a frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (imageLock) // Lock the image object
            {
                if (_frame != null)
                {
                    e.Graphics.DrawImageUnscaled(_frame, 0, 0);
                }
            }
        }

        private bool _hovered;
        /// <summary>
        /// Animation value from 0 (resting) to 0.1 (hovered), added to the base scale of 1.
        /// </summary>
        private float _state;
        protected override void OnMouseEnter(System.EventArgs e)
        {
            _hovered = true;
            animTimer.Start();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            _hovered = false;
            animTimer.Start();
            base.OnMouseLeave(e);
        }

        private System.Windows.Forms.Timer animTimer;
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            animTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            //
            //animTimer
            //
            animTimer.Interval = 10;
            animTimer.Tick += animTimer_Tick;
            ResumeLayout(false);
        }

        void animTimer_Tick(object sender, System.EventArgs e)
        {
            lock (imageLock) // Lock the image object
            {
                if (_frame != null)
                {
                    _frame.Dispose();
                }
                // The frame is 10% larger than the client area so the enlarged image fits; a zero
                // client width or height gives a zero dimension, which the Bitmap constructor
                // rejects.
                _frame = new Bitmap((int)(ClientRectangle.Width * 1.1f), (int)(ClientRectangle.Height * 1.1f), PixelFormat.Format32bppArgb);
                
                var to = _hovered ? 0.1f : 0;

                // Steps of 0.05 reach 0.1 in two ticks; the clamp assigns the target exactly, so
                // the equality test below can stop the timer.
                if (_hovered)
                {
                    if (_state < to)
                    {
                        _state += 0.05f;
                        if (_state > to) 
                            _state = to;
                    }
                }
                if (!_hovered)
                    if (_state > to)
                    {
                        _state -= 0.05f;
                        if (_state < to) _state = to;
                    }
                if (_state == to)
                {
                    animTimer.Stop();
                }

                var blue = 1f; var green = 1f; var red = 1f; var alpha = 1f; var scale = 1f;

                // With every channel factor at 1, each diagonal entry works out to _state + 1 -
                // _state = 1, so the image colours are drawn unchanged at any state.
                ColorMatrix cm = new ColorMatrix(new[] { 
			new[] { _state + red - _state * red, 0f, 0f, 0f, 0f },
			new[] { 0f, _state + green - _state * green, 0f, 0f, 0f },
			new[] { 0f, 0f, _state + blue - _state * blue, 0f, 0f },
			new[] { 0f, 0f, 0f, _state + alpha - _state * alpha, 0f },
			new[] { 0f, 0f, 0f, 0f, scale }
		});


                using (Graphics g = Graphics.FromImage(_frame))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;


                    // The image size is read here. Without an image, only the caption is drawn.
                    // The scale runs from 1.0 to 1.1, so a 64 px image draws at 70 px when
                    // hovered.
                    if (_img != null)
                    {
                    int w = (int)(_img.Width * (_state + scale));
                    int h = (int)(_img.Height * (_state + scale));

                    // Centres the scaled image horizontally and within the top 90% of the height.
                    // Example: 100x100 client, 64 px image drawn at 70 px: x = (100-64)/2 +
                    // (64-70)/2 = 18 - 3 = 15, y = (90-64)/2 - 3 = 10.
                    Rectangle destination = new Rectangle(
                        ClientRectangle.X + (ClientRectangle.Width - _img.Width) / 2 + (_img.Width - w) / 2,
                        ClientRectangle.Y + (int)((ClientRectangle.Height * 0.9 - _img.Height) / 2 + (_img.Height - h) / 2),
                        w,
                        h
                    );

                    using (ImageAttributes attrs = new ImageAttributes())
                    {
                        attrs.SetColorMatrix(cm);
                        g.DrawImage(
                            _img,
                            destination,
                            0,
                            0,
                            _img.Width,
                            _img.Height,
                            GraphicsUnit.Pixel,
                            attrs);
                    }
                    }

                    var fd = new Font(SystemFonts.MessageBoxFont.FontFamily, 11, FontStyle.Regular);
                    SizeF Ssf = g.MeasureString(Text, fd);

                    // The caption colour switches at once with the hover flag rather than
                    // following the animation.
                    using (Brush brush = new SolidBrush(_hovered ? ActiveTextColor : InactiveTextColor))
                    {
                        // Centres the caption horizontally, with its vertical middle 22 px above
                        // the bottom edge.
                        g.DrawString(Text, fd, brush, new PointF(
                            ClientRectangle.X + (ClientRectangle.Width - Ssf.Width) / 2f,
                            ClientRectangle.Y + ClientRectangle.Height - 22 - Ssf.Height / 2f
                        ));
                    }

                    fd.Dispose();
                }
            }
            // Requests a repaint so OnPaint copies the new frame.
            Invalidate();
        }
    }
}
