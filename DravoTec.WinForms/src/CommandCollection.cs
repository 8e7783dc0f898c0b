/*
 * Holds a list of commands and their shared image strip. Init reads a "Commands" blob from a
 * resource set into a shared read context, and GetCommand then builds each published command from
 * that context the first time it is asked for. Merge swaps the read context to a second resource
 * set, builds that set's commands at once, and then restores the first context. PushItems works
 * out how a push changes check, group and selector state, and the events report the outcome to the
 * UI. Status flags record what has changed, so Serialize writes only dirty commands and a changed
 * image. Init must run before indexing, merging or image calls, because they read the read context
 * and the image strip.
 */
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms {
	using System;
	using System.Globalization;
	using System.IO;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using Internal;

	/// <include file='Doc/CommandCollection.xml' path='doc/class[@name="CommandCollection"]/*' />
	public sealed class CommandCollection :
		System.MarshalByRefObject,
		System.Collections.ICollection,
		ICommandCollection,
		System.IDisposable,
		IPersistable {
		/// <summary>
		/// Passed by ref into Command constructors, which read command data from its reader; Merge
		/// swaps its resources, stream and reader and then restores them.
		/// </summary>
		CommandReadContext readContext;
		/// <summary>
		/// Slots below innerCount hold published commands, whose IDs run on from firstId; slots
		/// from innerCount up to count hold appended commands and are found by searching for their
		/// ID.
		/// </summary>
		int
			count,
			innerCount, // number of commands read from the resources, may be less than the command array length
			imageHeight, // height of the image associated with each command
			firstId, // external first ID
			lastId, // external ID of the last command
			firstReserved, // first reserved ID
			nextReserved; // first unused ID inside the range reserved for this collection
		Image imageStrip;
		int imageWidth; // width of the image associated with each command
		/// <summary>
		/// Flags persisted by Serialize: Loaded makes it write dirty commands from index 0,
		/// OutOfRange only the appended ones, and ImageChanged makes it write the image strip.
		/// </summary>
		[Flags]
		internal enum CommandFlags {
			None = 0x00,
			Loaded = 0x01,
			ImageChanged = 0x02,
			OutOfRange = 0x04,
			IgnoreDirty = 0x10,
			Interactive = 0x20,
			Active = 0x20,
		}
		CommandFlags status;
		ICommandPaint painter;
		Command[] commands;
		/// <summary>
		/// Static, so one command UI serves every collection; isClient caches its IsClient value
		/// when the UI is set.
		/// </summary>
		static ICommandUI commandUi;
		static bool isClient;
		System.Globalization.CultureInfo culture;
		// Menus are shown as context menus unless a host sets another UI.
		static CommandCollection() {
			CmdUI = new ContextMenuCommandUI();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ICommandUI CmdUI {
			get {
				return commandUi;
			}
			set {
				commandUi = value;
				isClient = commandUi.IsClient;
				PaintXP.commandUi = value;
			}
		}
		ILinkHost linkHost;
		event CommandEventHandler
			CommandEvent,
			CommandChange;
		event DrawItemCmdEventHandler
			DrawItem;
		event MeasureItemCmdEventHandler
			MeasureItem;
		event RenderItemCmdEventHandler
			RenderItem;

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.CommandCollection"]/*' />
		public CommandCollection () {
			// The default painter is PaintXP; the invariant culture formats the numeric resource
			// keys used for command texts.
			PaintXP cp = new PaintXP ();
			this.painter = cp;
			this.culture = System.Globalization.CultureInfo.InvariantCulture;
			this.status = CommandFlags.Interactive;
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.Dispose"]/*' />
		public void Dispose () {
			// Releases the painter, the image strip and the reader and stream of the current read
			// context.
			if (this.painter != null) {
				this.painter.Dispose ();
				this.painter = null;
			}
			if (imageStrip != null) {
				imageStrip.Dispose ();
				imageStrip = null;
			}
			if (readContext.reader != null) {
				readContext.reader.Close ();
				readContext.stream.Close ();
			}
		}

		/// <summary>
		/// Works in both directions: allocate true writes, false reads. Strict persistors get
		/// nothing. When writing with only OutOfRange set, for example innerCount 40 and count 43,
		/// only indexes 40 to 42 are checked, and only non-null dirty commands are written.
		/// </summary>
		void IPersistable.Serialize (bool allocate, IPersistBase persistor) {
			int
				i,
				j;
			Command
				c1;
			if ((persistor.Flags & PersFlags.Strict) != 0) {
				return;
			}
			// The status flags round-trip first, with Interactive as the default, because the
			// reading side needs them to decide what follows.
			status = (CommandFlags) persistor.Serialize ("Flags", status, CommandFlags.Interactive);
			if ((status & (CommandFlags.Loaded | CommandFlags.OutOfRange)) != 0) {
				if (allocate) {
					if ((status & CommandFlags.Loaded) != 0) {
						i = 0;
					} else {
						i = innerCount;
					}
					j = count;
					persistor.Serialize ("CommandCount", ref count, 0);
					for (; i < j; i++) {
						Command c2 = this.commands[i];
						if (c2 == null) {
							continue;
						}
						if ((((ICommand)c2).State & CommandStates.Dirty) == 0) { // only changed commands are written
							continue;
						}
						persistor.Serialize ("Command", c2, null, ObjFlags.None);
					}
					// A sentinel command with position -1 ends the list; the reading loop stops on
					// it.
					c1 = new Command (this, -1, 0);
					persistor.Serialize ("Command", c1, null, ObjFlags.None);
				} else {
					i = 0;
					persistor.Serialize ("CommandCount", ref i, 0);
					// The array only grows here; count then takes the stored value, and each
					// command read is placed at its own Position.
					if (i > count) {
						this.Resize (i);
					}
					count = i;
					while (true) {
						c1 = new Command (this);
						persistor.Serialize ("Command", c1, "Command", ObjFlags.None);
						if (((ICommand)c1).Position == -1) {
							break;
						}
						commands[((ICommand)c1).Position] = c1;
					}
				}
			}
			if ((status & CommandFlags.ImageChanged) != 0) {
				persistor.Serialize ("Picture", ref imageStrip);
			}
		}

		/// <summary>
		/// Reads from whichever resource set is current, so during Merge this is the merged set.
		/// </summary>
		internal Image ImageResource (string Id) {
			return (Image)readContext.resources.GetObject (Id);
		}
		/// <summary>
		/// Loads the "Image" resource only when no strip exists yet; the height comes from the
		/// strip, and the per-image width is the value passed to Init.
		/// </summary>
		void DelayedSetImage () {
			if (imageStrip == null) {
				imageStrip = this.ImageResource ("Image");
			}
			this.imageHeight = imageStrip.Size.Height;
			this.painter.SetImage (imageStrip, imageWidth, this.imageHeight);
		}
		/// <summary>
		/// Copies the first count slots, so NewSize must be at least count or Array.Copy throws.
		/// </summary>
		void Resize (int NewSize) {
			Command[] items;
			if (this.commands != null) {
				items = new Command[NewSize];
				Array.Copy (this.commands, 0, items, 0, this.count);
			} else {
				items = new Command[NewSize];
			}
			this.commands = items;
		}

		/// <summary>
		/// Returns if a command ID is inside the managed range of external (published) IDs
		/// </summary>
		/// <param name="id">Command id (CommandId.Xxxx)</param>
		/// <returns>true when the command UI manages this id (and needs an assigned command)</returns>
		internal bool IsInIdRange (int id) {
			return this.firstId <= id && id <= this.lastId;
		}
		/// <summary>
		/// Unless IgnoreDirty is set, marks what kind of change happened so Serialize knows which
		/// commands to write; it returns false when tracking is suppressed.
		/// </summary>
		internal bool TrackIdRange (int id) {
			if ((this.status & CommandFlags.IgnoreDirty) != 0) {
				return false;
			}
			if (this.IsInIdRange (id)) {
				// a command inside the published range was changed
				this.status |= CommandFlags.Loaded;
			} else {
				// a command outside the published range was inserted
				this.status |= CommandFlags.OutOfRange;
			}
			return true;
		}
		internal System.Globalization.CultureInfo Culture {
			get {
				return culture;
			}
		}

		ICommandPaint ICommandCollection.Painter {
			get {
				return this.painter;
			}
			set {
				this.painter = value;
			}
		}

		/// <summary>
		/// Loads the image strip only if none exists and the caller forces it or the UI is a
		/// client; it returns true only when it loaded the strip now.
		/// </summary>
		bool ICommandCollection.DelayedInit (bool ForcePaint) {
			if (imageStrip == null) {
				if (ForcePaint || isClient) {
					DelayedSetImage ();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The "Commands" resource may be a base64 string or a raw byte array. If a resource set
		/// was already loaded and firstCmd is -1, this only refreshes the texts of published
		/// commands already built. Texts are looked up under their index formatted in the invariant
		/// culture, and the new stream stays as the read context.
		/// </summary>
		void ICommandCollection.Init (ResourceSet rs, int ipr, int firstCmd, int lastCmd, int firstCmdId, ILinkHost LinkHost) {
			System.Resources.ResourceSet
				old = readContext.resources;
			byte[]
				cmds;
			string
				cas;
			this.readContext.resources = rs;
			object o = this.readContext.resources.GetObject ("Commands");
			if ((cas = o as string) != null) {
				cmds = Convert.FromBase64String (cas);
			}else {
				cmds = (byte[]) o;
			}
			readContext.stream = new System.IO.MemoryStream (cmds, false);
			readContext.reader = new BinaryReader (readContext.stream);
			if (old != null && firstCmd == -1) {
				for (int i = 0; i < this.innerCount; i++) {
					Command c = this.commands[i];
					if (c != null) {
						c.Text = rs.GetString (i.ToString (culture));
					}
				}
				return;
			}
			// The blob starts with an Int32 giving the number of published commands.
			innerCount = readContext.reader.ReadInt32 ();
			// A nonzero count from earlier additions is kept.
			if (count == 0) {
				count = innerCount;
			}
			this.firstId = firstCmd;
			// When lastCmd is -1, the published range covers the innerCount IDs from firstId.
			this.lastId = lastCmd == -1 ? this.firstId + this.innerCount - 1 : lastCmd;
			// The reserved-ID block starts at firstCmdId; ReserveCommands hands out IDs from
			// nextReserved.
			this.firstReserved = this.nextReserved = firstCmdId;
			if (commands == null) {
				commands = new Command[count];
			}
			this.imageWidth = ipr;
			DelayedSetImage ();
			this.linkHost = LinkHost;
		}
		/// <summary>
		/// ID is the number of commands to merge. The merged set's image strip is appended, and sw
		/// is the first image index of the appended images. ID new IDs are reserved starting at wp,
		/// and wp is returned.
		/// </summary>
		int ICommandCollection.Merge (ResourceSet arc, int ID) {
			ICommandCollection cmd = this;
			cmd.DelayedInit (true);
			System.Resources.ResourceSet
				old = readContext.resources;
			MemoryStream
				sold = readContext.stream;
			BinaryReader
				rold = readContext.reader;
			readContext.resources = arc;
			object o = readContext.resources.GetObject ("Commands");
			string
				cas;
			byte[] mcmds;
			if ((cas = o as string) != null) {
				mcmds = Convert.FromBase64String (cas);
			} else {
				mcmds = (byte[]) o;
			}
			readContext.stream = new System.IO.MemoryStream (mcmds, false);
			readContext.reader = new BinaryReader (readContext.stream);
			Image
				im = ImageResource ("Image");
			int
				sw = this.AppendImage (im);
			// The appended image has already been drawn into a new strip, so the loaded copy can
			// be disposed.
			im.Dispose ();
			int
				wp = cmd.ReserveCommands (ID);
			int
				ci = this.count;
			this.Resize (this.count + ID);
			// Every merged command is built now, because the merged stream is closed right after
			// and GetCommand could not read it later.
			for (int i = 0; i < ID; i++) {
				Command
					c = new Command (this, ref readContext, count, i, wp, sw);
				this.commands[count++] = c;
			}
			readContext.stream.Close ();
			readContext.reader.Close ();
			readContext.resources = old;
			readContext.stream = sold;
			readContext.reader = rold;
			// This runs only after all merged commands are in place, so each selector can give its
			// children the selector's absolute index ci + i.
			for (int i = 0; i < ID; i++) {
				Command
					c = this.commands[ci + i];
				if ((c.Style & CommandStyles.Selector) != 0) {
					c.SubCommands.SetParentIndexOfChildren (ci + i);
				}
			}
			return wp;
		}
		/// <summary>
		/// Clears the slot, but count shrinks only when the last slot is removed, so earlier
		/// removals leave null gaps that searches skip.
		/// </summary>
		void ICommandCollection.Remove (int ID) {
			int
				z = this.IndexFromId (ID);
			if (z == -1) {
				return;
			}
			this.commands[z] = null;
			if (z == count - 1) {
				count--;
			}
		}
		ILinkHost ICommandCollection.LinkHost {
			get {
				return this.linkHost;
			}
		}
		int ICommandCollection.GetCommandIndexFromID (int ID) {
			return this.IndexFromId (ID);
		}
		/// <summary>
		/// Published IDs map by subtraction: ID 1005 with firstId 1000 and innerCount 50 gives
		/// index 5, even if that slot is still empty. Other IDs are found by a linear search from
		/// innerCount to count, and -1 means not found.
		/// </summary>
		int IndexFromId (int ID) {
			if (ID >= this.firstId) {
				int
					i = ID - this.firstId;
				if (i < this.innerCount) {
					return i;
				}
			}
			for (int j = innerCount; j < count; j++) {
				Command
					c = commands[j];
				if (c != null) {
					if ( c.ID == ID ) {
						return j;
					}
				}
			}
			return -1;
		}
		Command ICommandCollection.GetCommandFromIndex (int Index) {
			return this.GetCommand (Index);
		}
		/// <summary>
		/// Builds a missing command from the read context on first access; Index must be below the
		/// array length.
		/// </summary>
		internal Command GetCommand (int Index) {
			Command
				c = this.commands[Index];
			if (c == null) {
				this.commands[Index] = c = new Command (this, ref readContext, Index, Index, this.firstId, 0);
			}
			return c;
		}

		int ICommandCollection.ProcessPush (object CP, int CommandID, ICommand NewCommand, out int NewCommandIndex) {
			return this.PushItems (CP, CommandID, NewCommand, out NewCommandIndex);
		}
		/// <summary>
		/// Returns the ID to report for a push. For a VirtualList it stores -CommandID as the
		/// selected index and returns it. For TwoState or Group it checks or unchecks the command,
		/// and ni and oi record the index and ID of a command that lost its check, for the change
		/// event.
		/// </summary>
		internal int PushItems (object CP, int CommandID, ICommand NewCommand, out int NewCommandIndex) {
			int
				iID = NewCommand.ID,
				result;
			bool
				changed = false;
			int
				ni = -1,
				oi = -1;
			NewCommandIndex = 0;
			if ((NewCommand.Style & CommandStyles.VirtualList) != 0) {
				NewCommand.SubCommands.SelectedIndex = -CommandID;
				changed = true;
				result = -CommandID;
			} else {
				result = iID;
				if ((NewCommand.Style & (CommandStyles.TwoState | CommandStyles.Group)) != 0) {
					bool
						isGroup = (NewCommand.Style & CommandStyles.Group) != 0;
					Command
						po = null;
					// A ParentIndex of 0 means the command has no parent.
					if (NewCommand.ParentIndex != 0) {
						po = GetCommand (NewCommand.ParentIndex);
					}
					// For a sub-item, the checked sibling in the parent's list is unchecked and
					// this command is checked; the result is the parent's ID, and NewCommandIndex
					// carries this command's ID.
					if ((NewCommand.State & CommandStates.SubItem) != 0) {
						// uncheck the sibling that was checked in the parent's list
						foreach (int sid in po.SubCommands) {
							int
								si = this.IndexFromId (sid);
							if (si == -1) {
								continue;
							}
							Command
								g = this.GetCommand (si);
							if ((((ICommand)g).State & CommandStates.Checked) == 0) {
								continue;
							}
							ni = si;
							oi = sid;
							((ICommand)g).State &= ~CommandStates.Checked;
							break;
						}
						NewCommand.State |= CommandStates.Checked;
						NewCommandIndex = iID;
						result = po.ID;
					} else if ((NewCommand.State & CommandStates.Checked) != 0 && !isGroup) {
						NewCommand.State &= ~CommandStates.Checked;
					} else {
						if (isGroup) {
							// search backwards up to the group head
							for (int j = CommandID; j >= 0; j--) {
								Command
									g = GetCommand (j);
								if ((((ICommand)g).State & CommandStates.Checked) != 0) {
									((ICommand)g).State &= ~CommandStates.Checked;
									ni = j;
									oi = g.ID;
								}
								if ((g.Style & CommandStyles.GroupHead) == CommandStyles.GroupHead) {
									NewCommandIndex = CommandID - j;
									break;
								}
							}
							// The scan forward runs only if nothing checked was found behind; it
							// stops at the next head or at the first command outside the group.
							if (ni == -1) {
								// search forwards inside the group
								for (int k = CommandID + 1; k < count; k++) {
									Command
										g = GetCommand (k);
									if ((g.Style & CommandStyles.GroupHead) == CommandStyles.GroupHead) {
										break;
									}
									if ((g.Style & CommandStyles.Group) == 0) {
										break;
									}
									if ((((ICommand)g).State & CommandStates.Checked) == 0) {
										continue;
									}
									((ICommand)g).State &= ~CommandStates.Checked;
									ni = k;
									oi = g.ID;
									break;
								}
							}
						}
						NewCommand.State |= CommandStates.Checked;
						result = this.commands[NewCommand.Position - NewCommandIndex].ID;
					}
					changed = true;
					// A selector parent records which child is selected and, with ChildImage,
					// shows that child's image.
					if (po != null && (po.Style & CommandStyles.Selector) != 0) {
						po.SubCommands.SelectedIndex = po.SubCommands.IndexOf (iID);
						if ((po.Style & CommandStyles.ChildImage) != 0) {
							po.ImageIndex = NewCommand.ImageIndex;
						}
					}
				}
			}
			// Change events are raised only for a client UI that has subscribers.
			if (changed && isClient && CommandChange != null) {
				this.RaiseCommandChange (CP, NewCommand.Position, iID, ni, oi);
			}
			return result;
		}

		/// <summary>
		/// Returns true only when the command has sub-commands and the call is not interactive, so
		/// the caller should show a menu. Otherwise it raises the push event and returns false; a
		/// leaf reports (result, NewCommandIndex), and an interactive parent reports (own ID,
		/// result).
		/// </summary>
		bool ICommandCollection.PushCommand (object CP, int CommandId, ICommand NewCommand, bool Interactive, IUIObject PushCommand) {
			if (NewCommand == null) {
				return false;
			}
			int
				NewCommandIndex;
			int
				nid = this.PushItems (CP, CommandId, NewCommand, out NewCommandIndex);
			ISubCommandList
				scl;
			if ((scl = NewCommand.SubCommands) == null || scl.Count == 0) {
				this.RaisePush (nid, NewCommandIndex, PushCommand);
				return false;
			}
			if (!Interactive) {
				return true;
			}
			this.RaisePush (NewCommand.ID, nid, PushCommand);
			return false;
		}
		void ICommandCollection.PushCommand (object CP, int CommandId, ICommand NewCommand, Point p, CommandEventHandler h, CommandMenuFlags flags) {
			ICommandCollection
				cc = this;
			if (!cc.PushCommand (CP, CommandId, NewCommand, false, null)) {
				return;
			}
			// Reached only when the non-interactive push above asked for a menu.
			cc.ShowCommandMenu (NewCommand, CommandId, CP, p, h, flags, null);
		}
		void ICommandCollection.ShowCommandMenu (ICommand NewCommand, int CommandId, object CP, Point p, CommandEventHandler h, CommandMenuFlags flags, IUIObject uiCp) {
			if (NewCommand == null) {
				// With no command given, CommandId is treated as an index into the collection.
				NewCommand = GetCommand (CommandId);
			}
			commandUi.ShowMenu (CP, p, this, NewCommand, h, flags, this.CommandEvent, uiCp);
		}
		/// <summary>
		/// Hands out consecutive blocks: with nextReserved 5000 and Count 3 it returns 5000 and
		/// leaves nextReserved at 5003.
		/// </summary>
		int ICommandCollection.ReserveCommands (int Count) {
			int
				cp = nextReserved;
			this.nextReserved += Count;
			return cp;
		}

		void ICommandCollection.ResetReserved () {
			nextReserved = firstReserved;
		}

		bool ICommandCollection.IgnoreDirty {
			get {
				return (status & CommandFlags.IgnoreDirty) != 0;
			}
			set {
				if (value) {
					status |= CommandFlags.IgnoreDirty;
				} else {
					status &= ~CommandFlags.IgnoreDirty;
				}
			}
		}

		void ICommandCollection.OnCommandEvent (CommandsEventArgs e) {
			this.RaiseCommand (e);
		}
		internal void RaiseCommand (CommandsEventArgs e) {
			if (CommandEvent != null) {
				CommandEvent (this, e);
			}
		}

		void RaisePush (int I, int O, IUIObject Parent) {
			if (CommandEvent == null) {
				return;
			}
			CommandsEventArgs ce5 = new CommandsEventArgs ( I, O );
			ce5.uiObject = Parent;
			CommandEvent (this, ce5);
		}

		void ICommandCollection.OnCommandChange (object Control, int COld, int CID, int CIDOld, int Index) {
			this.RaiseCommandChange (Control, COld, CID, CIDOld, Index);
		}
		void RaiseCommandChange (object C, int cold, int cid, int cidold, int index) {
			if (CommandChange != null) {
				CommandChange (this, new CommandsEventArgs (C, cold, cid, cidold, index));
			}
		}

		void ICommandCollection.OnDrawItem (Graphics G, Font ItemFont, int CommandId, int FirstSubCommandId, int R1, int R2, int R3, int R4, DrawItemCmdState State, int Index) {
			if (DrawItem == null) {
				return;
			}
			DrawItem (this, new DrawItemCmdEventArgs (G, ItemFont, new Rectangle (R1, R2, R3, R4), CommandId, State, FirstSubCommandId, Index));
		}

		void ICommandCollection.OnMeasureItem (MeasureItemCmdEventArgs e) {
			int
				w;
			// Items default to a square 18 logical units wide, converted to screen units; handlers
			// may change both sizes.
			e.ItemWidth = w = ScaleInfoBase.LogicalToScreen (18);
			e.ItemHeight = w;
			if (MeasureItem != null) {
				MeasureItem (this, e);
			}
		}
		void ICommandCollection.OnRederItem (RenderItemCmdEventArgs e) {
			if (this.RenderItem != null) {
				this.RenderItem (this, e);
			}
		}
		Image ICommandCollection.LoadImage (string Id) {
			return this.ImageResource (Id);
		}
		bool ICommandCollection.IsReserved (int ID) {
			// Covers IDs from firstReserved through nextReserved inclusive.
			if (ID >= this.firstReserved) {
				return ID <= this.nextReserved;
			}
			return false;
		}
		bool ICommandCollection.Interactive {
			get {
				return (status & CommandFlags.Interactive) != 0;
			}
			set {
				if (value) {
					status |= CommandFlags.Interactive;
				} else {
					status &= ~CommandFlags.Interactive;
				}
			}
		}

		/// <summary>
		/// Scans back from the command's index to the nearest GroupHead; offset is the distance,
		/// and -1 is returned if no head exists.
		/// </summary>
		int ICommandCollection.GetGroupHead (ICommand forGroup, out int offset) {
			offset = 0;
			int
				i = this.IndexFromId (forGroup.ID);
			int
				j;
			for (j = i; j >= 0; j-- ) {
				Command
					c = this.GetCommand (j);
				if ((c.Style & CommandStyles.GroupHead) != CommandStyles.GroupHead) {
					continue;
				}
				offset = i - j;
				return c.ID;
			}
			return -1;
		}

		event CommandEventHandler ICommandCollection.CommandEvent {
			add {
				this.CommandEvent += value;
			}
			remove {
				this.CommandEvent -= value;
			}
		}
		event CommandEventHandler ICommandCollection.CommandChange {
			add {
				this.CommandChange += value;
			}
			remove {
				this.CommandChange -= value;
			}
		}
		event DrawItemCmdEventHandler ICommandCollection.DrawItem {
			add {
				this.DrawItem += value;
			}
			remove {
				this.DrawItem -= value;
			}
		}
		event MeasureItemCmdEventHandler ICommandCollection.MeasureItem {
			add {
				this.MeasureItem += value;
			}
			remove {
				this.MeasureItem -= value;
			}
		}
		event RenderItemCmdEventHandler ICommandCollection.RenderItem {
			add {
				this.RenderItem += value;
			}
			remove {
				this.RenderItem -= value;
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/property[@name="CommandCollection.Font"]/*' />
		public Font Font {
			get {
				return this.painter.Font;
			}
			set {
				this.painter.Font = value;
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/property[@name="CommandCollection.this.get(CommandId)"]/*' />
		public Command this[CommandId commandId] {
			get {
				return this[(int)commandId];
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/property[@name="Int32.this.get(int)"]/*' />
		public Command this[int commandId] {
			get {
				int
					i;
				// Published IDs go through GetCommand so they are built on demand; other IDs are
				// searched, and null means the ID is unknown.
				if (commandId >= firstId) {
					i = commandId - firstId;
					if (i < innerCount) {
						return this.GetCommand (i);
					}
				}
				i = this.IndexFromId (commandId);
				if (i == -1) {
					return null;
				}
				return this.commands[i];
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.ReplaceImage"]/*' />
		public void ReplaceImage (int index, Image image) {
			ICommandCollection cmd = this;
			cmd.DelayedInit (true);
			if ((status & CommandFlags.IgnoreDirty) == 0) {
				status |= CommandFlags.ImageChanged;
			}
			Graphics
				gr = Graphics.FromImage (this.imageStrip);
			gr.DrawImageUnscaled (image, imageWidth * index, 0, image.Width, imageStrip.Height);
			gr.Dispose ();
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.AppendImage"]/*' />
		public int AppendImage (Image image) {
			ICommandCollection cmd = this;
			cmd.DelayedInit (true);
			if ((status & CommandFlags.IgnoreDirty) == 0) {
				status |= CommandFlags.ImageChanged;
			}
			int
				w1 = imageStrip.Width,
				h1 = imageStrip.Height,
				w2 = image.Width;
			Bitmap
				b1 = new Bitmap (w1 + w2, h1);
			Graphics
				gr = Graphics.FromImage (b1);
			gr.DrawImageUnscaled (this.imageStrip, 0, 0, w1, h1);
			gr.DrawImageUnscaled (image, w1, 0, w2, h1);
			gr.Dispose ();
			imageStrip.Dispose ();
			this.imageStrip = b1;
			this.painter.SetImage (this.imageStrip, this.imageWidth, this.imageHeight);
			return w1 / this.imageWidth;
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/property[@name="CommandCollection.Image"]/*' />
		public Image Image {
			get {
				return this.imageStrip;
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.AddRange"]/*' />
		public void AddRange (Command[] items) {
			// Grows the array once to the exact size, so Add does not resize for each item.
			this.Resize (this.count + items.Length);
			foreach (Command c in items) {
				this.Add (c);
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.Add"]/*' />
		public void Add (Command command) {
			// Grows by 10 slots when the array is full or missing; Attach gives the command its
			// owner and index.
			if (this.commands != null) {
				if (this.count == this.commands.Length) {
					this.Resize (this.count + 10);
				}
			}else {
				this.Resize (this.count + 10);
			}
			this.commands[this.count] = command;
			command.Attach (this, this.count);
			this.count++;
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/method[@name="CommandCollection.CopyTo"]/*' />
		public void CopyTo (Command[] items, int index) {
			// Builds any command not yet created, since GetCommand is used for every slot.
			for (int i = 0; i < this.count; i++) {
				items[index + i] = this.GetCommand (i);
			}
		}

		/// <include file='Doc/CommandCollection.xml' path='doc/property[@name="CommandCollection.Count"]/*' />
		public int Count {
			get {
				return this.count;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () {
			return new CommandEnumerator (this);
		}

		void System.Collections.ICollection.CopyTo (Array array, int index) {
			for (int i = 0; i < this.count; i++) {
				array.SetValue (this.GetCommand (i), index + i);
			}
		}

		bool System.Collections.ICollection.IsSynchronized {
			get {
				// Taken from the command array, so the array must already be allocated.
				return commands.IsSynchronized;
			}
		}

		object System.Collections.ICollection.SyncRoot {
			get {
				return commands.SyncRoot;
			}
		}
	}
}
