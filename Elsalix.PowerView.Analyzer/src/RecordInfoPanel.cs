/*
 * Shows a record as a scrollable panel: a large title, a details line, an editable description and
 * bordered groups of name/value items, all painted by hand in OnPaint. OnPaint also records where
 * the title and description were drawn. The mouse handlers use those areas to show a hand cursor
 * on hover and, on click, to swap the painted text for an in-place TextBox. Leaving a box,
 * pressing Escape or clicking elsewhere ends the edit, and kept edits go to the command manager as
 * a PropertyChangeCommand. SetRecordInfo must be called before the first paint, since OnPaint
 * reads _recordInfo directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Controls.CommonCommands;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Analyzer
{
	/// <summary>
	/// Describes record (session) properties such as name, description and other various info items.
	/// </summary>
	public class RecordInfoPanel : UserControl
	{
		#region Private members

		/// <summary>
		/// Read by OnPaint and by the commit methods; SetRecordInfo only stores it and does not
		/// repaint.
		/// </summary>
		private IRecordInfo _recordInfo;
		/// <summary>
		/// Hit areas in scrolled content coordinates, rebuilt on every paint; mouse handlers
		/// subtract AutoScrollPosition from the pointer before testing against them.
		/// </summary>
		private Rectangle _titleRectangle;
		private Rectangle _descRectangle;

		/// <summary>
		/// The single "copy" link, placed beside the first InfoItemWithCopy item that has a value.
		/// </summary>
		private readonly LinkLabel linkLabel;

		/// <summary>
		/// Set once the copy link has been placed and wired, so later paints neither move it nor
		/// attach another Click handler.
		/// </summary>
		private bool _isInitialized = false;
		/// <summary>
		/// Re-entrancy guards: hiding a focused box inside a commit can raise its Leave event,
		/// which calls the same commit again; the guard makes that inner call return at once.
		/// </summary>
		private bool _commitTitleInProgress = false, _commitDescInProgress = false;

		// Mouse hover indicating area
		private bool _descRectHovered, _titleRectHovered;

		private System.ComponentModel.IContainer components = null;
		private TextBox tbDescription;
		private TextBox tbTitle;

		#endregion

		/// <summary>
		/// .ctor
		/// </summary>
		public RecordInfoPanel()
		{
			Font = SystemFonts.MessageBoxFont;
			// The whole panel is drawn in OnPaint with double buffering; ResizeRedraw repaints on
			// every resize because the layout depends on the client width.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			InitializeComponent();
            // Both boxes start hidden and appear only while editing; while they are hidden,
            // OnPaint draws the text in their place.
            tbDescription.Visible = false;
			tbTitle.Visible = false;
            tbTitle.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 12f, FontStyle.Regular);
            // Created in code rather than in InitializeComponent, and hidden until OnPaint finds a
            // copy item.
            linkLabel = new LinkLabel();
            linkLabel.Name = "copy";
            linkLabel.Text = Localization.GetString("TextBoxCopyCommand");
            linkLabel.Visible = false;
            Controls.Add(linkLabel);
        }

		/// <summary>
		/// CommandManager
		/// </summary>
		protected ICommandManager CommandManager
		{
			get
			{
				// Looked up through MDIParentForm.MainForm on each access rather than stored.
				return MDIParentForm.MainForm.CommandManager;
			}
		}

        /// <summary>
        /// Initialize specified record info for displaying.
        /// </summary>
        /// <param name="recordInfo">RecordInfo to initialize.</param>
        public void SetRecordInfo(IRecordInfo recordInfo)
        {
            // No Invalidate here, so the new record appears on the next paint.
            _recordInfo = recordInfo;
        }


		#region From Control

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

            // Used as the gap below an open description box and to undo the item indent at the end
            // of each group.
            int Dis = 5; //Distance between groups

			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			if (r.Width == 0 || r.Height == 0) 
			{
				return;
			}

			// Leaves a 10px margin on each side; for example, a 650px client gives 630px boxes and
			// group bars.
			int textBoxWidth = r.Width - 20;

			// Shifts drawing by the scroll offset so all layout below works in content
			// coordinates; PreserveGraphicsTranslateTransform makes TextRenderer honour this
			// shift.
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);

			// The gradient spans at least the whole scrollable area, so it still fills the view
			// when scrolled.
			Rectangle gradientArea = r;
			if (gradientArea.Width < AutoScrollMinSize.Width)
			{
				gradientArea.Width = AutoScrollMinSize.Width;
			}

			if (gradientArea.Height < AutoScrollMinSize.Height)
			{
				gradientArea.Height = AutoScrollMinSize.Height;
			}

			LinearGradientBrush backgroundBrush = new LinearGradientBrush(gradientArea, SystemColors.ControlLightLight, Common.Utility.GetLighterColor(SystemColors.ControlLightLight, -40), LinearGradientMode.Vertical);
			g.FillRectangle(backgroundBrush, gradientArea);

			// tr is the layout cursor. It starts at (10,10), each section moves it down with
			// Offset, and its width stays the full client width.
			Rectangle tr = new Rectangle(10, 10, r.Width, r.Height);

			_titleRectangle.Y = tr.Y;
			_titleRectangle.X = tr.X;

			tbTitle.Top = tr.Top - 2;
			tbTitle.Left = tr.Left;
			tbTitle.Width = textBoxWidth;
			Color cl = _titleRectHovered ? SystemColors.HotTrack : SystemColors.ControlDarkDark;
			// The painted title appears only while the title box is hidden; when the box is open,
			// it covers this space.
			if (tbTitle.Visible == false)
			{				
				Font f = new Font(SystemFonts.MessageBoxFont.FontFamily, 16f);
				TextRenderer.DrawText(g, _recordInfo.Name, f, tr, cl, TextFormatFlags.ExpandTabs | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding);
				f.Dispose();
			}
			// The title band is a fixed 26px, so _titleRectangle ends up 26px tall.
			tr.Offset(0, 26);
			_titleRectangle.Width = tr.Width;
			_titleRectangle.Height = tr.Y - _titleRectangle.Y;			

			// Draw details
			Font font12 = new Font(SystemFonts.MessageBoxFont.FontFamily, 12f);
			TextRenderer.DrawText(g, _recordInfo.Details, font12, tr, SystemColors.ControlDarkDark, TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding);
			font12.Dispose();

			tr.Offset(0, 22);

			// Description
			tbDescription.Top = tr.Top;
			tbDescription.Left = tr.Left;
			tbDescription.Width = textBoxWidth;
			_descRectangle.Y = tr.Y;
			_descRectangle.X = tr.X;
			// With the box hidden, the description is painted and measured; with the box open,
			// layout continues below the box's bottom edge plus Dis.
			if (tbDescription.Visible == false)
			{
				if (_descRectHovered)
				{
					cl = SystemColors.HotTrack;
				}
				else
				{
					cl = SystemColors.ControlDarkDark;
				}
				string descrStr = _recordInfo.CustomDescription;
				bool emptyDesrciption = string.IsNullOrEmpty(descrStr);

				Font f;
				Rectangle textRect = tr;
				// An empty description shows an italic prompt after an arrow image, with the text
				// shifted right by the image width plus 4.
				if (emptyDesrciption == true)
				{
					descrStr = Localization.GetString("ToolTipClickToChangeDescription");
					f = new Font(SystemFonts.MessageBoxFont.FontFamily, 11f, FontStyle.Italic);

					Bitmap bmp = Resources.BlueArrow;
					g.DrawImage(bmp, tr.Left, tr.Top + 4, bmp.Width, bmp.Height);
					textRect.X += bmp.Width + 4;
				}
				else
				{
					f = new Font(SystemFonts.MessageBoxFont.FontFamily, 11f);					
				}				

				// The wrapped height, measured at textBoxWidth, moves the cursor down; for
				// example, a measured height of 17 moves it 27px including the 10px gap.
				SizeF szf = TextRenderer.MeasureText(g, descrStr, f, new Size(textBoxWidth, 15), TextFormatFlags.ExpandTabs | TextFormatFlags.WordBreak | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding);					
				TextRenderer.DrawText(g, descrStr, f, textRect, cl, TextFormatFlags.ExpandTabs | TextFormatFlags.WordBreak | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding);
				
				f.Dispose();
				tr.Offset(0, (int)szf.Height + 10);
			}
			else
			{
				tr.Y = tbDescription.Bottom + Dis;
			}
			_descRectangle.Width = tr.Width;
			// The clickable description area runs from its top to where the cursor ended, so a
			// click anywhere in the drawn text starts editing.
			_descRectangle.Height = tr.Y - _descRectangle.Y;

			// Draw items
			foreach (var grp in _recordInfo.InfoGroups)
			{
				// Each group adds a 5px gap and a highlight bar one font height plus 3 tall, with
				// the caption on it.
				tr.Offset(0, 5);
				// Keeps the group's top edge so the border can be drawn around the items after
				// they are laid out.
				Rectangle tr2 = tr;
				g.FillRectangle(SystemBrushes.Highlight, new Rectangle(tr.X, tr.Y, textBoxWidth, SystemFonts.MessageBoxFont.Height + 3));

				// Draw caption
				Font f = new Font(SystemFonts.MessageBoxFont.FontFamily, SystemFonts.MessageBoxFont.SizeInPoints + 1);
				TextRenderer.DrawText(g, grp.Name, f, tr, SystemColors.HighlightText, TextFormatFlags.PreserveGraphicsTranslateTransform);
				tr.Offset(5, f.Height + 4);
				f.Dispose();

				// Draw items
				foreach (IInfoItem item in grp.InfoItems)
				{					
					if (item is InfoItemSpacer)
					{
						// A spacer draws a line across the group and takes a third of a text line.
						g.DrawLine(SystemPens.Highlight, tr.X - Dis, tr.Y, tr.X + textBoxWidth - Dis, tr.Y);
						tr.Offset(0, SystemFonts.MessageBoxFont.Height / 3);
					}
					else
					{
						string propText = item.Name;
						// Items with a null Value are skipped and take no vertical space.
						if(item.Value != null)
						{
                            // The link goes after the measured width of name plus value, plus 3px.
                            // The lambda captures this item, so clicking copies this item's Value.
                            if (item is Presentation.RecordInfo.InfoItemWithCopy && _isInitialized == false)
							{

                                linkLabel.BackColor = Color.Transparent;
                                Size sz = TextRenderer.MeasureText(item.Name + item.Value, SystemFonts.MessageBoxFont);
                                linkLabel.Height = sz.Height;
                                linkLabel.Location = new Point(tr.X + 3 + sz.Width, tr.Y);
                                linkLabel.Click += (a, b) =>
                                {
                                    System.Windows.Forms.Clipboard.SetText(item.Value);
                                };
                                _isInitialized = true;
                                linkLabel.Visible = true;

                            }
							
							// The name and value are joined with ": " unless the name is empty;
							// for example, "Phase" and "L1" become "Phase: L1".
							if (propText != "")
							{
								propText += ": ";
							}

							propText += item.Value;
                            // An image marker is removed from the text, and the resource image of
                            // the same name is drawn where the remaining text ends. Only the first
                            // matching marker kind is handled.
                            if (item.Value.Contains("[trikotnikzvezda]"))
                            {
                                propText = propText.Replace("[trikotnikzvezda]", "");
                                Size sz = TextRenderer.MeasureText(propText, SystemFonts.MessageBoxFont);
                                g.DrawImage(Resources.trikotnikzvezda, new Point(tr.X + sz.Width, tr.Y));
                            }
                            else if (item.Value.Contains("[zvezdatrikotnik]"))
                            {
                                propText = propText.Replace("[zvezdatrikotnik]", "");
                                Size sz = TextRenderer.MeasureText(propText, SystemFonts.MessageBoxFont);
                                g.DrawImage(Resources.zvezdatrikotnik, new Point(tr.X + sz.Width, tr.Y));
                            }
                            Point insertLocation = new Point(tr.X, tr.Y);
							// Segments separated by ';' are drawn side by side on one line, each
							// one starting where the previous one's measured width ended.
							string[] strArray = propText.Split(';');
							foreach (string subStr in strArray)
							{
                                string txt = subStr;
                                bool skipDefaultFormating = false;
								Color colorID = SystemColors.ControlText;
								
								// Tags are checked in the order red, yellow, green. Only the first
								// match is removed, and that segment is drawn bold in Red, Orange
								// or Green.
								if (txt.Contains("[red]") == true)
								{
									txt = txt.Replace("[red]", "");
									colorID = Color.Red;
									skipDefaultFormating = true;
								}
								else if (txt.Contains("[yellow]") == true)
								{
									txt = txt.Replace("[yellow]", "");
                                    colorID = Color.Orange;
									skipDefaultFormating = true;
								}
								else if (txt.Contains("[green]") == true)
								{
									txt = txt.Replace("[green]", "");
									colorID = Color.Green;
                                    skipDefaultFormating = true;
                                }
                                if (skipDefaultFormating)
                                {
                                    using (Font selectFont = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold))
                                    {
                                        // Measured without padding so the next segment starts
                                        // right after this one.
                                        Size sz = TextRenderer.MeasureText(txt, selectFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding);
                                        TextRenderer.DrawText(g, txt, selectFont, insertLocation, colorID, TextFormatFlags.PreserveGraphicsTranslateTransform);
                                        insertLocation.X += sz.Width;
                                    }
                                }
                                else
                                {
                                    Size sz = TextRenderer.MeasureText(txt, SystemFonts.MessageBoxFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding);
                                    TextRenderer.DrawText(g, txt, SystemFonts.MessageBoxFont, insertLocation, colorID, TextFormatFlags.PreserveGraphicsTranslateTransform);
                                    insertLocation.X += sz.Width;
                                }
                            }
							// Each item takes exactly one text line plus 2px, however many
							// segments it has.
							tr.Offset(0, SystemFonts.MessageBoxFont.Height + 2);
						}
					}
				}
				// Removes the item indent, then outlines the group from its saved top edge down to
				// the current cursor.
				tr.Offset(-Dis, 0);
				g.DrawRectangle(SystemPens.Highlight, new Rectangle(tr2.X, tr2.Y, textBoxWidth, tr.Y - tr2.Y));
			}

			// Don't forget auto-scrolling
			Size maxSize = new Size(textBoxWidth, tr.Y - ClientRectangle.Y + 20);

			if (maxSize != AutoScrollMinSize)
			{ 
				AutoScrollMinSize = maxSize;
			}
		}

        #endregion

        #region TextBox interaction

        /// <summary>
        /// Escape ends any open edit and discards its text. Enter in the title clears
        /// ActiveControl, so tbTitle loses focus and its Leave handler keeps the text. Enter is not
        /// handled for the multiline description.
        /// </summary>
        private void tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				if (tbDescription.Visible == true)
				{
					CommitDescriptionEdits(false);
				}
				if (tbTitle.Visible == true)
				{
					CommitTitleEdits(false);
				}
			}

			if (e.KeyChar == (char)Keys.Enter && sender == tbTitle)
			{
				ActiveControl = null;
			}
		}

		private void tb_VisibleChanged(object sender, EventArgs e)
		{
			// Repaints because the layout differs depending on whether a box is visible.
			Invalidate();
		}

		private void tbDescription_Leave(object sender, EventArgs e)
		{
			CommitDescriptionEdits();
		}

		private void tbTitle_Leave(object sender, EventArgs e)
		{
			CommitTitleEdits();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// First ends any open edit and keeps its text, then hit-tests the click to open a new one.
		/// The description area is checked before the title area.
		/// </summary>
		private void RecordInfoPanel_MouseDown(object sender, MouseEventArgs e)
		{
			if (tbDescription.Visible == true)
			{
				CommitDescriptionEdits(true);
			}
			else if (tbTitle.Visible == true)
		{
				CommitTitleEdits(true);
			}

			// Uses the current pointer position instead of e and shifts it into the same content
			// coordinates that OnPaint used for the hit areas.
			Point pos = PointToClient(Control.MousePosition);
			pos.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);

			if (_descRectangle.Contains(pos))
			{
				tbDescription.Text = _recordInfo.CustomDescription;
				tbDescription.Enabled = true;
				tbDescription.Visible = true;
				CommandManager.Execute(new TextBoxVisibleCommand(tbDescription));
				OnStartedEditing();
				tbDescription.Focus();
			}
			else if (_titleRectangle.Contains(pos))
			{
				tbTitle.Text = _recordInfo.Name;
				tbTitle.Enabled = true;
				tbTitle.Visible = true;
				// Selects the whole title so that typing replaces it.
				tbTitle.SelectionStart = 0;
				tbTitle.SelectionLength = tbTitle.Text.Length;
				CommandManager.Execute(new TextBoxVisibleCommand(tbTitle));
				OnStartedEditing();
				tbTitle.Focus();
			}
		}

		/// <summary>
		/// Ends a title edit. With assignNewValue false, the typed text is discarded and the Name
		/// is left unchanged.
		/// </summary>
		private void CommitTitleEdits(bool assignNewValue = true)
		{
			if (_commitTitleInProgress == true)
			{
				return;
			}
			try
			{
				_commitTitleInProgress = true;
				// Read before hiding, because hiding the box can re-enter through Leave.
				string newTextValue = tbTitle.Text;
				tbTitle.Visible = false;
				tbTitle.Enabled = false;
				CommandManager.ValidateUndoStack();
				if (assignNewValue == true)
				{
					// The rename goes through the command manager as a PropertyChangeCommand on
					// "Name" rather than being set directly.
					CommandManager.Execute(new PropertyChangeCommand(_recordInfo, "Name", Localization.GetString("CommandChangeRecordName"), newTextValue));
				}
				ActiveControl = null;
				// StartedEditing is raised here when an edit ends, as well as when one starts.
				OnStartedEditing();			
			}
			finally
			{
				_commitTitleInProgress = false;
			}
		}

		/// <summary>
		/// Same steps as CommitTitleEdits, applied to tbDescription and the "CustomDescription"
		/// property.
		/// </summary>
		private void CommitDescriptionEdits(bool assignNewValue = true)
		{
			if (_commitDescInProgress == true)
			{
				return;
			}
			try
			{
				_commitDescInProgress = true;
				string newTextValue = tbDescription.Text;
				tbDescription.Visible = false;
				tbDescription.Enabled = false;
				CommandManager.ValidateUndoStack();
				if (assignNewValue == true)
				{
					CommandManager.Execute(new PropertyChangeCommand(_recordInfo, "CustomDescription", Localization.GetString("CommandChangeDescription"), newTextValue));
				}
				ActiveControl = null;
				OnStartedEditing();			
			}
			finally
			{
				_commitDescInProgress = false;
			}
		}

		#endregion

		/// <summary>
		/// Indicates that edit process has been started.
		/// </summary>
		public event EventHandler StartedEditing;

		/// <summary>
		/// OnStartedEditing event.
		/// </summary>
		protected void OnStartedEditing()
		{
			// Raised with null EventArgs, so handlers must not read e.
			StartedEditing?.Invoke(this, null);
		}

		#region Private members

		/// <summary>
		/// Ignores e and reads Control.MousePosition, which lets MouseLeave pass null. Only an area
		/// whose hover state changed is repainted, shifted back to client coordinates by adding
		/// AutoScrollPosition.
		/// </summary>
		private void RecordInfoPanel_MouseMove(object sender, MouseEventArgs e)
		{
			Point pos = PointToClient(Control.MousePosition);
			pos.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
			bool titleHovered = _titleRectangle.Contains(pos);
			bool descHovered = _descRectangle.Contains(pos);
			if (titleHovered != _titleRectHovered)
			{
				Invalidate(new Rectangle(_titleRectangle.X + AutoScrollPosition.X, _titleRectangle.Y + AutoScrollPosition.Y, _titleRectangle.Width, _titleRectangle.Height));
			}
			if (descHovered != _descRectHovered)
			{
				Invalidate(new Rectangle(_descRectangle.X + AutoScrollPosition.X, _descRectangle.Y + AutoScrollPosition.Y, _descRectangle.Width, _descRectangle.Height));
			}
			_titleRectHovered = titleHovered;
			_descRectHovered = descHovered;
			
			if (_titleRectHovered == true || _descRectHovered == true)
			{
				Cursor = Cursors.Hand;
			}
			else
			{
				Cursor = Cursors.Default;
			}
		}

		private void RecordInfoPanel_MouseLeave(object sender, EventArgs e)
		{
			// Recomputes hover from the current pointer, which clears both highlights and the hand
			// cursor once the pointer is outside both areas.
			RecordInfoPanel_MouseMove(sender, null);
		}

        /// <summary>
        /// Creates the two boxes and wires their events. OnPaint overrides their Top, Left and
        /// Width on every paint, so the locations and widths set here are only starting values.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(14, 78);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescription.Size = new System.Drawing.Size(622, 106);
            this.tbDescription.TabIndex = 0;
            this.tbDescription.VisibleChanged += new System.EventHandler(this.tb_VisibleChanged);
            this.tbDescription.Leave += new System.EventHandler(this.tbDescription_Leave);
            this.tbDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_KeyPress);
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(14, 29);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(622, 20);
            this.tbTitle.TabIndex = 1;
            this.tbTitle.VisibleChanged += new System.EventHandler(this.tb_VisibleChanged);
            this.tbTitle.Leave += new System.EventHandler(this.tbTitle_Leave);
            this.tbTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_KeyPress);
            // 
            // RecordInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.tbDescription);
            this.Name = "RecordInfoPanel";
            this.Size = new System.Drawing.Size(650, 495);
            this.MouseLeave += new System.EventHandler(this.RecordInfoPanel_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RecordInfoPanel_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecordInfoPanel_MouseDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion

		#endregion
	}
}
