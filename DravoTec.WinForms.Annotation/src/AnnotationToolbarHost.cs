/*
 * Builds the annotation toolbar and its command collection, sends toolbar and menu commands to the
 * annotation list, and keeps each command's enabled, checked and selected state in step with the
 * current selection. The constructor creates the commands and a hidden toolbar. SerializeState may
 * swap in a restored toolbar on load. AttachToContainer docks the bar in a container, and
 * DetachFromContainer undoes that along with the menu entry added by AddToolBarCommand. OnCommand
 * first offers each command to the host through RaiseCommandEvent, then applies it. The draw and
 * measure callbacks paint the palette and line-style dropdowns. The container field is null until
 * AttachToContainer runs, and DrawColorSwatch and ShowContextMenu read it directly, so they depend
 * on that call having happened.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;


namespace DravoTec.WinForms.Annotation
{

	internal class AnnotationToolbarHost
	{
		private ToolBar toolBar;
		private CommandCollection commands;
		private Annotations annotations;

		private IContainerX container;

		private int toolbarCommandId;

		/// <summary>
		/// The index in this array is the sub-index of the first command. OnCommand maps sub-index
		/// 0 to null, meaning no shape type, and 1 to 8 to a shape class. UpdateCommandStates maps
		/// the list's current type back to command 25856 plus its index, so AnnotationArrow at
		/// index 3 checks command 25859. The order must stay matched to the command resources.
		/// </summary>
		private Type[] objectTypes = new Type[] {null, typeof(AnnotationRectangle), typeof(AnnotationCircle), typeof(AnnotationArrow), typeof(AnnotationArc), typeof(AnnotationPicture), typeof(AnnotationText), typeof(AnnotationBalloon), typeof(AnnotationPolygon)};

		public AnnotationToolbarHost(Annotations annotations)
		{
			this.annotations = annotations;
			// Runs while container is still null, so InitCommands passes a null link host here.
			CreateToolBar();
			this.toolbarCommandId = 0;
		}

		internal ToolBar GetToolBar()
		{
			return toolBar;
		}

		internal CommandCollection GetCommandCollection()
		{
			return commands;
		}

		/// <summary>
		/// The same call both writes and reads the toolbar, and its return value replaces the
		/// field. When saving, or when nothing was restored, nothing more is done. A restored
		/// toolbar without items takes over its own command collection. That collection is
		/// initialized again unless bit 1 of the persist flags is set and the collection is the one
		/// already held. The toolbar items are then rebuilt.
		/// </summary>
		internal void SerializeState(bool saving, IPersistBase persist)
		{
			this.toolBar = (ToolBar)persist.Serialize("ToolBar", this.toolBar, null, 0);
			if (saving || this.toolBar == null)
			{
				return;
			}

			if (!((IToolBar)this.toolBar).HasItems)
			{
				CommandCollection previous = this.commands;
				this.commands = this.toolBar.Commands;
				if (this.commands != null)
				{
					if ((((int)persist.Flags & 1) == 0) || (previous != this.commands))
					{
						this.InitCommands();
					}
				}
				this.InitToolBarItems();
			}

			// A toolbar restored on load is a different object, so the visibility handler is
			// hooked onto it here.
			this.toolBar.VisibleChanged += new EventHandler(this.OnToolBarVisibleChanged);
		}

		internal void DetachAndDispose()
		{
			// Detaching first removes the menu entry and the bar from the container before the
			// commands they reference are disposed.
			this.DetachFromContainer();
			if (this.commands != null)
			{
				this.commands.Dispose();
			}
		}

		/// <summary>
		/// Commands must exist and be initialized before the toolbar items are built from their
		/// IDs. The bar starts hidden until the user shows it.
		/// </summary>
		private void CreateToolBar()
		{
			this.commands = new CommandCollection();
			this.InitCommands();
			this.toolBar = new ToolBar();
			((IToolBar)this.toolBar).Commands = this.commands;
			this.InitToolBarItems();
			this.toolBar.Visible = false;
			this.toolBar.VisibleChanged += new EventHandler(this.OnToolBarVisibleChanged);
		}

		private void OnToolBarVisibleChanged(object sender, EventArgs e)
		{
			// Showing the toolbar turns the annotation UI on, but hiding it does not turn the UI
			// off.
			if (this.toolBar.Visible)
			{
				this.annotations.EnableUI = true;
			}
		}

		/// <summary>
		/// Loads the command definitions from the "Commands" resource set and routes every command
		/// event to OnCommand. Drawing and measuring are routed to the owner-draw handlers below.
		/// </summary>
		private void InitCommands()
		{
			((ICommandCollection)this.commands).CommandEvent += new CommandEventHandler(this.OnCommand);
			ResourceSet resources = this.annotations.LoadResourceSet("Commands", null);
			ICommandCollection commandCollection = this.commands;
			commandCollection.Init(resources, 16, 25856, 26112, 26111, this.container as ILinkHost);
			commandCollection.DrawItem += new DrawItemCmdEventHandler(this.OnDrawItem);
			commandCollection.MeasureItem += new MeasureItemCmdEventHandler(this.OnMeasureItem);
			commandCollection.Interactive = false;
		}

		private void InitToolBarItems()
		{
			((IToolBar)this.toolBar).Init(new int[] { 25856, 25857, 25858, 25859, 25860, 25861, 25862, 25863, 25864, -1, 25865, 25866, -1, 25868, 25869, -1, 25870, 25871, -1, 25872, 25873, -1, 25874, 25875, 25876, 25877 });
		}

		/// <summary>
		/// Adds a single checkable command to the host's collection that shows or hides the
		/// toolbar, and places it under parent command 29478. A nonzero toolbarCommandId records
		/// that this was done, and AttachToContainer and DetachFromContainer rely on it.
		/// </summary>
		internal void AddToolBarCommand(CommandCollection target)
		{
			ICommandCollection commandCollection = target;
			this.toolbarCommandId = commandCollection.ReserveCommands(1);
			Command command = new Command(this.toolbarCommandId);
			target.Add(command);
			command.Text = this.annotations.GetResourceString("Toolbar");
			command.Style = (CommandStyles)1;
			command.ImageIndex = -1;
			// The check mark starts out matching the toolbar's current visibility.
			command.Checked = this.toolBar.Visible;
			Command parent = target[29478];
			parent.SubCommands.Add(this.toolbarCommandId);
			commandCollection.CommandEvent += new CommandEventHandler(this.OnToolBarCommand);
		}

		/// <summary>
		/// When the command collection reports delayed initialization, the bar is told before it is
		/// added to the container. The container passed here should own the collection given to
		/// AddToolBarCommand, because the reserved ID is looked up in target.Commands.
		/// </summary>
		internal void AttachToContainer(IContainerX target)
		{
			if (((ICommandCollection)this.commands).DelayedInit(true))
			{
				((IDockableBar)this.toolBar).BarEvent((BarEvent)2, null);
			}

			this.container = target;
			this.container.AddBar((IDockableBar)this.toolBar, false);

			if (this.toolbarCommandId != 0)
			{
				target.Commands[this.toolbarCommandId].Checked = this.toolBar.Visible;
			}

			// Sets the command states as soon as the bar is hosted.
			this.UpdateCommandStates();
		}

		internal void DetachFromContainer()
		{
			// Returns at once when not attached, so repeated calls change nothing.
			if (this.container == null)
			{
				return;
			}

			CommandCollection containerCommands = this.container.Commands;
			ICommandCollection commandCollection = containerCommands;
			bool ignoreDirty = commandCollection.IgnoreDirty;
			// IgnoreDirty is switched on while the menu entry and bar are removed, and then set
			// back to its saved value.
			commandCollection.IgnoreDirty = true;
			Command parent = containerCommands[29478];
			int index = parent.SubCommands.IndexOf(this.toolbarCommandId);
			if (index >= 0)
			{
				parent.SubCommands.RemoveAt(index);
			}

			this.container.RemoveBar((IDockableBar)this.toolBar);
			commandCollection.IgnoreDirty = ignoreDirty;
			this.container = null;
			commandCollection.CommandEvent -= new CommandEventHandler(this.OnToolBarCommand);
			// Clearing the ID stops AttachToContainer from syncing a check mark for a command that
			// no longer exists.
			this.toolbarCommandId = 0;
		}

		internal void OnToolBarCommand(object sender, CommandsEventArgs e)
		{
			if (e.nNotify != 0)
			{
				return;
			}
			if (e.nID != this.toolbarCommandId)
			{
				return;
			}
			// Only a real invocation (nNotify 0) of this object's reserved ID toggles the bar.
			this.toolBar.Visible = !this.toolBar.Visible;
		}


		/// <summary>
		/// A true return tells OnCommand to go on with its own handling. Notifications (nonzero
		/// nNotify) are not raised and always go on.
		/// </summary>
		private bool RaiseCommandEvent(CommandsEventArgs e)
		{
			if (e.nNotify != 0)
			{
				return true;
			}

			// For a dropdown the sub-index is added to the base ID. For example, nID 25856 with
			// nID2 3 gives 25859. A zero sub-index leaves the base ID as it is.
			int id = e.nID;
			if (e.nID2 > 0)
			{
				id += e.nID2;
			}

			AnnotationCommandEventArgs args = new AnnotationCommandEventArgs(id);
			// User commands go out to the host and stop further handling here. Internal commands
			// proceed unless a handler sets args.Handled.
			if (e.nID < 25856)
			{
				this.annotations.OnUserCommand(args);
				return false;
			}

			this.annotations.OnInternalCommand(args);
			return !args.Handled;
		}

		private void OnCommand(object sender, CommandsEventArgs e)
		{
			// A null sender skips the host event, so calls made from inside the class apply
			// directly.
			if (sender != null && !this.RaiseCommandEvent(e))
			{
				return;
			}

			switch ((AnnCommandID)e.nID)
			{
				case AnnCommandID.FirstCommand:
					// nID2 is used as an index into objectTypes, so it must fall between 0 and 8.
					this.annotations.List.AnnotationType = this.objectTypes[e.nID2];
					return;

				case AnnCommandID.FillColor:
				case AnnCommandID.BorderColor:
					if (e.nNotify == 0)
					{
						// The flag is true only for command 25865, which UpdateCommandStates also
						// syncs to the fill color.
						this.annotations.List.ApplyPaletteColor(e.nID2, e.nID == 25865);
					}
					return;

				case AnnCommandID.Cut:
					this.annotations.List.CopyToClipboard();
					this.annotations.List.DeleteSelected();
					this.annotations.OnSelectionDeleted();
					this.UpdateCommandStates();
					return;

				case AnnCommandID.Copy:
					this.annotations.List.CopyToClipboard();
					this.UpdateCommandStates();
					this.UpdatePasteState();
					return;

				case AnnCommandID.Paste:
					// The clipboard is checked again right before pasting, and the result also
					// refreshes the paste command's enabled state.
					if (!this.UpdatePasteState())
					{
						return;
					}
					this.annotations.List.PasteFromClipboard();
					this.annotations.OnSelectionChanged();
					this.UpdateCommandStates();
					return;

				case AnnCommandID.BringToFront:
					this.annotations.List.SyncSelectionOrder();
					return;

				case AnnCommandID.SendToBack:
					this.annotations.List.ReverseSelectionOrder();
					return;

				case AnnCommandID.Group:
					this.annotations.List.GroupSelected();
					this.annotations.OnSelectionChanged();
					this.UpdateCommandStates();
					return;

				case AnnCommandID.Ungroup:
					this.annotations.List.UngroupSelected();
					this.annotations.OnSelectionChanged();
					this.UpdateCommandStates();
					return;

				case AnnCommandID.FlipVertical:
					// Repainting the selection before and after the change clears the old outline
					// and shows the new one.
					this.annotations.List.ClearSelection(true);
					this.annotations.List.Selection.ApplyFlag(false, -1);
					this.annotations.List.ClearSelection(false);
					return;

				case AnnCommandID.FlipHorizontal:
					this.annotations.List.ClearSelection(true);
					this.annotations.List.Selection.ApplyFlag(true, -1);
					this.annotations.List.ClearSelection(false);
					return;

				case AnnCommandID.RotateRight:
					this.annotations.List.ClearSelection(true);
					this.annotations.List.Selection.ApplyFlagAt(true, Point.Empty);
					this.annotations.List.ClearSelection(false);
					return;

				case AnnCommandID.RotateLeft:
					this.annotations.List.ClearSelection(true);
					this.annotations.List.Selection.ApplyFlagAt(false, Point.Empty);
					this.annotations.List.ClearSelection(false);
					return;

				case AnnCommandID.Detach:
					// The sub-index is cast straight to AttachMode, so the dropdown order must
					// match that enum.
					this.annotations.List.Selection.SetAttachMode((AttachMode)e.nID2);
					return;

				case AnnCommandID.Lock:
				{
					Direction enable;
					// Lock toggles. If it is currently checked, both levels are set, which unlocks.
					// Otherwise only Level2 is set, which locks. UpdateCommandStates checks Lock when
					// Level1 is clear across the selection.
					if (this.commands[25882].Checked)
					{
						enable = Direction.Level1 | Direction.Level2;
					}
					else
					{
						enable = Direction.Level2;
					}
					this.annotations.List.Selection.SetAttribute(StdAttr.Enable, 0, enable);
					this.UpdateCommandStates();
					return;
				}

				case AnnCommandID.Delete:
					this.annotations.List.DeleteSelected();
					this.annotations.OnSelectionDeleted();
					this.UpdateCommandStates();
					return;

				case AnnCommandID.BorderWidth:
					if (e.nNotify == 0)
					{
						// Sub-index 0 sets width 1. UpdateCommandStates subtracts 1 to get back to
						// the index.
						this.annotations.List.Selection.SetAttribute(StdAttr.BorderWidth, 0, (object)(e.nID2 + 1));
						this.annotations.List.ClearSelection(true);
					}
					else if (e.nNotify == (CommandEventNotify)1)
					{
						// A nonzero notify of 1 is answered with a fixed size, and nothing is
						// applied.
						e.size = new Size(5, 1);
					}
					return;

				case AnnCommandID.BorderStyle:
					if (e.nNotify == 0)
					{
						// The sub-index is used as a DashStyle value, and DrawLineSample draws the
						// same mapping.
						this.annotations.List.Selection.SetAttribute(StdAttr.BorderStyle, 0, (object)(DashStyle)e.nID2);
						this.annotations.List.ClearSelection(true);
					}
					else if (e.nNotify == (CommandEventNotify)1)
					{
						e.size = new Size(5, 1);
					}
					return;

				case AnnCommandID.ChangeFont:
					try
					{
						// Throws when nothing is selected or the first selected object is not
						// text. The empty catch turns those cases into a silent no-op.
						AnnotationText text = (AnnotationText)this.annotations.List.Selection[0];
						FontDialog fontDialog = new FontDialog();
						fontDialog.ShowColor = true;
						fontDialog.Color = text.TextColor;
						fontDialog.Font = text.Font;
						if (fontDialog.ShowDialog() == DialogResult.OK)
						{
							text.Font = fontDialog.Font;
							text.TextColor = fontDialog.Color;
							text.Refresh();
						}
					}
					catch
					{
					}
					return;

				case AnnCommandID.LoadPicture:
					try
					{
						AnnotationPicture picture = (AnnotationPicture)this.annotations.List.Selection[0];
						OpenFileDialog fileDialog = new OpenFileDialog();
						fileDialog.Filter = this.annotations.GetResourceString("PictureFilter");
						if (fileDialog.ShowDialog() == DialogResult.OK)
						{
							// Refreshing before the load repaints the old area, and refreshing
							// again after it shows the new picture and size.
							picture.Refresh();
							Stream stream = fileDialog.OpenFile();
							picture.LoadFromStream(stream);
							// In mode 0 the annotation is resized to fit the loaded image.
							if (picture.Mode == 0)
							{
								picture.SizeToFit();
							}
							picture.Refresh();
						}
					}
					catch
					{
					}
					return;

				default:
					return;
			}
		}

		internal void OnMeasureItem(object sender, MeasureItemCmdEventArgs e)
		{
			AnnCommandID id = (AnnCommandID)e.Index;
			switch (id)
			{
				case AnnCommandID.BorderWidth:
				case AnnCommandID.BorderStyle:
					// Widens the two line dropdowns so the samples from DrawLineSample have room.
					e.ItemWidth = 90;
					return;
			}
		}

		internal void OnDrawItem(object sender, DrawItemCmdEventArgs e)
		{
			AnnCommandID id = (AnnCommandID)e.Index;
			switch (id)
			{
				case AnnCommandID.FillColor:
				case AnnCommandID.BorderColor:
					this.DrawColorSwatch(e, id);
					return;
				case AnnCommandID.BorderWidth:
				case AnnCommandID.BorderStyle:
					this.DrawLineSample(e, id);
					return;
			}
		}

		/// <summary>
		/// A negative sub-index draws palette entry 0. The swatch is a square as tall as the item.
		/// When state bit 4096 is set it becomes a 5-pixel strip along the bottom, so 22x22 bounds
		/// at (0,0) become (2,17,18,5). Otherwise it is inset by 3 on each side, giving
		/// (3,3,16,16).
		/// </summary>
		internal void DrawColorSwatch(DrawItemCmdEventArgs e, AnnCommandID id)
		{
			Rectangle bounds = e.Bounds;
			int subIndex = e.SubIndex;
			Color[] paletteColors = this.container.GetPaletteColors();
			Color color = paletteColors[subIndex < 0 ? 0 : subIndex];
			bounds.Width = bounds.Height;

			if (((int)e.State & 4096) != 0)
			{
				bounds.X += 2;
				bounds.Y = bounds.Bottom - 5;
				bounds.Width -= 4;
				bounds.Height = 5;
			}
			else
			{
				bounds.Inflate(-3, -3);
			}

			Brush brush = new SolidBrush(color);
			e.Graphics.FillRectangle(brush, bounds);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
			brush.Dispose();
		}

		internal void DrawLineSample(DrawItemCmdEventArgs e, AnnCommandID id)
		{
			// A negative sub-index draws nothing.
			if (e.SubIndex < 0)
			{
				return;
			}

			Rectangle rect = e.Bounds;
			if (((int)e.State & 4096) != 0)
			{
				rect.Width = rect.Height;
			}

			Pen pen;
			if (id != AnnCommandID.BorderWidth)
			{
				pen = new Pen(Color.Black, 2f);
				pen.DashStyle = (DashStyle)e.SubIndex;
			}
			else
			{
				pen = new Pen(Color.Black, (float)(e.SubIndex + 1));
			}

			// The line is centered vertically with a 2-pixel margin at each end. For example, Y 0
			// and Bottom 20 give yc 10.
			int yc = (rect.Y + rect.Bottom) / 2;
			e.Graphics.DrawLine(pen, rect.X + 2, yc, rect.Right - 2, yc);
			pen.Dispose();
		}


		/// <summary>
		/// Any failure while reading the clipboard counts as nothing to paste. The clipboard is
		/// only checked while the UI is enabled.
		/// </summary>
		private bool UpdatePasteState()
		{
			bool canPaste = false;
			try
			{
				if (this.annotations.EnableUI)
				{
					canPaste = Clipboard.GetDataObject().GetDataPresent(typeof(StreamRewinder));
				}
			}
			catch
			{
			}
			this.commands[25869].Enabled = canPaste;
			return canPaste;
		}

		internal void UpdateCommandStates()
		{
			// The check mark is set only when the list's current type appears in objectTypes.
			int typeIndex = ((System.Collections.IList)this.objectTypes).IndexOf(this.annotations.List.AnnotationType);
			if (typeIndex >= 0)
			{
				this.commands[25856 + typeIndex].Checked = true;
			}

			// Enable flags are ANDed across the selection. Any selected object without Level2
			// makes hasSelection false, which disables the selection commands below. For example,
			// flags Level1|Level2 and Level2 combine to Level2 only, so Lock is checked.
			Direction enable = Direction.Level1 | Direction.Level2;
			bool hasSelection = this.annotations.List.HasSelection();
			if (hasSelection)
			{
				foreach (AnnotationObject current in this.annotations.List.Selection)
				{
					Direction objectEnable = (Direction)current.GetAttribute(StdAttr.Enable, 0);
					enable &= objectEnable;
					if ((objectEnable & Direction.Level2) == 0)
					{
						hasSelection = false;
					}
				}
			}

			// Command 25882 (Lock) falls between these two ranges and is never disabled here.
			for (int id = 25870; id <= 25881; id++)
			{
				this.commands[id].Enabled = hasSelection;
			}
			for (int id = 25883; id <= 25888; id++)
			{
				this.commands[id].Enabled = hasSelection;
			}

			this.commands[25883].Enabled = hasSelection;
			this.commands[25867].Enabled = hasSelection;
			this.commands[25868].Enabled = hasSelection;
			// With no selection the mask stays Level1|Level2, so both color commands stay enabled.
			bool canColor = (enable & Direction.Level2) != 0;
			this.commands[25865].Enabled = canColor;
			this.commands[25866].Enabled = canColor;
			bool multiple = this.annotations.List.HasMultiSelection();

			// With no selection the dropdowns show the list's default colors, and with a single
			// selection they show that object's colors. Colors not in the palette leave the
			// current pick in place. Multiple selections skip this step.
			if (!hasSelection || !multiple)
			{
				Color fillColor;
				Color borderColor;
				if (!hasSelection)
				{
					fillColor = this.annotations.List.FillColor;
					borderColor = this.annotations.List.BorderColor;
				}
				else
				{
					AnnotationObject first = this.annotations.List.Selection[0];
					fillColor = first.Color;
					borderColor = first.Border.Color;
				}

				if (this.container != null)
				{
					Color[] paletteColors = this.container.GetPaletteColors();
					int colorIndex = Array.IndexOf<Color>(paletteColors, fillColor);
					if (colorIndex >= 0)
					{
						this.commands[25865].SubCommands.SelectedIndex = colorIndex;
					}
					colorIndex = Array.IndexOf<Color>(paletteColors, borderColor);
					if (colorIndex >= 0)
					{
						this.commands[25866].SubCommands.SelectedIndex = colorIndex;
					}
				}
			}

			if (!hasSelection)
			{
				// Without an enabled selection the method stops here, before the change
				// notification at the end.
				return;
			}

			bool isGroup = this.annotations.List.CanEditSelected();
			this.commands[25872].Enabled = multiple;
			this.commands[25873].Enabled = isGroup;
			this.commands[25872].Checked = isGroup;
			this.commands[25882].Checked = (enable & Direction.Level1) == 0;

			if (!multiple)
			{
				AnnotationObject annotationObject = this.annotations.List.Selection[0];
				int pos = (int)annotationObject.AttachedPosition;
				// AttachedPosition is counted from command 25879, so its values must stay matched
				// to that run of IDs.
				this.commands[25879 + pos].Checked = true;
				this.commands[25885].SubCommands.SelectedIndex = annotationObject.Border.Width - 1;
				this.commands[25886].SubCommands.SelectedIndex = (int)annotationObject.Border.Style;
				// The font and picture commands are enabled only for the matching annotation type,
				// and OnCommand relies on that same type in its casts.
				this.commands[25887].Enabled = annotationObject is AnnotationText;
				this.commands[25888].Enabled = annotationObject is AnnotationPicture;
			}

			((ICommandCollection)this.commands).OnCommandChange(null, -1, -1, -1, -1);
		}

		internal void ShowContextMenu(Point location, ResourceKind kind)
		{
			// Refreshes the states first so the menu shows the current selection. The container
			// must be attached because its window owns the menu.
			this.UpdateCommandStates();

			((ICommandCollection)this.commands).ShowCommandMenu(null, 28, this.container.Window, location, null, 0, null);
		}
	}
}
