/*
 * Two chart dialog pieces live here. A modal prompt keeps OK disabled until one of two radio
 * buttons is clicked, then records whether the "more info" choice was taken. A settings tab page
 * builds its controls the first time it becomes visible and loads them from the chart in InitData.
 * Reset writes the values back to the chart and repaints it. The 3D angles can be changed through
 * two spinners or by dragging a ball over a picture. Both paths share xAngle and yAngle:
 * RotateAngles turns the angles into the ball position rotateCenter, and the drag handler does the
 * reverse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;
using DravoTec.WinForms.Adornments;

namespace DravoTec.WinForms.Internal.UI
{
	internal sealed class DevStudioPromptForm : Form
	{
		/// <summary>
		/// Set only in okBtn_Click, so it stays false if the form is closed any other way.
		/// </summary>
		public bool MoreInfoSelected = false;

		private RadioButton rbMoreInfo;
		private RadioButton rbShowChart;
		private Button okBtn;

		public DevStudioPromptForm(Chart iChart)
		{
			// The resource set is wrapped in a ResourceContext for this type, and every control
			// below is created from it by key.
			ResourceSet resSet = iChart.LoadResourceSet("UI.DevStudioPrompt",typeof(ResourceSetOptimized));

			ResourceContext resSetDict = new ResourceContext(resSet,typeof(DevStudioPromptForm));

			SettingsDialog.ApplyFormSettings(resSetDict,this);

			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;


			this.SuspendLayout();

			// Adds four message labels with the keys lbMsg1 through lbMsg4; the invariant culture
			// keeps the key text the same in every locale.
			for ( int i = 1; i <= 4; i++ )
				Controls.Add(SettingsDialog.CreateLabel(resSetDict,String.Format(CultureInfo.InvariantCulture,"lbMsg{0}",i)));

			rbShowChart = SettingsDialog.CreateRadioButton(resSetDict,"rbShowChart");
			rbMoreInfo = SettingsDialog.CreateRadioButton(resSetDict,"rbMoreInfo");

			okBtn = SettingsDialog.CreateButton(resSetDict,"");
			// OK starts disabled, so the user must click a radio button before the dialog can be
			// confirmed.
			okBtn.Enabled = false;

			EventHandler rbCheckedEv = new EventHandler(rb_Checked);

			rbShowChart.Click += rbCheckedEv;
			rbMoreInfo.Click += rbCheckedEv;
			okBtn.Click += new EventHandler(okBtn_Click);

			Controls.AddRange(
				new Control[]{
								 rbShowChart,
								 rbMoreInfo,
								 okBtn
							 }
				);

			this.ResumeLayout();
		}

	
		/// <summary>
		/// Shared Click handler for both radio buttons; it only ever enables OK and never disables
		/// it again.
		/// </summary>
		private void rb_Checked(Object sender, EventArgs e)
		{
			okBtn.Enabled = true;
		}

		private void okBtn_Click(Object sender, EventArgs e)
		{
			// Reads the choice at the moment OK is pressed; if rbShowChart was picked instead,
			// this becomes false.
			MoreInfoSelected = rbMoreInfo.Checked;
			
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.ClientSize = new System.Drawing.Size(292, 266);

			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

			this.Name = "DevStudioPrompt";
			this.Opacity = 0.75D;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Tab page for the chart's general options: axes style, stacking, palette, colors,
	/// antialiasing and the 3D view with its rotation angles.
	/// </summary>
	internal sealed class ChartOptionsPage : ChartTabPage
	{
		private ResourceSet resSet;
		private Chart chart;
		private IAmbient ambient;
		private GroupBox groupColors;
		private GroupBox groupEffects;
		private CommandComboBox cbAxes;
		private Label lbAxes;
		private CommandComboBox cbStacked;
		private Label lbStacked;
		private CheckBox check3D;
		private CheckBox checkCluster;
		private CheckBox checkRotated;
		private Label lbInsideColor;
		private Label lbBackColor;
		private Label lbPalette;
		private ComboBox cbPalette;
		private CommandDropDown cbBackColor;
		private CommandDropDown cbInsideColor;

		private PictureBox pictureRotate;
		private GroupBox group3D;
		private Label lbXAngle;
		private NumericUpDown udXAngle;
		private Label lbYAngle;
		private NumericUpDown udYAngle;
		private CheckBox checkSmooth;

		/// <summary>
		/// Radius in screen pixels of the sphere that both the drag handler and RotateAngles use
		/// for the angle mapping.
		/// </summary>
		private int rotateOrbitRadius;

		/// <summary>
		/// Holds two square frames of side ballsSize placed next to each other; pictureRotate_Paint
		/// picks one of them.
		/// </summary>
		private Bitmap rotateBallsBitmap;
		private int ballsSize;

		/// <summary>
		/// Center of the ball in pictureRotate client coordinates, recomputed by RotateAngles.
		/// </summary>
		private Point rotateCenter = new Point();
		/// <summary>
		/// True from a mouse-down on the ball until mouse-up; MouseMove ignores the pointer while
		/// it is false.
		/// </summary>
		private bool rotateOrbit = false;
		public ChartOptionsPage(ResourceSet resSet)
		{
			this.resSet = resSet;
		}

		/// <summary>
		/// Stores the chart under two names, chart and ambient, that point to the same object; the
		/// controls are not built yet.
		/// </summary>
		public override void Bind(object obj, IUIObject parent, SettingsDialog dialog)
		{
			chart = (Chart)obj;
			this.ambient = chart;

			this.Text = ambient.GetStringFromTable("General");
		}

		public override bool IsValid()
		{
		    return true;
		}

		protected override void OnVisibleChanged(EventArgs ev)
		{
			// Builds the controls lazily, the first time the page is shown. An empty Controls
			// collection is what marks the page as not yet built.
			if (Visible)
				if ( Controls.Count == 0 )
					InitControls();
			base.OnVisibleChanged(ev);
		}

		private void InitControls()
		{
			this.SuspendLayout();

			ResourceContext resSetDict = new ResourceContext(resSet,typeof(ChartOptionsPage));

			CommandCollection commands = chart.Commands;

			cbAxes = SettingsDialog.CreateCommandComboBox(resSetDict,"cbAxes",commands,-1,64,-1);
			lbAxes = SettingsDialog.CreateLabel(resSetDict,"lbAxes");
			cbStacked = SettingsDialog.CreateCommandComboBox(resSetDict,"cbStacked",commands,-1,61,-1);
			lbStacked = SettingsDialog.CreateLabel(resSetDict,"lbStacked");
			checkCluster = SettingsDialog.CreateCheckBox(resSetDict,"checkCluster");
			check3D = SettingsDialog.CreateCheckBox(resSetDict,"check3D");
			checkRotated = SettingsDialog.CreateCheckBox(resSetDict,"checkRotated");
			lbInsideColor = SettingsDialog.CreateLabel(resSetDict,"lbInsideColor");
			cbBackColor = SettingsDialog.CreateCommandPanel(resSetDict,"cbBackColor",commands,19,chart.BackColor.ToArgb());
			lbBackColor = SettingsDialog.CreateLabel(resSetDict,"lbBackColor");
			cbInsideColor = SettingsDialog.CreateCommandPanel(resSetDict,"cbInsideColor",commands,19,chart.PlotAreaColor.ToArgb());
			lbPalette = SettingsDialog.CreateLabel(resSetDict,"lbPalette");
			cbPalette = SettingsDialog.CreateComboBox(resSetDict,"cbPalette");
			lbXAngle = SettingsDialog.CreateLabel(resSetDict,"lbXAngle");
			udXAngle = SettingsDialog.CreateNumericUpDown(resSetDict,"udXAngle");
			lbYAngle = SettingsDialog.CreateLabel(resSetDict,"lbYAngle");
			udYAngle = SettingsDialog.CreateNumericUpDown(resSetDict,"udYAngle");
			pictureRotate = SettingsDialog.CreatePictureBox(resSetDict,"pictureRotate");
			checkSmooth = SettingsDialog.CreateCheckBox(resSetDict,"checkSmooth");

			// X tilt runs from -90 to 90 and Y turn from -180 to 180, both in steps of 5.
			udXAngle.Increment = new decimal(5);
			udXAngle.Maximum = new decimal(90);
			udXAngle.Minimum = new decimal(-90);
			udYAngle.Increment = new decimal(5);
			udYAngle.Maximum = new decimal(180);
			udYAngle.Minimum = new decimal(-180);

			pictureRotate.Image = (Bitmap)Chart.GetResource("Rotate.png",true);
			((Bitmap)pictureRotate.Image).MakeTransparent(Color.Magenta);
			rotateBallsBitmap = (Bitmap)Chart.GetResource("RotateBalls.png",true);
			rotateBallsBitmap.MakeTransparent(Color.Magenta);
			ballsSize = rotateBallsBitmap.Height;
			pictureRotate.SizeMode = PictureBoxSizeMode.StretchImage;

			// Converts the logical radius of 55 to screen pixels, so the orbit follows display
			// scaling.
			rotateOrbitRadius = ScaleInfoBase.LogicalToScreen(55);

			groupEffects = SettingsDialog.CreateGroupBox(resSetDict,"groupEffects",new Control[]
				{
					cbAxes,lbAxes,cbStacked,lbStacked,checkSmooth
				});

			groupColors = SettingsDialog.CreateGroupBox(resSetDict,"groupColors",new Control[]
				{
					lbBackColor,cbBackColor,lbInsideColor,cbInsideColor,lbPalette,cbPalette
				});

			group3D = SettingsDialog.CreateGroupBox(resSetDict,"group3D",new Control[]
				{
					checkCluster,check3D,checkRotated,lbXAngle,udXAngle,
					lbYAngle,udYAngle,pictureRotate
				});

			// Palette items are painted by cbPalette_DrawItem instead of being shown as text.
			this.cbPalette.DrawMode = DrawMode.OwnerDrawFixed;
			this.cbPalette.DrawItem+=new DrawItemEventHandler(cbPalette_DrawItem);

			this.udXAngle.ValueChanged+=new EventHandler(udXAngle_ValueChanged);
			// LostFocus reuses the value handler, so the angle and ball are recomputed again when
			// focus leaves the spinner.
			this.udXAngle.LostFocus+=new EventHandler(udXAngle_ValueChanged);
			this.udYAngle.ValueChanged+=new EventHandler(udYAngle_ValueChanged);
			this.udYAngle.LostFocus+=new EventHandler(udYAngle_ValueChanged);
			this.pictureRotate.MouseDown+=new MouseEventHandler(this.pictureRotate_MouseDown);
			this.pictureRotate.MouseUp+=new MouseEventHandler(this.pictureRotate_MouseUp);
			this.pictureRotate.MouseMove+=new MouseEventHandler(this.pictureRotate_MouseMove);
			this.pictureRotate.Paint+=new PaintEventHandler(this.pictureRotate_Paint);

			this.check3D.CheckedChanged+=new EventHandler(checkChange_CheckedChanged);
			this.checkRotated.CheckedChanged+=new EventHandler(checkChange_CheckedChanged);

			Controls.AddRange(
				new Control[]
				{
					groupColors,
					groupEffects,
					group3D
				});

			Size = new Size(376, 222);
			TabIndex = 0;

			// Must run after the controls exist, because it fills them from the chart.
			InitData();

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Copies the control state back to the chart. Stacked is assigned only when it differs
		/// from the current value.
		/// </summary>
		public override void Reset()
		{
			bool View3DEnabled = check3D.Checked;

			Stacked stacked = (Stacked)cbStacked.SelectedIndex;

			if ( stacked != chart.AllSeries.Stacked )
				chart.AllSeries.Stacked = stacked;

			chart.AxesStyle = (AxesStyle)cbAxes.SelectedIndex;
			Attributes3D view3D = chart.View3D;
			view3D.Cluster = checkCluster.Checked;
			view3D.AngleX = this.xAngle;
			view3D.AngleY = this.yAngle;
			view3D.Rotated = this.checkRotated.Checked;
			view3D.Enabled = View3DEnabled;

			// An indeterminate checkbox leaves the chart's antialiasing setting as it is.
			if ( checkSmooth.CheckState != CheckState.Indeterminate )
				chart.Antialiasing = checkSmooth.Checked;

			// The item index is used as an index into PaletteNames. This works because InitData
			// adds the items in the same order as that array.
			if ( cbPalette.SelectedIndex != -1 )
				chart.Palette = ((IContainerX)chart).PaletteNames[cbPalette.SelectedIndex];

			// -1 means no color was chosen, and the current color is kept.
			int color = cbBackColor.SelectedId();

			if ( color != -1 )
				chart.BackColor = ambient.GetPaletteColor(color);

			color = cbInsideColor.SelectedId();

			if ( color != -1 )
				chart.PlotAreaColor = ambient.GetPaletteColor(color);

			chart.InvalidateComponents(RepaintFlags.UserLayout);
		}

		void InitData()
		{
			// Clustering can only be toggled when the gallery neither forces nor forbids it.
			this.checkCluster.Enabled = (chart.AllSeries.TypeProp & (GalleryProp.MustCluster|GalleryProp.NoCluster)) == 0;

			Attributes3D view3D = chart.View3D;

			this.check3D.Checked = view3D.Enabled;
			this.checkCluster.Checked = view3D.Cluster;
			this.checkRotated.Checked = view3D.Rotated;
			this.xAngle = view3D.AngleX;
			this.yAngle = view3D.AngleY;
			this.cbStacked.SelectedIndex = (int)chart.AllSeries.Stacked;

			this.cbAxes.SelectedIndex = (int)chart.AxesStyle;
			this.checkSmooth.Checked = chart.Antialiasing;

			// Maps angles into (-180, 180]; for example, a stored 350 becomes -10.
			if ( xAngle > 180 )
				xAngle -= 360;

			if ( yAngle > 180 )
				yAngle -= 360;

			// Setting Value raises ValueChanged, which recomputes the ball position and repaints
			// it.
			udXAngle.Value = xAngle;
			udYAngle.Value = yAngle;

			// Called directly because ValueChanged does not fire when the new value equals the old
			// one, and rotateCenter would otherwise stay unset.
			RotateAngles();

			string[] paletteNames = ((IContainerX)chart).PaletteNames;
			string currentPalette = chart.Palette;

			if ( paletteNames != null )
			{
				foreach ( string paletteName in paletteNames )
				{
					String name = paletteName;

					// Only the text after the last dot is shown, so "A.B" appears as "B". The full
					// name is still what gets compared with the current palette.
					int k = paletteName.LastIndexOf('.');

					if (k != -1)
						name = paletteName.Substring(k+1);

					int index = cbPalette.Items.Add(name);

					if ( paletteName == currentPalette )
						cbPalette.SelectedIndex = index;
				}
			}
			else
				cbPalette.Enabled = false;

			// Runs after the checkbox states are loaded, because the enabled state depends on
			// them.
			SetupRotate();
		}

		private void cbPalette_DrawItem(object sender, DrawItemEventArgs e)
		{
			String paletteName = null;

			// A negative index is drawn with the chart's current palette.
			if (e.Index < 0)
				paletteName = chart.Palette;
			else
				paletteName = ((IContainerX)chart).PaletteNames[e.Index];

			if (paletteName != null)
				PersistenceHelper.DrawColorPalette(e.Graphics,e.Bounds,paletteName,(e.State & DrawItemState.Selected) != 0);
		}

		private int xAngle;
		private int yAngle;

		private void udXAngle_ValueChanged(object sender, EventArgs e)
		{
			// Converts the spinner's decimal value to a whole-number angle.
			xAngle = Convert.ToInt16(udXAngle.Value,CultureInfo.CurrentCulture);

			RotateAngles();

			pictureRotate.Invalidate();
		}

		private void udYAngle_ValueChanged(object sender, EventArgs e)
		{
			yAngle = Convert.ToInt16(udYAngle.Value,CultureInfo.CurrentCulture);

			RotateAngles();

			pictureRotate.Invalidate();
		}

		private void pictureRotate_MouseDown(object sender, MouseEventArgs e)
		{
			// The drag starts only if the press falls inside the ballsSize square centered on the
			// ball.
			Rectangle r = new Rectangle(rotateCenter.X-ballsSize/2,
				rotateCenter.Y-ballsSize/2,ballsSize,ballsSize);

			if ( r.Contains(e.X,e.Y) )
			{
				rotateOrbit = true;

				// A SecurityException is ignored. The drag still works while the pointer stays
				// over the picture; only mouse capture is lost.
				try
				{
					pictureRotate.Capture = true;
				}
				catch ( System.Security.SecurityException )
				{
				}
			}
		}

		private void pictureRotate_MouseUp(object sender, MouseEventArgs e)
		{
			rotateOrbit = false;

			try
			{
				pictureRotate.Capture = false;
			}
			catch ( System.Security.SecurityException )
			{
			}
		}

		/// <summary>
		/// Treats the pointer as a point on a sphere of radius R centered in the picture, with dx
		/// positive to the right and dy positive upward. Points outside the disc are ignored.
		/// Example: at the center, z=R, so xAngle=acos(1)=0 and yAngle=90-asin(1)=0. At (R,0), z=0
		/// and yDist=0, so xAngle=0 and yAngle=90-asin(0)=90.
		/// </summary>
		private void pictureRotate_MouseMove(object sender, MouseEventArgs e)
		{
			if ( !rotateOrbit )
				return;

			int width = pictureRotate.Width/2;
			int height = pictureRotate.Height/2;

			double dx = e.X-width;
			double dy = height-e.Y;

			double sqrDx = dx*dx;
			double sqrDy = dy*dy;

			double sqrRadius = rotateOrbitRadius*rotateOrbitRadius;

			if ( sqrDx+sqrDy > sqrRadius )
				return;

			double z = Math.Sqrt(sqrRadius-sqrDx-sqrDy);
			double sqrZ = z*z;

			double yDist = Math.Sqrt(sqrZ+sqrDy);
			double xDist = Math.Sqrt(sqrZ+sqrDx);

			if ( yDist == 0 )
				xAngle = 0;
			else
				xAngle = (int)Math.Round(GeometryHelper.ToDegrees(Math.Acos(z/yDist)));

			if ( xDist == 0 )
				yAngle = 0;
			else
				yAngle = 90-(int)Math.Round(GeometryHelper.ToDegrees(Math.Asin(z/xDist)));

			// Holding Shift mirrors the Y angle onto the back half of the sphere; for example, 30
			// becomes 150.
			if ( (Control.ModifierKeys & Keys.Shift) != 0 )
				yAngle = 180-yAngle;

			// Pointer positions below the center give negative X angles, and positions left of the
			// center give negative Y angles.
			if ( dy < 0 )
				xAngle =- xAngle;

			if ( dx < 0 )
				yAngle =- yAngle;

			if ( xAngle > 180 )
				xAngle -= 360;

			if ( yAngle > 180 )
				yAngle -= 360;

			// Assigning the spinners sends the new angles through ValueChanged, which moves the
			// ball and repaints it.
			udXAngle.Value = xAngle;
			udYAngle.Value = yAngle;
		}

		private void pictureRotate_Paint(object sender, PaintEventArgs e)
		{
			Rectangle r;

			// Nothing is drawn while rotation is disabled. The first frame is used for Y angles
			// from -90 to 90, and the second frame for angles beyond that.
			if ( !pictureRotate.Enabled )
				return;
			else if ( yAngle >= -90 && yAngle <= 90 )
				r = new Rectangle(0,0,ballsSize,ballsSize);
			else
				r = new Rectangle(ballsSize,0,ballsSize,ballsSize);
			
			e.Graphics.DrawImage(rotateBallsBitmap,
				rotateCenter.X-ballsSize/2,
				rotateCenter.Y-ballsSize/2,r,GraphicsUnit.Pixel);
		}

		/// <summary>
		/// The forward mapping from angles to ball position, the reverse of the drag handler.
		/// Example: 0 and 0 give x2=y2=0, so the ball sits at the picture center. xAngle=0 and
		/// yAngle=90 give cosY=1 and d=1, so x2=R² and the ball sits at the right edge of the
		/// orbit.
		/// </summary>
		private void RotateAngles()
		{
			double sinAngleX = Math.Sin(GeometryHelper.ToRadians(xAngle));
			double cosAngleX = Math.Cos(GeometryHelper.ToRadians(xAngle));

			double cosAngleY = Math.Cos(GeometryHelper.ToRadians(90-yAngle));

			double radius = rotateOrbitRadius*rotateOrbitRadius;

			double d = 1-sinAngleX*sinAngleX*cosAngleY*cosAngleY;

			double x2;

			// d is zero only when sinX²·cosY² equals 1, such as xAngle=90 with yAngle=90; x2 is
			// then the full R².
			if ( d == 0 )
				x2 = radius;
			else
				x2 = Math.Abs(radius*cosAngleY*cosAngleY*cosAngleX*cosAngleX/d);

			double y2 = Math.Abs((radius-x2)*sinAngleX*sinAngleX);

			int x = (int)Math.Sqrt(x2);
			int y = (int)Math.Sqrt(y2);

			// The signs follow the same quadrant rules as the drag handler.
			if ( yAngle < 0 )
				x = -x;

			if ( xAngle < 0 )
				y = -y;

			int width = pictureRotate.Width/2;
			int height = pictureRotate.Height/2;

			rotateCenter.X = width + x;
			// Subtracts y because screen Y grows downward.
			rotateCenter.Y = height - y;
		}
		private void SetupRotate()
		{
			// The 3D checkbox needs the View3D permission and a gallery without No3D. The rotation
			// controls also need both 3D and Rotated checked, plus the Rotate permission.
			this.check3D.Enabled = chart.IsChangeAllowed(AllowChanges.View3D)
				&& (chart.AllSeries.TypeProp & GalleryProp.No3D) == 0;

			bool rotate3D =  chart.IsChangeAllowed(AllowChanges.Rotate)
				&& (chart.AllSeries.TypeProp & (GalleryProp.No3D|GalleryProp.No3DView)) == 0;

			this.checkRotated.Enabled = this.check3D.Checked && rotate3D;

			bool rotateEnabled = this.checkRotated.Checked && this.check3D.Checked && rotate3D;

			this.pictureRotate.Enabled = rotateEnabled;
			udXAngle.Enabled = rotateEnabled;
			udYAngle.Enabled = rotateEnabled;
		}

		/// <summary>
		/// A change to either the 3D or the Rotated checkbox re-evaluates which rotation controls
		/// are enabled.
		/// </summary>
		private void checkChange_CheckedChanged(object sender, EventArgs e)
		{
			SetupRotate();
		}
	}
}
