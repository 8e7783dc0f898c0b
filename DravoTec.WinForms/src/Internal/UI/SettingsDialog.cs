/*
 * Builds and runs a modal tabbed settings dialog, and supplies static factories that create
 * WinForms controls from localized resources. ShowSettings asks the chart for its tab pages, shows
 * the dialog, and reports whether it closed with OK. Each tab is marked as initialized the first
 * time it is shown, and only tabs marked this way take part in validation and Reset when Apply or
 * OK calls UpdateChart. Every Create helper first calls SetName on the ResourceContext and then
 * reads optional keys after it. Each key is applied only when present, and control positions are
 * scaled from a 96-dpi baseline to the screen DPI.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal.UI
{
	internal sealed class SettingsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Command id placed in the CommandUIEventArgs that UpdateChart sends to the chart before
		/// it raises the user-change notification.
		/// </summary>
		private const int EditUICommandId = 29696;

		private TabControl tabPages;
		private Button btnOk;
		private Button btnCancel;
		private Button btnApply;
		/// <summary>
		/// Stays null unless something assigns it, so Dispose checks it before disposing.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Parallel to tabs, with one flag per tab. A true flag means the tab has been shown and
		/// will be validated and reset by UpdateChart.
		/// </summary>
		bool[] tabInitialized;
		/// <summary>
		/// The object the tabs are bound to; ShowSettings passes its component argument here, not
		/// the chart that provided the tabs.
		/// </summary>
		object chart;
		ChartTabPage[] tabs;
		ResourceSet resources;
		IUIObject uiObject;
		int initialTabIndex;

		/// <summary>
		/// The tab pages come from the provider. initialTabIndex must be a valid index into them,
		/// otherwise the tabInitialized assignment below throws IndexOutOfRangeException.
		/// </summary>
		public SettingsDialog(object chart, IUIObject uiObject, ITabPageProvider provider, ResourceSet resources, int initialTabIndex)
		{
			this.resources = resources;

			// Required for Win Form Designer support
			InitializeComponent();		

			// Form autoscaling is turned off here, after InitializeComponent, because each control is
			// already scaled by DPI, with 96 dpi as the design baseline, in ApplyControlSettings.
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.None;
			// Tabs are created only after InitializeComponent, so tabPages already exists to
			// receive them.
			this.tabs = provider.CreateTabs(this);
			this.tabInitialized = new bool[tabs.Length];
			this.chart = chart;
			this.uiObject = uiObject;
			// Every tab is added to the tab control and bound here, whatever its initialized flag
			// says.
			foreach (ChartTabPage tab in this.tabs)
			{
				this.tabPages.Controls.Add(tab);
				tab.Bind(this.chart, this.uiObject, this);
			}
			// The flag is set before SelectedIndex changes, so if the change event fires, the
			// handler finds this tab already marked and skips it.
			tabInitialized[initialTabIndex] = true;
			this.initialTabIndex = initialTabIndex;
			this.tabPages.SelectedIndex = initialTabIndex;
			// Set after InitializeComponent, so it wins over any border style read from resources.
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		#region Designer Initializing
		private void InitializeComponent()
		{
			ResourceContext resources = new ResourceContext(this.resources, typeof(SettingsDialog));
			this.SuspendLayout();
			// 
			// btnOk
			// 
			btnOk = CreateButton(resources, "btnOk");
			// 
			// btnCancel
			// 
			btnCancel = CreateButton(resources, "btnCancel");
			// 
			// btnApply
			// 
			btnApply = CreateButton(resources, "btnApply");
			// 
			// tabPages
			// 
			this.tabPages = CreateTabControl(resources, "tabPages");
			btnOk.Click += new System.EventHandler(this.btnOk_Click);
			btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			btnApply.Click += new System.EventHandler(this.btnApply_Click);
			this.tabPages.SelectedIndexChanged += new System.EventHandler(this.tabPages_SelectedIndexChanged);
			// 
			// SettingsDialog
			// 
			ApplyFormSettings( resources, this );
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.btnCancel,
																		  this.btnOk,
																		  this.btnApply,
																		  this.tabPages});
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}


		#endregion Designer Initializing

		/// <summary>
		/// Returns false without showing anything when the chart cannot supply tab pages. Otherwise
		/// it returns true only if the dialog closed with OK, which btnOk_Click sets only after
		/// UpdateChart succeeds.
		/// </summary>
		internal static bool ShowSettings(object chart, object component, IUIObject uiObject, int initialTabIndex, ResourceSet resources)
		{
			ITabPageProvider provider = chart as ITabPageProvider;
			if (provider == null)
				return false;

			SettingsDialog form = new SettingsDialog(component, uiObject, provider, resources, initialTabIndex);
			// The chart becomes the owner window only if it is a Control; otherwise the owner is
			// null.
			bool result = form.ShowDialog(chart as Control) == DialogResult.OK;
			// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
			// disposed here.
			form.Dispose();
			return result;
		}

		/// <summary>
		/// Calls the selection handler once for whichever tab is selected when the form loads; the
		/// handler ignores its null arguments.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this.tabPages_SelectedIndexChanged(null, null);
		}


		/// <summary>
		/// Marks and binds a tab the first time it becomes selected, so UpdateChart only touches
		/// tabs the user has actually opened.
		/// </summary>
		private void tabPages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = this.tabPages.SelectedIndex;
			if (!tabInitialized[index])
			{
				tabInitialized[index] = true;
				ChartTabPage tab = tabs[index];
				tab.Bind(chart, uiObject, this);
			}
		}

		/// <summary>
		/// The name "$this" is the resource key prefix for the form itself. The shared control
		/// settings, including DPI scaling, run before the form-only keys, so a ClientSize from
		/// resources is assigned after that scaling.
		/// </summary>
		internal static void ApplyFormSettings(ResourceContext resources, System.Windows.Forms.Form form)
		{
			resources.SetName("$this");
			ApplyControlSettings(resources, form);

			// The resource is stored as a Size and widened to SizeF, because AutoScaleDimensions
			// is a SizeF property.
			object value = resources.GetObject("AutoScaleBaseSize");
			if (value != null)
				form.AutoScaleDimensions = (System.Drawing.Size)value;
			value = resources.GetObject("AutoScroll");
			if (value != null)
				form.AutoScroll = (bool)value;
			value = resources.GetObject("AutoScrollMargin");
			if (value != null)
				form.AutoScrollMargin = (System.Drawing.Size)value;
			value = resources.GetObject("AutoScrollMinSize");
			if (value != null)
				form.AutoScrollMinSize = (System.Drawing.Size)value;
			value = resources.GetObject("BackgroundImage");
			if (value != null)
				form.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("ClientSize");
			if (value != null)
				form.ClientSize = (System.Drawing.Size)value;
			value = resources.GetObject("Icon");
			if (value != null)
				form.Icon = (System.Drawing.Icon)value;
			value = resources.GetObject("MaximumSize");
			if (value != null)
				form.MaximumSize = (System.Drawing.Size)value;
			value = resources.GetObject("MinimumSize");
			if (value != null)
				form.MinimumSize = (System.Drawing.Size)value;
			value = resources.GetObject("StartPosition");
			if (value != null)
				form.StartPosition = (System.Windows.Forms.FormStartPosition)value;
		}

		/// <summary>
		/// Every lookup is optional: a missing key leaves the control's default in place. The two
		/// accessibility strings are the exception, since they are assigned even when null.
		/// </summary>
		internal static void ApplyControlSettings(ResourceContext resources, System.Windows.Forms.Control control)
		{
			object value = resources.GetObject("Location");
			if (value != null)
				control.Location = (System.Drawing.Point)value;
			value = resources.GetObject("Size");
			if (value != null)
				control.Size = (System.Drawing.Size)value;
			value = resources.GetObject("TabIndex");
			if (value != null)
				control.TabIndex = (int)value;
			// Assigned without a null check, so a missing entry leaves the property null.
			control.AccessibleDescription = resources.GetString("AccessibleDescription");
			control.AccessibleName = resources.GetString("AccessibleName");
			string text = resources.GetString("Text");
			if (text != null)
				control.Text = text;
			value = resources.GetObject("Anchor");
			if (value != null)
				control.Anchor = (System.Windows.Forms.AnchorStyles)value;
			value = resources.GetObject("Cursor");
			if (value != null)
				control.Cursor = (System.Windows.Forms.Cursor)value;
			value = resources.GetObject("Dock");
			if (value != null)
				control.Dock = (System.Windows.Forms.DockStyle)value;
			value = resources.GetObject("Enabled");
			if (value != null)
				control.Enabled = (bool)value;
			value = resources.GetObject("Font");
			if (value != null)
				control.Font = (System.Drawing.Font)value;
			value = resources.GetObject("ImeMode");
			if (value != null)
				control.ImeMode = (System.Windows.Forms.ImeMode)value;
			value = resources.GetObject("RightToLeft");
			if (value != null)
				control.RightToLeft = (System.Windows.Forms.RightToLeft)value;
			value = resources.GetObject("Visible");
			if (value != null)
				control.Visible = (bool)value;

			// The control takes the resource name currently set on the context, which is the name
			// passed to SetName by the calling factory.
			control.Name = resources.Name;

			// Resource positions and sizes are in 96-dpi units. At 144 dpi, f = 144 / 96.0 = 1.5,
			// so Location (10,20) and Size (80,24) become (15,30) and (120,36). At 96 dpi nothing
			// changes.
			if (ScaleInfoBase.ScreenDpi != 96)
			{
				float f = (float)(ScaleInfoBase.ScreenDpi / 96.0);
				control.Scale( new SizeF(f, f ));
			}
		}

		/// <summary>
		/// The group box is scaled in ApplyControlSettings before the children are added. Because
		/// Control.Scale also scales child controls, this order stops the already-scaled children
		/// from being scaled a second time.
		/// </summary>
		internal static System.Windows.Forms.GroupBox CreateGroupBox(ResourceContext resources, string name, params Control[] controls)
		{
			System.Windows.Forms.GroupBox groupBox1;
			groupBox1 = new System.Windows.Forms.GroupBox();
			resources.SetName(name);
			ApplyControlSettings(resources, groupBox1);
			
			object value = resources.GetObject("BackgroundImage");
			if (value != null)
				groupBox1.BackgroundImage = (System.Drawing.Image)value;
			// Group boxes never take keyboard focus themselves; tabbing moves to their children.
			groupBox1.TabStop = false;
			groupBox1.SuspendLayout();
			groupBox1.Controls.AddRange(controls);
			groupBox1.ResumeLayout();
			return groupBox1;
		}

		internal static System.Windows.Forms.Label CreateLabel(ResourceContext resources, string name)
		{
			System.Windows.Forms.Label label1;
			label1 = new System.Windows.Forms.Label();
			resources.SetName(name);

			// AutoSize is applied before the shared settings, so the Size assignment and DPI
			// scaling happen with auto-sizing already in its final state.
			object value = resources.GetObject("AutoSize");
			if (value != null)
				label1.AutoSize = (bool)value;
			ApplyControlSettings(resources, label1);

			value = resources.GetObject("Image");
			if (value != null)
				label1.Image = (System.Drawing.Image)value;
			value = resources.GetObject("ImageAlign");
			if (value != null)
				label1.ImageAlign = (System.Drawing.ContentAlignment)value;
			value = resources.GetObject("ImageIndex");
			if (value != null)
				label1.ImageIndex = (int)value;
			value = resources.GetObject("TextAlign");
			if (value != null)
				label1.TextAlign = (System.Drawing.ContentAlignment)value;

			return label1;
		}


		internal static System.Windows.Forms.Button CreateButton(ResourceContext resources, string name)
		{
			System.Windows.Forms.Button button1;
			button1 = new System.Windows.Forms.Button();
			resources.SetName(name);
			ApplyControlSettings(resources, button1);

			object value = resources.GetObject("BackgroundImage");
			if (value != null)
				button1.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("FlatStyle");
			if (value != null)
				button1.FlatStyle = (System.Windows.Forms.FlatStyle)value;
			value = resources.GetObject("Image");
			if (value != null)
				button1.Image = (System.Drawing.Image)value;
			value = resources.GetObject("ImageAlign");
			if (value != null)
				button1.ImageAlign = (System.Drawing.ContentAlignment)value;
			value = resources.GetObject("ImageIndex");
			if (value != null)
				button1.ImageIndex = (int)value;
			value = resources.GetObject("TextAlign");
			if (value != null)
				button1.TextAlign = (System.Drawing.ContentAlignment)value;
			return button1;
		}


		/// <summary>
		/// Any SelectedIndex read here is later replaced by the constructor's initialTabIndex.
		/// </summary>
		private static System.Windows.Forms.TabControl CreateTabControl(ResourceContext resources, string name)
		{
			System.Windows.Forms.TabControl tabControl1;
			tabControl1 = new System.Windows.Forms.TabControl();
			resources.SetName(name);
			ApplyControlSettings(resources, tabControl1);
			
			object value = resources.GetObject("Alignment");
			if (value != null)
				tabControl1.Alignment = (System.Windows.Forms.TabAlignment)value;
			value = resources.GetObject("Appearance");
			if (value != null)
				tabControl1.Appearance = (System.Windows.Forms.TabAppearance)value;
			value = resources.GetObject("BackgroundImage");
			if (value != null)
				tabControl1.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("ItemSize");
			if (value != null)
				tabControl1.ItemSize = (System.Drawing.Size)value;
			value = resources.GetObject("Padding");
			if (value != null)
				tabControl1.Padding = (System.Drawing.Point)value;
			value = resources.GetObject("SelectedIndex");
			if (value != null)
				tabControl1.SelectedIndex = (int)value;
			value = resources.GetObject("ShowToolTips");
			if (value != null)
				tabControl1.ShowToolTips = (bool)value;

			return tabControl1;
		}

		/// <summary>
		/// Shared by the plain and command combo boxes, so both get the same resource handling and
		/// the same fixed drop-down style.
		/// </summary>
		private static void SetupComboBox(System.Windows.Forms.ComboBox comboBox1, ResourceContext resources, string name)
		{
			resources.SetName(name);
			ApplyControlSettings(resources, comboBox1);
			
			object value = resources.GetObject("BackgroundImage");
			if (value != null)
				comboBox1.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("IntegralHeight");
			if (value != null)
				comboBox1.IntegralHeight = (bool)value;
			value = resources.GetObject("MaxLength");
			if (value != null)
				comboBox1.MaxLength = (int)value;
			value = resources.GetObject("ItemHeight");
			// ItemHeight is converted to screen units with LogicalToScreen, separately from the
			// location and size scaling done in ApplyControlSettings.
			if (value != null)
				comboBox1.ItemHeight = ScaleInfoBase.LogicalToScreen((int)value);
			value = resources.GetObject("MaxDropDownItems");
			if (value != null)
				comboBox1.MaxDropDownItems = (int)value;
			// Always forced to DropDownList, whatever the resources say, so the user can only pick
			// listed entries and cannot type free text.
			comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		}

		internal static System.Windows.Forms.ComboBox CreateComboBox(ResourceContext resources, string name)
		{
			System.Windows.Forms.ComboBox cb = new System.Windows.Forms.ComboBox();
			SetupComboBox(cb, resources, name);
			return cb;
		}

		internal static DravoTec.WinForms.CommandComboBox CreateCommandComboBox(ResourceContext resources, string name, CommandCollection col, int excludeKey, int excludeValue, int excludeImageKey)
		{
			DravoTec.WinForms.CommandComboBox commandComboBox = new DravoTec.WinForms.CommandComboBox(col);
			// Resource settings are applied before PopulateItems fills the list; the three exclude
			// arguments are passed through unchanged.
			SetupComboBox(commandComboBox, resources, name);
			commandComboBox.PopulateItems( excludeKey, excludeValue, excludeImageKey);
			return commandComboBox;
		}

		/// <summary>
		/// Only the shared control settings apply; no type-specific keys are read for this control.
		/// </summary>
		internal static DravoTec.WinForms.CommandDropDown CreateCommandPanel(ResourceContext resources, string name, CommandCollection commandCollection, int includeCommandMask, int excludeCommandMask)
		{
			DravoTec.WinForms.CommandDropDown ccb = new DravoTec.WinForms.CommandDropDown(commandCollection, includeCommandMask, excludeCommandMask);
			resources.SetName(name);
			ApplyControlSettings(resources, ccb);
			return ccb;
		}



		/// <summary>
		/// Items come from the raw ResourceSet, not from the context. With the prefix "interval",
		/// it reads "interval0", "interval1" and so on, and stops at the first missing key. If
		/// "interval2" is absent, the list has two items even when "interval3" exists.
		/// </summary>
		internal static System.Windows.Forms.ComboBox CreateComboBoxWithItems(ResourceContext resources, string name, System.Resources.ResourceSet resourceSet, string resourceNamePrefix)
		{
			string s;
			System.Windows.Forms.ComboBox intervals = CreateComboBox(resources, name);
			ComboBox.ObjectCollection intervalCollection = intervals.Items;
			System.Text.StringBuilder builder = new System.Text.StringBuilder(resourceNamePrefix);
			int resourceNamePrefixLength = resourceNamePrefix.Length;
			for (int i = 0;; i++)
			{
				// Truncating to the prefix length reuses one builder for each key instead of
				// concatenating new strings.
				builder.Length = resourceNamePrefixLength;
				builder.Append(i);
				s = resourceSet.GetString(builder.ToString());
				// Only a missing key ends the loop; an empty string is still added as an item.
				if (s == null)
					break;
				intervalCollection.Add(s);
			}
			return intervals;
		}

		internal static CheckBox CreateCheckBox(ResourceContext resources, string name)
		{
			System.Windows.Forms.CheckBox checkBox1;
			checkBox1 = new System.Windows.Forms.CheckBox();
			resources.SetName(name);
			ApplyControlSettings(resources, checkBox1);
			
			object value = resources.GetObject("Appearance");
			if (value != null)
				checkBox1.Appearance = (System.Windows.Forms.Appearance)value;
			value = resources.GetObject("BackgroundImage");
			if (value != null)
				checkBox1.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("CheckAlign");
			if (value != null)
				checkBox1.CheckAlign = (System.Drawing.ContentAlignment)value;
			value = resources.GetObject("FlatStyle");
			if (value != null)
				checkBox1.FlatStyle = (System.Windows.Forms.FlatStyle)value;
			value = resources.GetObject("Image");
			if (value != null)
				checkBox1.Image = (System.Drawing.Image)value;
			value = resources.GetObject("ImageAlign");
			if (value != null)
				checkBox1.ImageAlign = (System.Drawing.ContentAlignment)value;
			value = resources.GetObject("ImageIndex");
			if (value != null)
				checkBox1.ImageIndex = (int)value;
			value = resources.GetObject("TextAlign");
			if (value != null)
				checkBox1.TextAlign = (System.Drawing.ContentAlignment)value;
			
			return checkBox1;
		}

		/// <summary>
		/// Same as CreateCheckBox, but it produces a RadioButton.
		/// </summary>
		internal static RadioButton CreateRadioButton(ResourceContext resources, string name)
		{
			System.Windows.Forms.RadioButton radioButton1;
			radioButton1 = new System.Windows.Forms.RadioButton();
			resources.SetName(name);
			ApplyControlSettings(resources, radioButton1);
			
			object value = resources.GetObject("Appearance");
			if (value != null)
				radioButton1.Appearance = (System.Windows.Forms.Appearance)value;
			value = resources.GetObject("BackgroundImage");
			if (value != null)
				radioButton1.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("CheckAlign");
			if (value != null)
				radioButton1.CheckAlign = (System.Drawing.ContentAlignment)value;
			value = resources.GetObject("FlatStyle");
			if (value != null)
				radioButton1.FlatStyle = (System.Windows.Forms.FlatStyle)value;
			value = resources.GetObject("Image");
			if (value != null)
				radioButton1.Image = (System.Drawing.Image)value;
			value = resources.GetObject("ImageAlign");
			if (value != null)
				radioButton1.ImageAlign = (System.Drawing.ContentAlignment)value;
			value = resources.GetObject("ImageIndex");
			if (value != null)
				radioButton1.ImageIndex = (int)value;
			value = resources.GetObject("TextAlign");
			if (value != null)
				radioButton1.TextAlign = (System.Drawing.ContentAlignment)value;
			
			return radioButton1;
		}

		/// <summary>
		/// AutoSize is set before the shared settings, as in CreateLabel, so the Size that follows
		/// is applied under the final auto-size state.
		/// </summary>
		internal static TextBox CreateTextBox(ResourceContext resources, string name)
		{
			System.Windows.Forms.TextBox textBox1;
			textBox1 = new System.Windows.Forms.TextBox();
			resources.SetName(name);

			object value = resources.GetObject("AutoSize");
			if (value != null)
				textBox1.AutoSize = (bool)value;
			ApplyControlSettings(resources, textBox1);
			
			value = resources.GetObject("BackgroundImage");
			if (value != null)
				textBox1.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("TextAlign");
			if (value != null)
				textBox1.TextAlign = (System.Windows.Forms.HorizontalAlignment)value;
			value = resources.GetObject("MaxLength");
			if (value != null)
				textBox1.MaxLength = (int)value;
			value = resources.GetObject("Multiline");
			if (value != null)
				textBox1.Multiline = (bool)value;
			value = resources.GetObject("PasswordChar");
			// The resource must hold a char; another type makes the cast throw
			// InvalidCastException.
			if (value != null)
				textBox1.PasswordChar = (char)value;
			value = resources.GetObject("ScrollBars");
			if (value != null)
				textBox1.ScrollBars = (System.Windows.Forms.ScrollBars)value;
			value = resources.GetObject("WordWrap");
			if (value != null)
				textBox1.WordWrap = (bool)value;
			
			return textBox1;
		}

		internal static System.Windows.Forms.Panel CreatePanel(ResourceContext resources, string name)
		{
			System.Windows.Forms.Panel panel1;
			panel1 = new System.Windows.Forms.Panel();
			resources.SetName(name);
			ApplyControlSettings(resources, panel1);
			
			object value = resources.GetObject("AutoScroll");
			if (value != null)
				panel1.AutoScroll = (bool)value;
			value = resources.GetObject("AutoScrollMargin");
			if (value != null)
				panel1.AutoScrollMargin = (System.Drawing.Size)value;
			value = resources.GetObject("AutoScrollMinSize");
			if (value != null)
				panel1.AutoScrollMinSize = (System.Drawing.Size)value;
			value = resources.GetObject("BackgroundImage");
			if (value != null)
				panel1.BackgroundImage = (System.Drawing.Image)value;
			
			return panel1;
		}

		internal static NumericUpDown CreateNumericUpDown(ResourceContext resources, string name)
		{
			System.Windows.Forms.NumericUpDown numericUpDown1;
			numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			resources.SetName(name);
			ApplyControlSettings(resources, numericUpDown1);
			
			object value = resources.GetObject("TextAlign");
			if (value != null)
				numericUpDown1.TextAlign = (System.Windows.Forms.HorizontalAlignment)value;
			value = resources.GetObject("ThousandsSeparator");
			if (value != null)
				numericUpDown1.ThousandsSeparator = (bool)value;
			value = resources.GetObject("UpDownAlign");
			if (value != null)
				numericUpDown1.UpDownAlign = (System.Windows.Forms.LeftRightAlignment)value;
			
			return numericUpDown1;
		}

		internal static PictureBox CreatePictureBox(ResourceContext resources, string name)
		{
			PictureBox pictureBox4;
			pictureBox4 = new System.Windows.Forms.PictureBox();
			resources.SetName(name);
			ApplyControlSettings(resources, pictureBox4);
			
			object value = resources.GetObject("BackgroundImage");
			if (value != null)
				pictureBox4.BackgroundImage = (System.Drawing.Image)value;
			value = resources.GetObject("Image");
			if (value != null)
				pictureBox4.Image = (System.Drawing.Image)value;
			value = resources.GetObject("SizeMode");
			if (value != null)
				pictureBox4.SizeMode = (System.Windows.Forms.PictureBoxSizeMode)value;
			// Picture boxes never take focus, so tab navigation skips them.
			pictureBox4.TabStop = false;
			
			return pictureBox4;
		}

		/// <summary>
		/// Works in two passes over the initialized tabs: every one is validated before any is
		/// reset, so one invalid tab stops the whole update and no tab is touched. Tabs never shown
		/// are skipped in both passes.
		/// </summary>
		bool UpdateChart()
		{
			int length = tabs.Length;
			for (int i = 0; i < length; i++)
			{
				if (tabInitialized[i])
					if (!tabs[i].IsValid())
						return false;
			}
			for (int i = 0; i < length; i++)
			{
				if (tabInitialized[i])
					tabs[i].Reset();
			}
			// This local shadows the field. For a bound object that is not a Chart, the update
			// ends after the resets and reports success.
			Chart chart = this.chart as Chart;
			if (chart != null)
			{
				CommandUIEventArgs e = new CommandUIEventArgs(EditUICommandId, uiObject);
				chart.OnInternalCommand(e);
				// If a command handler marks the event handled, false is returned and the change
				// notification is not raised, even though the tabs have already been reset.
				if (e.Handled)
					return false;

				chart.RaiseChangedByUser();
			}
			return true;
		}

		/// <summary>
		/// Setting DialogResult on a modal form closes it. When UpdateChart fails, the dialog stays
		/// open so the user can correct the values.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (UpdateChart())
				this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The result is ignored; the dialog stays open whether or not the update succeeded.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			UpdateChart();
		}

		/// <summary>
		/// Closing a modal form without a DialogResult makes ShowDialog return Cancel, so
		/// ShowSettings returns false. Changes already pushed by Apply are not undone here.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
