/*
 * Three owner-drawn WinForms controls that show entries of an ICommandCollection and hand all
 * measuring and painting to the collection's Painter. CommandMenuItem builds menus recursively
 * from a command's SubCommands, optionally laid out as a grid of columns, and sends clicks either
 * to PushCommand or to a supplied handler. CommandComboBox stores command indexes as its items and
 * fills them from a run of consecutive commands, optionally filtered by a selector command's
 * sub-command list. CommandDropDown paints one command like a combo box and, on mouse press,
 * pushes that command as a menu whose chosen ID it records and announces through selectedChanged.
 */
namespace DravoTec.WinForms
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.CompilerServices;
	using System.Security;
	using System.Windows.Forms;
	using DravoTec.WinForms.Internal;
	using DravoTec.WinForms.Adornments;


	/// <summary>
	/// A menu item bound to one command index; the CommandItemState is shared by all siblings built
	/// in one BuildMenuItems pass and supplies style, paint flags and click handler.
	/// </summary>
	internal sealed class CommandMenuItem : MenuItem
	{
		private ICommand command;
		private int commandIndex;
		private CommandItemState state;
		/// <summary>
		/// A nonzero value adds CommandPaintFlags.IndentText when this item is drawn or measured.
		/// </summary>
		private int indentLevel;

		internal CommandMenuItem(ICommandCollection commands, CommandItemState state, ICommand command, int id)
		{
			this.state = state;
			OwnerDraw = true;
			// Mono measures an owner-drawn item only when a MeasureItem handler is attached;
			// OnMeasureItem does the measuring.
			MeasureItem += delegate { };
			// An id of -1 marks a filler cell of a grid beyond the last sub-command, so the item
			// has no command and is disabled.
			if (id == -1)
			{
				this.commandIndex = -1;
				Enabled = false;
				return;
			}
			// In a virtual list, id is a position within the state's own command, so every such
			// item shares that one command.
			if ((state.Style & CommandStyles.VirtualList) != 0)
			{
				this.commandIndex = id;
				this.command = state.Command;
				return;
			}
			// A null command means id is a command ID and must be resolved to an index;
			// BuildMenuItems passes null for a SmartList child, so that child's ID is resolved
			// here.
			if (command == null)
			{
				this.commandIndex = commands.GetCommandIndexFromID(id);
				this.command = commands.GetCommandFromIndex(this.commandIndex);
			}
			else
			{
				this.commandIndex = id;
				this.command = command;
			}
			Enabled = this.command.Enabled;
			// A command with a nonempty SubCommands list gets a nested submenu built recursively
			// with the same handler settings.
			ISubCommandList subCommands = this.command.SubCommands;
			if (subCommands == null)
				return;
			if (subCommands.Count == 0)
				return;
			BuildMenuItems(commands, this.command, this, state.Handler, state.IsExternal, state.ExternalHandler, state.UIObject);
		}

		/// <summary>
		/// Adds one CommandMenuItem per sub-command of parent to menu. With PreferImage the items
		/// form a rows × columns grid and each column starts with a Break; otherwise they form one
		/// column of count rows.
		/// </summary>
		internal static void BuildMenuItems(ICommandCollection commands, ICommand parent, Menu menu, CommandEventHandler handler, bool isExternal, CommandEventHandler externalHandler, IUIObject uiObject)
		{
			Menu.MenuItemCollection menuItemCollection = menu.MenuItems;
			CommandItemState state = new CommandItemState(commands, parent, handler, isExternal, externalHandler, uiObject);
			int indent = 0;
			ISubCommandList subCommands = state.Command.SubCommands;
			int count = subCommands.Count;
			bool transposed = ((state.Style & CommandStyles.Transposed) != 0);
			bool multiColumn;
			int rows;
			int columns;
			if ((state.Style & CommandStyles.PreferImage) != 0)
			{
				CommandsEventArgs args = new CommandsEventArgs(state.Command.ID, -1);
				args.nNotify = CommandEventNotify.Measure;
				if (externalHandler != null)
				{
					externalHandler(null, args);
				}
				// A size returned by the external handler's Measure notification gives rows in
				// Width and columns in Height; if none is returned, both are derived from count.
				if (!args.size.IsEmpty)
				{
					rows = args.size.Width;
					columns = args.size.Height;
				}
				else
				{
					GeometryHelper.IntegerSqrtBounds(count, out rows, out columns);
				}
				multiColumn = true;
			}
			else
			{
				multiColumn = false;
				rows = count;
				columns = 1;
			}
			int row = 0;
			int column = 0;
			// The grid can have more cells than sub-commands; the extra cells get id -1 and become
			// disabled fillers.
			int total = rows * columns;
			for (int position = 0; position < total; position++)
			{
				int subIndex;
				// Position walks down each column, so transposed reads sub-commands row by row:
				// with 2 rows and 3 columns, positions 0..5 give subIndex 0, 3, 1, 4, 2, 5.
				if (transposed)
				{
					subIndex = row * columns + column;
				}
				else
				{
					subIndex = position;
				}
				int id;
				if (subIndex < count)
				{
					id = subCommands[subIndex];
				}
				else
				{
					id = -1;
				}
				Command command = null;
				int itemIndex = id;
				if (id != -1 && (state.Style & CommandStyles.VirtualList) == 0)
				{
					itemIndex = commands.GetCommandIndexFromID(id);
					command = commands.GetCommandFromIndex(itemIndex);
					// A SmartList command with exactly one sub-command is replaced by that child,
					// whose ID the constructor then resolves.
					if ((command.Style & CommandStyles.SmartList) != 0 && command.SubCommands.Count == 1)
					{
						itemIndex = command.SubCommands[0];
						command = null;
					}
				}
				CommandMenuItem item = new CommandMenuItem(commands, state, command, itemIndex);
				item.indentLevel = indent;
				// Break on row 0 starts a new menu column.
				if (multiColumn && row == 0)
				{
					item.Break = true;
				}
				menuItemCollection.Add(item);
				row++;
				if (row == rows)
				{
					row = 0;
					column++;
				}
			}
		}

		internal static void SyncPainterStyle(ICommandCollection commands, CommandStyles style)
		{
			commands.Painter.SyncSystem(true, style);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			CommandPaintFlags paintFlags = this.state.PaintFlags;
			if (this.indentLevel != 0)
			{
				paintFlags |= CommandPaintFlags.IndentText;
			}
			this.state.Commands.Painter.OnDrawItem(this.state.Commands, PersistenceHelper.CreateDrawItemArgs(e, null, this.commandIndex), paintFlags, this.command, this.commandIndex);
		}

		/// <summary>
		/// When the state is owner-drawn, measuring uses the state's command and Id instead of this
		/// item's own; only OnMeasureItem calls this.
		/// </summary>
		private void GetTarget(out ICommand command, out int index)
		{
			if (this.state.IsOwnerDraw)
			{
				command = this.state.Command;
				index = this.state.Id;
			}
			else
			{
				command = this.command;
				index = this.commandIndex;
			}
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			CommandPaintFlags paintFlags;
			ICommand command;
			int commandIndex;
			MeasureItemCmdEventArgs measureArgs;
			this.GetTarget(out command, out commandIndex);
			measureArgs = PersistenceHelper.CreateMeasureItemArgs(e, null, commandIndex, e.Index);
			paintFlags = this.state.PaintFlags;
			if (this.indentLevel != 0)
			{
				paintFlags |= CommandPaintFlags.IndentText;
			}
			this.state.Commands.Painter.OnMeasureItem(this.state.Commands, measureArgs, paintFlags, command, commandIndex);
			// The painter's measured size is copied back so the menu reserves that space for the
			// item.
			e.ItemWidth = measureArgs.ItemWidth;
			e.ItemHeight = measureArgs.ItemHeight;
		}

		protected override void OnClick(EventArgs e)
		{
			CommandsEventArgs args;
			object source;
			int index;
			// For virtual lists the position is pushed negated, so position 3 is pushed as -3.
			if ((this.state.Style & CommandStyles.VirtualList) != 0)
			{
				index = -this.commandIndex;
			}
			else
			{
				index = this.commandIndex;
			}
			// Without a handler the collection handles the click itself.
			if (this.state.Handler == null)
			{
				this.state.Commands.PushCommand(null, index, this.command, true, this.state.UIObject);
				return;
			}
			// An internal handler receives the command ID and the unnegated index directly, with a
			// null source.
			if (!this.state.IsExternal)
			{
				args = new CommandsEventArgs(null, this.command.ID, this.commandIndex, -1, -1);
				source = null;
			}
			else
			{
				int subIndex;
				// For an external handler the push is processed first; a command with sub-commands
				// reports its ID with the result, otherwise the result with the sub-index, and the
				// sender is the control that opened the context menu.
				int result = this.state.Commands.ProcessPush(this, index, this.command, out subIndex);
				ISubCommandList subCommands = this.command.SubCommands;
				if (subCommands != null && subCommands.Count != 0)
				{
					args = new CommandsEventArgs(this.command.ID, result);
				}
				else
				{
					args = new CommandsEventArgs(result, subIndex);
				}
				source = base.GetContextMenu().SourceControl;
			}
			args.uiObject = this.state.UIObject;
			this.state.Handler(source, args);
		}
	}

	/// <summary>
	/// Combo box whose items are int command indexes, drawn with fixed item height by the
	/// collection's painter.
	/// </summary>
	internal sealed class CommandComboBox : ComboBox
	{
		private ICommandCollection commands;

		public CommandComboBox(ICommandCollection commands)
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			this.commands = commands;
		}

		/// <summary>
		/// Reads commands from startIndex onward. With maxCount -1 it keeps reading through one
		/// group, stopping at a null command, a command without the Group style, or a second
		/// GroupHead; otherwise it reads exactly maxCount commands. Each checked command added
		/// becomes the selection, so the last one wins.
		/// </summary>
		public void PopulateItems(int selectorIndex, int startIndex, int maxCount)
		{
			ComboBox.ObjectCollection items = Items;
			ISubCommandList subCommands = null;
			if (selectorIndex != -1)
			{
				Command selector = this.commands.GetCommandFromIndex(selectorIndex);
				// The filter applies only if the selector command has the Selector style and
				// passes the State bit test.
				if ((selector.Style & CommandStyles.Selector) != 0 && ((int)((ICommand)selector).State & 32) != 0)
				{
					subCommands = selector.SubCommands;
				}
			}
			int added = 0;
			int itemCount = 0;
			while (true)
			{
				Command command = this.commands.GetCommandFromIndex(startIndex);
				if (maxCount == -1)
				{
					if (command == null)
						break;
					if ((command.Style & CommandStyles.Group) == 0)
						break;
					// The GroupHead test is skipped for the first command, so a run may begin at
					// its own head.
					if ((command.Style & CommandStyles.GroupHead) == CommandStyles.GroupHead && itemCount != 0)
						break;
				}
				bool include;
				if (subCommands == null)
				{
					include = true;
				}
				else
				{
					include = false;
					int id = command.ID;
					foreach (int subId in subCommands)
					{
						if (subId == id)
						{
							include = true;
							break;
						}
					}
				}
				if (include)
				{
					added = items.Add(startIndex);
					if (command.Checked)
					{
						this.SelectedIndex = added;
					}
				}
				startIndex++;
				itemCount++;
				if (maxCount != -1 && itemCount >= maxCount)
					break;
			}
			// Sub-commands of the selector that lay outside the scanned run are appended at the
			// end, skipping indexes already present.
			if (subCommands == null)
				return;
			foreach (int id in subCommands)
			{
				int index = this.commands.GetCommandIndexFromID(id);
				if (items.Contains(index))
				{
					continue;
				}
				Command command = this.commands.GetCommandFromIndex(index);
				added = items.Add(index);
				if (command.Checked)
				{
					this.SelectedIndex = added;
				}
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			int index = e.Index;
			// WinForms passes index -1 when there is no item to draw, so nothing is painted.
			if (index == -1)
			{
				return;
			}
			int commandIndex = (int)this.Items[index];
			Command command = this.commands.GetCommandFromIndex(commandIndex);
			CommandPaintFlags paintFlags = CommandPaintFlags.List | CommandPaintFlags.NoSelector | CommandPaintFlags.NoCheck | CommandPaintFlags.Text | CommandPaintFlags.Combo;
			// The ComboEdit flag marks drawing of the edit portion rather than the drop-down list.
			if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.None)
			{
				paintFlags |= CommandPaintFlags.ComboEdit;
			}
			this.commands.Painter.OnDrawItem(this.commands, PersistenceHelper.CreateDrawItemArgs(e, null, commandIndex), paintFlags, command, commandIndex);
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			int index = e.Index;
			if (index != -1)
			{
				int commandIndex = (int)this.Items[index];
				Command commandFromIndex = this.commands.GetCommandFromIndex(commandIndex);
				this.commands.Painter.OnMeasureItem(this.commands, PersistenceHelper.CreateMeasureItemArgs(e, null, commandIndex, e.Index), CommandPaintFlags.List | CommandPaintFlags.NoSelector | CommandPaintFlags.NoCheck | CommandPaintFlags.Text, commandFromIndex, commandIndex);
			}
		}
	}

	/// <summary>
	/// Button-like control showing one command, its current selection and a drop-down frame;
	/// selection changes are reported through selectedChanged.
	/// </summary>
	internal sealed class CommandDropDown : Control
	{
		private ICommandCollection commands;
		private ICommand command;
		private int commandIndex;
		private bool dropped;
		/// <summary>
		/// Holds the ID last chosen from the menu, -1 until something is chosen.
		/// </summary>
		private int selectedId;
		private int groupIndex;
		private EventHandler selectedChanged;

		public CommandDropDown(ICommandCollection commands, int commandIndex, int groupIndex)
		{
			this.commands = commands;
			this.command = commands.GetCommandFromIndex(commandIndex);
			this.commandIndex = commandIndex;
			this.selectedId = -1;
			this.groupIndex = groupIndex;
		}

		/// <summary>
		/// Draws the frame, then lets the painter render the command in the area it returns,
		/// narrowed by one pixel and inset one pixel on every side; focus switches the highlight on
		/// and disabling swaps the window background for the control color.
		/// </summary>
		private void DrawControl(Graphics graphics)
		{
			Rectangle rect = ClientRectangle;
			Rectangle r = PersistenceHelper.DrawDropDownFrame(graphics, rect, Enabled);
			HiliteFlags flags = HiliteFlags.Off;
			if (Focused)
			{
				flags = HiliteFlags.On;
			}
			CommandPaint cp = new CommandPaint
			{
				brushBack = Enabled ? SystemBrushes.Window : SystemBrushes.Control
			};
			r.Width--;
			r.Inflate(-1, -1);
			IGraphicsEx graphicsEx = new GraphicsEx(graphics);
			this.commands.Painter.Paint(this.commands, graphicsEx, ref r, CommandPaintFlags.NoSelector | CommandPaintFlags.NoListSel | CommandPaintFlags.ComboEdit | CommandPaintFlags.Combo, this.command, flags, ref cp, this.selectedId, this.groupIndex);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			this.DrawControl(e.Graphics);
		}

		/// <summary>
		/// Menu callback: stores the chosen ID, repaints at once and then raises selectedChanged.
		/// </summary>
		private void OnCommand(object sender, CommandsEventArgs e)
		{
			this.selectedId = e.nID;
			base.Refresh();
			this.RaiseSelectedChanged(EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Each mouse press toggles the state; the flag is cleared again once the menu closes.
			this.dropped = !this.dropped;
			// A second press while the flag is still set only clears it and opens no menu.
			if (!this.dropped)
			{
				return;
			}
			// A SecurityException from Focus is swallowed so the menu still opens.
			try
			{
				base.Focus();
			}
			catch (SecurityException)
			{
			}
			// The menu is anchored at the control's bottom-left corner, and OnCommand receives the
			// choice.
			this.commands.PushCommand(this, this.commandIndex, this.command, new Point(0, ClientSize.Height), new CommandEventHandler(this.OnCommand), CommandMenuFlags.Default);
			this.dropped = false;
		}

		/// <summary>
		/// Paints outside a Paint event so the focus highlight updates immediately; the Graphics is
		/// disposed afterwards.
		/// </summary>
		private void Redraw()
		{
			Graphics g = CreateGraphics();
			this.DrawControl(g);
			g.Dispose();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			this.Redraw();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			this.Redraw();
		}

		public int SelectedId()
		{
			return this.selectedId;
		}

		public int GroupIndex()
		{
			return this.groupIndex;
		}

		/// <summary>
		/// Synchronized locks on the instance while the delegate list is changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void AddSelectedChanged(EventHandler value)
		{
			this.selectedChanged += value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void RemoveSelectedChanged(EventHandler value)
		{
			this.selectedChanged -= value;
		}

		/// <summary>
		/// Listeners receive this control as sender.
		/// </summary>
		internal void RaiseSelectedChanged(EventArgs e)
		{
			if (this.selectedChanged != null)
			{
				this.selectedChanged(this, e);
			}
		}
	}
}
