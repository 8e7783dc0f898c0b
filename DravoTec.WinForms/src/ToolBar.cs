/*
 * Implements a dockable toolbar that holds an array of ToolBarItem slots, each tied to a command
 * in a shared command collection, and lays them out, paints them and turns mouse input into
 * command calls. RecalcLayout gives each item a bounds rectangle along the bar's axis; PaintItems,
 * HitTestItem and RepaintItem all read those bounds, so layout has to run again after any change
 * to the items, the docking or the client size. The mouse handlers track hot, pushed and tooltip
 * indices, where -1 means none, and OnMouseUp hands the pushed item to the collection's
 * PushCommand. OnCommandChange listens to the collection and repaints the items a change touches.
 */
using DravoTec.WinForms.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Adornments;

namespace DravoTec.WinForms
{
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), System.ComponentModel.ToolboxItem(false)]
	public sealed class ToolBar:DockableBar, DravoTec.WinForms.Internal.IDockableBarMouse, DravoTec.WinForms.Internal.IToolBar, DravoTec.WinForms.Internal.IPersistable, DravoTec.WinForms.Internal.IHitTest, System.Collections.IEnumerable, DravoTec.WinForms.Internal.IPainter, DravoTec.WinForms.Internal.IHitTestElement, IInteractiveToolBar
	{
		/// <summary>
		/// OnBarEvent returns this for ChangeDock; every other event it handles returns 0.
		/// </summary>
		const int DockChangedResult = 28;

		/// <summary>
		/// Shared source of commands, painter, font and measuring; PaintItems, AlignToolRect and
		/// RecalcLayout read it without a null check.
		/// </summary>
		DravoTec.WinForms.Internal.ICommandCollection commands;
		/// <summary>
		/// Item slots in display order; null means the bar has no items, which HasItems reports and
		/// most methods treat as nothing to do.
		/// </summary>
		ToolBarItem[] items;
		ToolBarFlags toolBarFlags;
		/// <summary>
		/// Index of the item under the cursor, or -1; cleared for disabled commands so they neither
		/// highlight nor accept a press.
		/// </summary>
		int hotIndex;
		/// <summary>
		/// Index used for tooltip text; unlike hotIndex it keeps disabled items, so they still show
		/// a tip.
		/// </summary>
		int tipIndex;
		/// <summary>
		/// Index of the item pressed by the left button, or -1; while set, the bar keeps tracking
		/// the mouse outside its display rectangle.
		/// </summary>
		int pushedIndex;
		/// <summary>
		/// Highlight state of hotIndex; UpdateHilite compares it with the old value to decide
		/// whether to repaint.
		/// </summary>
		DravoTec.WinForms.Internal.HiliteFlags hiliteFlags;
		/// <summary>
		/// The aligned first tool rectangle from the last layout; OnMouseMove tests the cross-axis
		/// against it.
		/// </summary>
		Rectangle layoutRect;
		/// <summary>
		/// Size of a space in the current font, measured in RecalcLayout; half its width becomes
		/// the text gap in GetPaintInfo.
		/// </summary>
		Size spaceSize;
		
		public ToolBar():base(DravoTec.WinForms.Internal.ElementColor.BarBackground)
		{
			// -1 marks no hot, tooltip or pushed item.
			hotIndex = -1;
			tipIndex = -1;
			pushedIndex = -1;

			Flags|= DravoTec.WinForms.Internal.BarFlags.PaintBackground|DravoTec.WinForms.Internal.BarFlags.AdornmentGrabber|DravoTec.WinForms.Internal.BarFlags.InteractiveOnly;
			Border = DockBorder.None;
			ZOrder = 10;
			AutoSize = true;
		}

		internal ToolBar(DravoTec.WinForms.Internal.IFrameAmbient ambient):this()
		{
			((DravoTec.WinForms.Internal.IRequiresFrameAmbient)this).SetAmbient(ambient);
		}
	
		public override string ToString()
		{
			return "ToolBar";
		}

		/// <summary>
		/// Hides the bar on Init when ToolBarFlags.e was set, for example by a load.
		/// </summary>
		void ApplyHiddenState()
		{
			if((toolBarFlags&ToolBarFlags.e)!=0)
			{
				Visible = false;
			}
		}

		void DravoTec.WinForms.Internal.IPersistable.Serialize(bool saving, DravoTec.WinForms.Internal.IPersistBase persist)
		{
			Serialize(saving, persist);

			// A copy takes only the base state; flags, commands and items are left as they are.
			if((persist.Flags&DravoTec.WinForms.Internal.PersFlags.Copy)!=0)
			{
				return;
			}

			toolBarFlags = (ToolBarFlags)persist.Serialize("Flags", toolBarFlags, default(ToolBarFlags));
			commands = (DravoTec.WinForms.Internal.ICommandCollection)persist.Serialize("Commands", commands, null, default(DravoTec.WinForms.Internal.ObjFlags));

			// Items are stored only while the bar is marked dirty (ToolBarFlags.c), so an
			// unchanged bar saves without an item list.
			if((toolBarFlags&ToolBarFlags.c)!=0)
			{
				items = (ToolBarItem[])persist.Serialize("Items", items, null, DravoTec.WinForms.Internal.ObjFlags.StopApplyStyle);

				// Loaded items do not know their owner, so each one is pointed back at this bar.
				if(!saving && items != null)
				{
					foreach(ToolBarItem toolBarItem in items)
					{
						toolBarItem.ToolBar = this;
					}
				}
			}

			if(!saving)
			{
				// ToolBarFlags.f marks a command in progress from OnMouseUp; a saved value would
				// block later clicks, so it is cleared on load.
				toolBarFlags&= ~ToolBarFlags.f;

				// Each load subscribes once more, so loading twice into the same collection adds a
				// second handler. A bar read without commands (a file that cannot refer to the
				// chart's) is given them by the chart afterwards.
				if(commands != null)
					commands.CommandChange += new DravoTec.WinForms.Internal.CommandEventHandler(this.OnCommandChange);

				this.RecalcLayout();
			}
		}	

		/// <summary>
		/// Yields an empty sequence rather than failing when the bar has no items.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			if(items == null) return new ToolBarItem[0].GetEnumerator();
			return items.GetEnumerator();
		}

		/// <summary>
		/// The whole bar is one hit element; single items are found by HitTestItem instead.
		/// </summary>
		DravoTec.WinForms.Internal.IHitTestElement DravoTec.WinForms.Internal.IHitTest.HitTest(int x, int y)
		{
			return this;
		}

		HitType DravoTec.WinForms.Internal.IHitTestElement.HitType
		{
			get
			{
				return HitType.ToolBar;
			}
		}

		object DravoTec.WinForms.Internal.IHitTestElement.ContextData
		{
			get
			{
				return null;
			}
		}

		void PaintItems(DravoTec.WinForms.Internal.IGraphicsEx gx, Rectangle bounds)
		{
			if(items == null)
			{
				return;
			}

			DravoTec.WinForms.Internal.CommandPaint tp;
			DravoTec.WinForms.Internal.ICommandPaint cp;
			DravoTec.WinForms.Internal.CommandPaintFlags cpf = this.GetPaintInfo(out tp);
			cp = this.commands.Painter;
			cp.SyncSystem(false, CommandStyles.None);

			// n counts every item, skipped ones too, so it stays equal to the array index that
			// hotIndex and pushedIndex use.
			int n = 0;

			foreach(ToolBarItem tbt in items)
			{
				// Empty bounds mean the item was never laid out, for example because RecalcLayout
				// returned early, and such items are not drawn.
				Rectangle d = tbt.bounds;

				if(!d.IsEmpty)
				{
					DravoTec.WinForms.Internal.HiliteFlags hilite = DravoTec.WinForms.Internal.HiliteFlags.None;

					if(n==hotIndex)
					{
						hilite|= DravoTec.WinForms.Internal.HiliteFlags.On;
					}

					if(n==pushedIndex)
					{
						hilite|= DravoTec.WinForms.Internal.HiliteFlags.Pushed;
					}

					// Item bounds are relative to the bar; the paint rectangle's origin moves them
					// to drawing coordinates.
					d.Offset(bounds.Location);

					cp.Paint(commands, gx, ref d, cpf, tbt.Command, hilite, ref tp, tbt.CommandIndex, 0);
				}

				n++;
			}

			// Releases the brushes that GetPaintInfo created for this pass.
			tp.Dispose();
		}

		protected override bool PaintClient(DravoTec.WinForms.Internal.PaintBar paint, ref DravoTec.WinForms.Internal.PaintInfo paintInfo)
		{
			PaintItems(paintInfo.gx, paintInfo.r);
			return true;
		}

		protected override int OnBarEvent(DravoTec.WinForms.Internal.BarEvent barEvent, object param)
		{
			switch(barEvent)
			{
			case DravoTec.WinForms.Internal.BarEvent.Init:
				this.ApplyHiddenState();
				break;

			case DravoTec.WinForms.Internal.BarEvent.ChangeClient:
				this.RecalcLayout();
				break;

			// ToolBarFlags.d is set for any dock that is not horizontal, and GetPaintInfo,
			// AlignToolRect, RecalcLayout and the mouse handlers read it as the vertical layout
			// flag.
			case DravoTec.WinForms.Internal.BarEvent.ChangeDock:
				if(IsHorizontal)
				{
					toolBarFlags &= ~ToolBarFlags.d;
				}
				else
				{
					toolBarFlags|= ToolBarFlags.d;
				}
				return ToolBar.DockChangedResult;

			case DravoTec.WinForms.Internal.BarEvent.VisibleChanged:
				// A visibility change repaints background rectangles through the ambient, if there
				// is one.
				DravoTec.WinForms.Internal.IAmbient am = Ambient as DravoTec.WinForms.Internal.IAmbient;

				if(am != null)
				{
					am.Repaint(DravoTec.WinForms.Internal.RepaintFlags.BackgroundRectangles);
				}
				break;
			}

			return 0;
		}

		/// <summary>
		/// Tooltips are offered only when images are shown (ToolBarFlags.b clear).
		/// </summary>
		bool IInteractiveToolBar.HasToolTips()
		{
			return (toolBarFlags&ToolBarFlags.b)==0;
		}
		
		string IInteractiveToolBar.HitTestText(System.Drawing.Point point)
		{
			DravoTec.WinForms.Internal.ICommand cmd = null;

			// tipIndex comes from the last OnMouseMove; separators have no command, so they yield
			// null.
			if(tipIndex >= 0)
			{
				cmd = items[tipIndex].Command;
			}

			if(cmd != null) return cmd.Text;
			return null;
		}

		/// <summary>
		/// Sets ToolBarFlags.a, which makes FindItem also match sub-commands of selector items and
		/// lets OnCommandChange update their selection.
		/// </summary>
		internal void SuppressSelection()
		{
			toolBarFlags|= ToolBarFlags.a;	
		}
		
		/// <summary>
		/// Marks index as the selected sub-command; with ChildImage the parent takes that
		/// sub-command's image, so the button shows the current choice.
		/// </summary>
		internal void SelectSubCommand(DravoTec.WinForms.Internal.ICommand command, int index)
		{
			if((command.Style&CommandStyles.VirtualList)!=0)
			{
				return;
			}

			DravoTec.WinForms.Internal.ISubCommandList subCommands = command.SubCommands;
			subCommands.SelectedIndex = index;

			if((command.Style&CommandStyles.ChildImage)!=0)
			{
				command.ImageIndex = commands[subCommands[index]].ImageIndex;
			}
		}

		void DravoTec.WinForms.Internal.IToolBar.Init(int[] commandIds)
		{
			int n = 0;

			// Makes one item per command id, replacing any earlier items, then lays them out.
			items = new ToolBarItem[commandIds.Length];

			foreach(int i in commandIds)
			{
				items[n] = new ToolBarItem(this, i);
				n++;
			}
		
			this.RecalcLayout();
		}
		
		bool DravoTec.WinForms.Internal.IToolBar.HasItems
		{
			get
			{
				return items != null;
			}
		}

		DravoTec.WinForms.Internal.ICommandCollection DravoTec.WinForms.Internal.IToolBar.Commands
		{
			get
			{
				return commands;
			}

			set
			{
				commands = value;
				// Each assignment adds a handler to the new collection; one assigned twice gets
				// two.
				commands.CommandChange += new DravoTec.WinForms.Internal.CommandEventHandler(this.OnCommandChange);
			}
		}
		
		bool DravoTec.WinForms.Internal.IToolBar.Dirty
		{
			set
			{
				if(value)
				{
					toolBarFlags|= ToolBarFlags.c;
				}
				else
				{					
					toolBarFlags&= ~ToolBarFlags.c;
				}
			}

			get
			{
				return (toolBarFlags&ToolBarFlags.c)!=0;
			}
		}

		ICollection DravoTec.WinForms.Internal.IToolBar.Items
		{
			get
			{
				return items;
			}
		}

		/// <summary>
		/// Uses the command collection's font and falls back to the ambient font when that is null.
		/// </summary>
		Font Font
		{
			get
			{
				Font f = commands.Font;

				if(f != null)
				{
					return f;
				}

				return Ambient.AmbientFont;
			}
		}

		/// <summary>
		/// Every replacement of the array marks the bar dirty, so the new item list will be saved,
		/// then lays it out and repaints.
		/// </summary>
		void SetItems(ToolBarItem[] newItems)
		{
			toolBarFlags |= ToolBarFlags.c;
			items = newItems;

			this.RecalcLayout();
			Repaint();
		}

		void DravoTec.WinForms.Internal.IPainter.Paint(DravoTec.WinForms.Internal.IGraphicsEx gx, Rectangle bounds)
		{
			this.PaintBackground(gx, bounds);
		}

		/// <summary>
		/// Builds the paint state for one pass: new brushes for background and disabled text (freed
		/// by the caller through paint.Dispose), the text gap from spaceSize, text-only style when
		/// images are hidden, and Horz unless the bar is vertical.
		/// </summary>
		DravoTec.WinForms.Internal.CommandPaintFlags GetPaintInfo(out DravoTec.WinForms.Internal.CommandPaint paint)
		{
			DravoTec.WinForms.Internal.CommandPaintFlags paintFlags;

			Color backColor = BackColor;
			Color light;
			Color dark;

			PersistenceHelper.GetEdgeColors(backColor, out light, out dark);

			paint = new DravoTec.WinForms.Internal.CommandPaint();
			paint.painterBack = this;
			paint.brushBack = new System.Drawing.SolidBrush(backColor);
			paint.penSeparatorDark = null;
			paint.penSeparatorLight = null;
			paint.fontText = Font;
			paint.xGapText = spaceSize.Width/2;
			paint.brushText = System.Drawing.SystemBrushes.ControlText;
			paint.brushTextDisabled = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText);

			paint.cmdStyle = CommandStyles.None;
				
			if((toolBarFlags&ToolBarFlags.b)!=0)
			{
				paint.cmdStyle |= CommandStyles.ShowTextOnly;
			}

			paintFlags = DravoTec.WinForms.Internal.CommandPaintFlags.ComboEdit | DravoTec.WinForms.Internal.CommandPaintFlags.Toolbar;

			if((toolBarFlags&ToolBarFlags.d)==0)
			{
				paintFlags |= DravoTec.WinForms.Internal.CommandPaintFlags.Horz;
			}

			paint.imageGap = 0;

			return paintFlags;
		}

		/// <summary>
		/// Shrinks rect to one tool of the painter's full size, centred across the bar and inset by
		/// the gap along it. Example: vertical bar 30 wide with a 22-wide tool gives offset
		/// (30-22)/2 = 4, so X moves by 4, Y moves by the gap height and the size becomes 22 by the
		/// tool height.
		/// </summary>
		void AlignToolRect(ref Rectangle rect)
		{
			DravoTec.WinForms.Internal.ICommandPaint cp = this.commands.Painter;

			Size toolFullSize = cp.SizeFull;
			Size toolGap = cp.SizeGap;
			
			if((toolBarFlags&ToolBarFlags.d)!=0)
			{
				int offset = (rect.Width-toolFullSize.Width)/2;
				rect.X += offset;
				rect.Y += toolGap.Height;
			}
			else
			{
				int offset = (rect.Height-toolFullSize.Height)/2;
				rect.X += toolGap.Width;
				rect.Y += offset;
			}

			rect.Size = toolFullSize;
		}

		/// <summary>
		/// Gives every item bounds along the bar's axis, starting from the aligned first tool
		/// rectangle. It returns without touching bounds when there are no items, no ambient or a
		/// zero-sized display rectangle.
		/// </summary>
		void RecalcLayout()
		{
			if(items == null)
			{
				return;
			}

			if(Ambient == null)
			{
				return;
			}

			layoutRect = this.DisplayRectangle;

			if(layoutRect.Width == 0 || layoutRect.Height == 0)
			{
				return;
			}

			// After this call layoutRect's cross size is the tool size, which image items also use
			// as their length along the axis.
			this.AlignToolRect(ref layoutRect);

			Rectangle r = layoutRect;

			Graphics g = null;
			int separatorGap = this.commands.Painter.SeparatorGap;
			int selectorBox = this.commands.Painter.SelectorBox;
			bool textOnly = (toolBarFlags&ToolBarFlags.b) != 0;
			bool vertical = (toolBarFlags&ToolBarFlags.d) != 0;

			Font f = null;
			int wSpace = 0;

			foreach(ToolBarItem item in items)
			{
				DravoTec.WinForms.Internal.ICommand cmd = item.Command;
				int itemSize;

				// A null command is a separator and takes the painter's separator gap.
				if(cmd == null)
				{
					itemSize = separatorGap;
				}
				else
				{
					int imageIndex = cmd.ImageIndex;

					if(textOnly)
					{
						imageIndex = -1;
					}

					bool measure;

					// Text is measured when the command has no image and does not prefer one, or
					// when it asks for text only; otherwise the item is one tool long.
					if(imageIndex == -1 && (cmd.Style&CommandStyles.PreferImage)==0)
					{
						measure = true;
					}
					else
					{
						measure = (cmd.Style&CommandStyles.ShowTextOnly)!=0;
					}

					if(measure)
					{
						// The Graphics, font and measures are made once, on the first item that
						// needs measuring, and disposed after the loop.
						if(g == null)
						{
							g = this.CreateGraphics().Graphics;

							f = Font;

							spaceSize = g.MeasureString(" ", f).ToSize();
							System.Drawing.Size stringSize = g.MeasureString("W", f).ToSize();

							// wSpace is the width of "W", halved unless the bar is text-only, and
							// is added as padding to each measured text.
							wSpace = stringSize.Width;

							if(!textOnly)
							{
								wSpace /= 2;
							}
						}

						// Normal commands are as long as their text plus padding; owner-drawn ones
						// ask the collection through OnMeasureItem and take height or width by
						// orientation.
						if((cmd.Style&CommandStyles.OwnerDraw)==0)
						{
							System.Drawing.Size s = g.MeasureString(cmd.Text, f).ToSize();

							itemSize = s.Width + wSpace;
						}
						else
						{
							int commandID = cmd.ID;

							// A ChildImage command is measured as its selected sub-command.
							if((cmd.Style&CommandStyles.ChildImage)!=0)
							{
								commandID = cmd.SubCommands[cmd.SubCommands.SelectedIndex];
							}

							DravoTec.WinForms.Internal.MeasureItemCmdEventArgs mi = new DravoTec.WinForms.Internal.MeasureItemCmdEventArgs(g, f, commandID, 0);
							this.commands.OnMeasureItem(mi);

							if(vertical)
							{
								itemSize = mi.ItemHeight;
							}
							else
							{
								itemSize = mi.ItemWidth;
							}
						}
					}
					else
					{
						if(vertical)
						{
							itemSize = r.Height;
						}
						else
						{
							itemSize = r.Width;
						}
					}

					// Selector commands get room for the selector box, but not on a text-only bar.
					if((cmd.Style&CommandStyles.Selector)!=0 && !textOnly)
					{
						itemSize += selectorBox;
					}
				}

				if(vertical)
				{
					item.bounds = new Rectangle(r.X, r.Y, r.Width, itemSize);
					// Each item starts one pixel past the previous one. Example: a 22-high item at
					// Y 4 ends at Bottom 26, and the next starts at Y 27.
					r.Y = item.bounds.Bottom + 1;
				}
				else
				{
					// Same stepping along X: an item at X 4 and 22 wide ends at Right 26, and the
					// next starts at 27.
					item.bounds = new Rectangle(r.X, r.Y, itemSize, r.Height);
					r.X = item.bounds.Right + 1;
				}
			}

			if(g != null)
			{
				g.Dispose();
			}
		}

		/// <summary>
		/// Fills count slots from start with items built with -1.
		/// </summary>
		void FillEmpty(ToolBarItem[] target, int start, int count)
		{
			for(int n = 0; n < count; n++)
			{
				target[start] = new ToolBarItem(this, -1);

				start++;
			}
		}

		void RepaintItem(int index)
		{
			ToolBarItem ci = items[index];
			Rectangle r = ci.bounds;

			// Grown by one pixel on each side so the edges outside the item bounds are redrawn
			// too.
			r.Inflate(1,1);

			Repaint(r);
		}

		/// <summary>
		/// Returns the first item whose CommandIndex equals commandIndex, with subIndex -1. With
		/// ToolBarFlags.a set it also returns a selector item whose sub-command list holds
		/// commandId, and puts that position in subIndex. Slots with CommandIndex -1 are skipped.
		/// </summary>
		int FindItem(int commandIndex, int commandId, out int subIndex)
		{
			subIndex = -1;

			if(items == null)
			{
				return -1;
			}

			int l = items.Length;
			bool selection = (toolBarFlags&ToolBarFlags.a) != 0;

			// Without selection the id is forced to -1, so only the position can match.
			if(!selection)
			{
				commandId = -1;
			}
				
			for(int n = 0; n < l; n++)
			{
				int nCC = items[n].CommandIndex;

				if(nCC == -1)
				{
					continue;
				}
			
				if(nCC == commandIndex)
				{
					return n;
				}

				if(selection)
				{
					DravoTec.WinForms.Internal.ICommand command = commands.GetCommandFromIndex(nCC);

					if((command.Style&CommandStyles.Selector) != 0)
					{
						DravoTec.WinForms.Internal.ISubCommandList o = command.SubCommands;
						int b = o.IndexOf(commandId);

						if(b != -1)
						{
							subIndex = b;
							return n;
						}
					}
				}
			}
				
			return -1;
		}

		/// <summary>
		/// Finds the item under (x, y). With no hot item it scans them all; otherwise it starts at
		/// hotIndex and walks toward the point, which relies on RecalcLayout placing items in order
		/// along the axis.
		/// </summary>
		int HitTestItem(int x, int y)
		{
			int count = items.Length;
			bool vertical = (toolBarFlags&ToolBarFlags.d)!=0;
			int pos = vertical ? y : x;

			if(hotIndex == -1)
			{
				for(int n = 0; n < count; n++)
				{
					if(items[n].bounds.Contains(x, y))
					{
						return n;
					}
				}

				return -1;
			}

			int index = hotIndex;
			ToolBarItem si = items[index];

			if(si.bounds.Contains(x, y))
			{
				return index;
			}

			// backward is true when the point lies before the hot item. Example: hot item from
			// Left 50 and x = 30 means the walk goes to lower indices.
			bool backward;

			if(vertical)
			{
				backward = pos<si.bounds.Top;
			}
			else
			{
				backward = pos<si.bounds.Left;
			}

			while(true)
			{
				if(backward)
				{
					index--;

					if(index < 0)
					{
						return -1;
					}
				}
				else
				{
					index++;

					if(index >= count)
					{
						return -1;
					}
				}

				si = items[index];

				if(si.bounds.Contains(x, y))
				{
					return index;
				}

				// The walk stops once the point is no longer beyond the item just checked, which
				// means it fell into the gap between two items, and no item is hit.
				bool more;

				if(backward)
				{
					more = vertical ? pos<si.bounds.Bottom : pos<si.bounds.Right;
				}
				else
				{
					more = vertical ? pos>=si.bounds.Top : pos>=si.bounds.Left;
				}

				if(!more)
				{
					return -1;
				}
			}
		}

		/// <summary>
		/// Repaints the new and old hot items only when the hot index or the highlight flags
		/// changed.
		/// </summary>
		void UpdateHilite(int oldHot, DravoTec.WinForms.Internal.HiliteFlags oldFlags)
		{
			if((this.hotIndex!=oldHot)||(this.hiliteFlags!=oldFlags))
			{
				if(this.hotIndex!=-1)
				{
					this.RepaintItem(this.hotIndex);
				}

				if(oldHot != -1)
				{
					this.RepaintItem(oldHot);
				}
			}
		}
			
		/// <summary>
		/// Updates hot, pushed and tooltip state for a mouse move. It returns false, leaving the
		/// move to others, when nothing is pressed and the cursor is outside the bar, or the bar
		/// has no items.
		/// </summary>
		bool DravoTec.WinForms.Internal.IDockableBarMouse.OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			int mX = e.X;
			int mY = e.Y;
				
			Rectangle rc = this.DisplayRectangle;

			if(pushedIndex==-1 && !rc.Contains(mX, mY))
			{
				return false;
			}

			if(items == null)
			{
				return false;
			}
				
			// Only the cross-axis is checked against layoutRect; the position along the bar is
			// left to HitTestItem.
			bool inside;

			if((toolBarFlags&ToolBarFlags.d)!=0)
			{
				inside = mX>=layoutRect.Left && mX<layoutRect.Right;
			}
			else
			{
				inside = mY>=layoutRect.Top && mY<layoutRect.Bottom;
			}

			int oldHot = hotIndex;
			DravoTec.WinForms.Internal.HiliteFlags oldFlags = hiliteFlags;

			hiliteFlags = DravoTec.WinForms.Internal.HiliteFlags.On;

			// While an item is pressed it stays hot, and it is shown pushed only while the cursor
			// is over it, so moving off it before release does not run the command.
			if(!inside)
			{
				this.hotIndex = pushedIndex;
			}
			else if(pushedIndex!=-1)
			{
				ToolBarItem si = items[pushedIndex];
						
				if(si.bounds.Contains(mX, mY))
				{
					hiliteFlags|= DravoTec.WinForms.Internal.HiliteFlags.Pushed;
				}

				hotIndex = pushedIndex;
			}
			else
			{
				this.hotIndex = this.HitTestItem(mX, mY);
			}

			// Set before the disabled check, so disabled commands still give tooltip text.
			tipIndex = hotIndex;

			if(hotIndex!=-1 && hotIndex!=pushedIndex)
			{
				DravoTec.WinForms.Internal.ICommand cmd = items[hotIndex].Command;

				if(cmd != null && !cmd.Enabled)
				{
					hotIndex = -1;
				}
			}
			
			this.UpdateHilite(oldHot, oldFlags);

			return true;
		}

		/// <summary>
		/// A left press inside the bar on a hot item makes it the pushed item and repaints it;
		/// anything else returns false.
		/// </summary>
		bool DravoTec.WinForms.Internal.IDockableBarMouse.OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button != System.Windows.Forms.MouseButtons.Left)
			{
				return false;
			}

			Rectangle r = DisplayRectangle;

			if(r.Contains(e.X, e.Y) == false)
			{
				return false;
			}
			
			if(hotIndex == -1)
			{
				return false;
			}

			pushedIndex = hotIndex;
			hiliteFlags = DravoTec.WinForms.Internal.HiliteFlags.On|DravoTec.WinForms.Internal.HiliteFlags.Pushed;
			this.RepaintItem(hotIndex);

			return true;
		}

		/// <summary>
		/// Runs the pushed item's command only when the button is released over it (Pushed still
		/// set) and hotIndex is valid; in every accepted case both indices end at -1.
		/// </summary>
		bool DravoTec.WinForms.Internal.IDockableBarMouse.OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// ToolBarFlags.f is set while PushCommand runs, so mouse-up events during that call
			// are refused.
			if((toolBarFlags&ToolBarFlags.f)!=0)
			{
				return false;
			}

			if(pushedIndex==-1)
			{
				return false;
			}

			if((hiliteFlags&DravoTec.WinForms.Internal.HiliteFlags.Pushed)!=0 && hotIndex!=-1)
			{
				DravoTec.WinForms.Internal.CommandMenuFlags topMenu = default(DravoTec.WinForms.Internal.CommandMenuFlags);
				ToolBarItem dropMenu = items[hotIndex];

				toolBarFlags |= ToolBarFlags.f;

				if((toolBarFlags&ToolBarFlags.b)!=0)
				{
					topMenu|= DravoTec.WinForms.Internal.CommandMenuFlags.TopMenu;
				}

				// The command is pushed with the item's bottom-left corner as its point; a
				// text-only bar adds TopMenu.
				this.commands.PushCommand(Control, dropMenu.CommandIndex, dropMenu.Command, new Point(dropMenu.bounds.Left, dropMenu.bounds.Bottom), null, topMenu);

				this.RepaintItem(hotIndex);

				toolBarFlags&= ~ToolBarFlags.f;
			}
			else if(hotIndex!=-1)
			{
				this.RepaintItem(hotIndex);
			}

			pushedIndex = -1;
			hotIndex = -1;

			return true;
		}

		/// <summary>
		/// Clears the hot item on leave, except while a command is running (ToolBarFlags.f).
		/// </summary>
		void DravoTec.WinForms.Internal.IDockableBarMouse.OnMouseLeave()
		{
			if((toolBarFlags&ToolBarFlags.f)==0)
			{
				if(hotIndex!=-1)
				{
					this.RepaintItem(this.hotIndex);

					hotIndex = -1;
				}
			}
		}

		void DravoTec.WinForms.Internal.IDockableBarMouse.OnMouseEnter()
		{
		}
		
		void DravoTec.WinForms.Internal.IDockableBarMouse.OnMouseHover()
		{
		}
		
		void DravoTec.WinForms.Internal.IDockableBarMouse.OnCancel()
		{
		}

		/// <summary>
		/// Repaints the items a command change touches. nID -1 repaints the whole bar; changes
		/// raised by this bar itself are skipped unless selection is on; nID2, if set, names a
		/// second command to repaint.
		/// </summary>
		void OnCommandChange(object sender, DravoTec.WinForms.Internal.CommandsEventArgs e)
		{
			if(IgnoreLayout != 0)
			{
				return;
			}

			if(e.nID == -1)
			{
				Repaint();
				return;
			}

			bool selection = (toolBarFlags&ToolBarFlags.a)!=0;

			if(this!=e.control || selection)
			{
				int subIndex;
				int index = this.FindItem(e.nPos, e.nID, out subIndex);

				if(index != -1)
				{
					if(selection)
					{
						DravoTec.WinForms.Internal.ICommand command = items[index].Command;

						// A selector matched by sub-command takes the new selection; a plain match
						// from this bar returns early, so nID2 is not handled.
						if((command.Style&CommandStyles.Selector) != 0 && subIndex >= 0)
						{
							this.SelectSubCommand(command, subIndex);
						}
						else if(this == e.control)
						{
							return;
						}
					}

					this.RepaintItem(index);
				}
			}

			if(e.nID2 != -1)
			{
				int subIndex2;
				int index2 = this.FindItem(e.nPos2, e.nID2, out subIndex2);

				if(index2 != -1)
				{
					this.RepaintItem(index2);
				}
			}
		}

		protected override DockBorder DefaultDockBorder
		{
			get
			{
				return DockBorder.None;
			}
		}

		protected override DockArea DefaultDock
		{
			get 
			{
				return DockArea.Top;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Length 
		{
			get 
			{
				return items.Length;
			}
		}
			
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowImages
		{
			get 
			{
				// Images are shown while ToolBarFlags.b is clear; setting this does not redo the
				// layout or repaint.
				return (toolBarFlags&ToolBarFlags.b)==0;
			}

			set 
			{
				if(value != false)
				{
					toolBarFlags&=~ToolBarFlags.b;
				}
				else
				{
					toolBarFlags|= ToolBarFlags.b;
				}
			}
		}
			
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolBarItem this[int n] 
		{
			get 
			{
				return items[n];
			}

			// The new item is adopted, laid out and marked for saving; RecalcLayout runs before
			// the dirty flag is set.
			set 
			{
				items[n] = value;

				value.ToolBar = this;

				this.RecalcLayout();
				
				toolBarFlags |= ToolBarFlags.c;
			}
		}
	
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CommandCollection Commands 
		{
			get 
			{
				return commands as CommandCollection;
			}		
		}

		public void Clear()
		{
			this.SetItems(null);
		}

		/// <summary>
		/// Removes up to count items from position; a start past the end does nothing and a range
		/// past the end is cut. Example: 5 items, position 3, count 4 gives end 5, count 2 and a
		/// new array of 3.
		/// </summary>
		public void RemoveAt(int position, int count)
		{
			int end;
			
			int n = items.Length;

			if(position >= n)
			{
				return;
			}

			end = position + count;

			if(end > n)
			{
				end = n;
			}

			count = end - position;
			ToolBarItem[] a = new ToolBarItem[n - count];

			System.Array.Copy(items, 0, a, 0, position);
			System.Array.Copy(items, end, a, position, n - end);

			this.SetItems(a);
		}

		public void RemoveAt(int position)
		{
			this.RemoveAt(position, 1);
		}
		
		/// <summary>
		/// Inserts item at position, clamped to the end. Example: 3 items and position 10 puts it
		/// at index 3 of a 4-item array. With no items, slots before position are filled by
		/// FillEmpty and the item goes last.
		/// </summary>
		public void Insert(int position, ToolBarItem item)
		{
			item.ToolBar = this;

			if(items != null)
			{
				int n = items.Length;

				position = Math.Min(position, n);

				ToolBarItem[] a = new ToolBarItem[n+1];

				System.Array.Copy(items, 0, a, 0, position);

				if(position < n)
				{
					System.Array.Copy(items, position, a, position+1, n - position);
				}

				a[position] = item;
				item.ToolBar = this;

				this.SetItems(a);
			}
			else
			{
				items = new ToolBarItem[position+1];

				this.FillEmpty(items, 0, position + 1);

				items[position] = item;
			}
		}

		public int FindCommand(CommandId id)
		{
			return this.FindCommand((int)id);
		}

		/// <summary>
		/// Returns the index of the first item with the given CommandId, or -1 when none matches or
		/// the bar has no items.
		/// </summary>
		public int FindCommand(int id)
		{
			int n = 0;
			ToolBarItem[] a = items;

			if(a != null)
			{
				foreach(ToolBarItem item in a)
				{
					if(item.CommandId == id)
					{
						return n;
					}

					n++;
				}
			}

			return -1;
		}
	}
}
