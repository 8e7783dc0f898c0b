using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms {

  #region CommandEnumerator

  /// <summary>
  /// Enumerator of Commands.
  /// </summary>
  internal sealed class CommandEnumerator : System.Collections.IEnumerator {
    private int index;
    private CommandCollection commands;

    public CommandEnumerator(CommandCollection commands) {
      this.commands = commands;
      this.index = -1;
    }
    object System.Collections.IEnumerator.Current {
      get { return this.commands.GetCommand(this.index); }
    }
    public bool MoveNext() {
      this.index++;
      return this.index < this.commands.Count;
    }
    public void Reset() {
      this.index = -1;
    }
  }

  #endregion CommandEnumerator

  /// <summary>
  /// The command.
  /// </summary>
  public sealed class Command : ICommand, IPersistable {
    private string text;
    private int imageIndex;
    private int id;
    private CommandStates state;
    private CommandStyles style;
    private SubCommandCollection subcommands;
    private int position;
    private CommandCollection commands;
    private int parentIndex;
    private string script;
   
    private bool generatePostBack=false;

    /// <summary />
    public Command(int id) {
      this.id = id;
    }

    internal Command(CommandCollection commands, int position, int id) {
      this.commands = commands;
      this.position = position;
      this.id = id;
    }

    internal Command(CommandCollection commands) {
      this.commands = commands;
    }

    internal Command(CommandCollection commands, ref CommandReadContext context, int position, int resPosition, int idMin, int picOffset) {
      this.commands = commands;
      this.position = position;
      this.id = resPosition + idMin;
      // Each resource record is four Int32 fields (image, style, offset, count) after a 4-byte
      // header, so record 3 starts at 4 + 3*16 = 52.
      context.stream.Position = 4 + resPosition * 4*4;
      imageIndex = context.reader.ReadInt32();
      if (imageIndex != -1)
        imageIndex += picOffset;

      text = context.resources.GetString(resPosition.ToString(commands.Culture));

      this.style = (CommandStyles)context.reader.ReadInt32();

      int offset = context.reader.ReadInt32();
      int startPos = context.reader.ReadInt32();
      // A count of zero means the command has no sub-commands and no parent, so the rest of the
      // record is ignored.
      if (startPos == 0)
        return;
      // For a selector child the fourth field holds the parent's index rather than a sub-command
      // count.
      if (((int)this.style & (int)CommandStyles.SelectorChild) != 0) {
        this.parentIndex = startPos;
        return;
      }
      // A negative count marks a virtual list whose length is the magnitude, e.g. -5 gives five
      // virtual items.
      if (startPos < 0) {
        this.SubCommands.SetVirtualCount(-startPos);
        return;
      }

      SubCommandCollection sc = this.SubCommands;
      context.stream.Position = offset;
      // The sub-command ids are stored as a run of Int32 at the record's offset; each is relative
      // to idMin, while -1 is kept as is.
      for (int i = 0; i < startPos; i++) {
        int rp = context.reader.ReadInt32();
        if (rp != -1)
          rp += idMin;
        sc.SetItemAt(i, rp);
      }
    }

    void IPersistable.Serialize(bool storing, IPersistBase ar) {
      ar.Serialize("Pos", ref this.position, 0);
      // Only a positive position writes or reads the remaining fields; a command stored with
      // position 0 restores nothing but its position.
      if (this.position > 0) {
        ar.Serialize("ID", ref this.id, 0);
        ar.Serialize("Text", ref this.text);
        ar.Serialize("Picture", ref this.imageIndex, 0);
        ar.Serialize("Script", ref this.script);
        this.state = (CommandStates)ar.Serialize("State", this.state, CommandStates.None);
        this.style = (CommandStyles)ar.Serialize("Style", this.style, CommandStyles.None);
        this.subcommands = (SubCommandCollection)ar.Serialize("SubCommands", this.subcommands, "SubCommandCollection", ObjFlags.None);
        // GeneratePostBack is only present from file version 2 on, so older settings keep the
        // default false.
        if (ar.FileVersion >= 2) {
          ar.Serialize("GeneratePostBack", ref this.generatePostBack, false);
        }

        // A restored sub-command list does not carry its owner, so it is reconnected to this
        // command's collection and id after loading.
        if (!storing && this.subcommands != null) {
          this.subcommands.Commands = this.commands;
          this.subcommands.CommandId = this.id;
        }
      }
    }

    internal void Attach(CommandCollection commands, int position) {
      this.position = position;
      this.commands = commands;
      // Attaching marks the command as changed when its id is tracked by the new collection.
      this.RefreshState(CommandStates.None);

      // A command that arrives already checked is handed to PushItems so the collection registers
      // its checked state.
      if (this.Checked) {
        int index;
        this.commands.PushItems(null, this.position, this, out index);
      }
    }

    internal void RefreshState(CommandStates nNewState) {
      // State changes are only flagged for ids the collection tracks; a detached command keeps its
      // state untouched.
      if (this.commands != null && this.commands.TrackIdRange(this.id)) {
        state |= nNewState | CommandStates.Changed;
      }
    }

    #region ICommand implementation

    CommandStates ICommand.State {
      get { return this.state; }
      set { this.state = value; }
    }
    ISubCommandList ICommand.SubCommands { get { return this.subcommands; } }
    ICommandCollection ICommand.Commands { get { return this.commands; } }
    int ICommand.ParentIndex { get { return this.parentIndex; } set { this.parentIndex = value; } }
    int ICommand.Position { get { return this.position; } }
    int ICommand.ImageIndex { get { return this.imageIndex; } set { this.imageIndex = value; } }
    string ICommand.Text { get { return this.text; } set { this.text = value; } }

    #endregion ICommand implementation

    /// <summary>
    /// Gets a string representation for this Command object.
    /// </summary>
    /// <returns>The Command text.</returns>
    public override string ToString() {
      return this.text;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the control is enabled.
    /// </summary>
    public bool Enabled {
      get { return (this.state & CommandStates.Disabled) == 0; }
      set {
        if (value) {
          // The change notification is raised only when the Disabled flag actually flips, so
          // setting the same value twice notifies once.
          if ((this.state & CommandStates.Disabled) != 0) {
            this.state &= ~CommandStates.Disabled;
            if (this.commands != null) {
              ((ICommandCollection)this.commands).OnCommandChange(this, position, id, -1, -1);
            }
          }
        } else {
          if ((this.state & CommandStates.Disabled) == 0) {
            this.state |= CommandStates.Disabled;
            if (this.commands != null) {
              ((ICommandCollection)this.commands).OnCommandChange(this, position, id, -1, -1);
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating if an icon or checkmark appears next to the command
    /// in the shortcut menu.
    /// </summary>
    public bool Checked {
      get { return (this.state & CommandStates.Checked) == 0 ? false : true; }
      set {
        if (value) {
          // The flag itself is not changed here; PushItems is called only when the requested value
          // differs from the current one, and only for a command inside a collection.
          if ((this.state & CommandStates.Checked) == 0) {
            if (this.commands != null) {
              int index;
              this.commands.PushItems(null, position, this, out index);
            }
          }
        } else {
          if ((this.state & CommandStates.Checked) != 0) {
            if (this.commands != null) {
              int index;
              this.commands.PushItems(null, position, this, out index);
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets the command ID assigned to this command.
    /// </summary>
    public int ID { get { return this.id; } }

    /// <summary>
    /// Gets and sets the index of the image assigned to this command.
    /// </summary>
    public int ImageIndex {
      get { return this.imageIndex; }
      set { this.imageIndex = value; this.RefreshState(CommandStates.None); }
    }

    /// <summary>
    /// Gets or sets the text for this command.
    /// </summary>
    public string Text {
      get { return this.text; }
      set {
        this.text = value;
        this.RefreshState(CommandStates.None);
      }
    }

    /// <summary>
    /// Gets or sets the style for the command.
    /// </summary>
    public CommandStyles Style {
      get { return this.style; }
      set {
        this.style = value;
        this.RefreshState(CommandStates.None);
      }
    }

    /// <summary>
    /// Gets the sub commands of this command.
    /// </summary>
    public SubCommandCollection SubCommands {
      get {
        if (this.subcommands == null) {
          // Created on first access, using the owner id and collection known at that time.
          this.subcommands = new SubCommandCollection(this.id, this.commands);
        }

        return this.subcommands;
      }
    }

    /// <summary>
    /// Returns <see langword="true"/> if the command is a command assigned to the control
    /// by default (i.e. as opposed to a user defined command).
    /// </summary>
    public bool Predefined { get { return this.commands == null || this.commands.IsInIdRange(this.id); } }

  }

  /// <summary>
  /// The collection of
  /// <see cref="Command"/> objects.
  /// </summary>
  public sealed class SubCommandCollection : ISubCommandList, IPersistable, System.Collections.ICollection {
    private System.Collections.ArrayList list;
    private int selected;
    private int nVirtualCount;
    private CommandCollection commands;
    private int commandId;

        /// <summary>
        /// Initializes a new instance of the SubCommandCollection class.
        /// </summary>
        public SubCommandCollection() {
      this.list = new System.Collections.ArrayList();
      this.selected= -1;
      // -1 marks a fixed list; any other value makes the list virtual.
      this.nVirtualCount = -1;
    }

    internal SubCommandCollection(int nCommandId, CommandCollection commands)
      : this() {
      this.commands = commands;
      this.commandId = nCommandId;
    }

    void IPersistable.Serialize(bool storing, IPersistBase ar) {
      ar.Serialize("VirtualCount", ref this.nVirtualCount, -1);
      if (storing) {
        // The list is written as a plain int array; reading appends to the existing items instead
        // of replacing them.
        int[] temp = (int[])this.list.ToArray(typeof(int));
        ar.Serialize("Items", temp, null, ObjFlags.Array);
      } else {
        int[] temp = (int[])ar.Serialize("Items", null, null, ObjFlags.Array);
        this.list.AddRange(temp);
      }
      return;
    }

    /// <summary>
    /// The count is queried from the collection through a QueryCount event each time, and the
    /// answer in nID2 is cached in nVirtualCount.
    /// </summary>
    private int VirtualCount {
      get {
        CommandsEventArgs e = new CommandsEventArgs(this.commandId, this.nVirtualCount);
        e.nNotify = CommandEventNotify.QueryCount;
        this.commands.RaiseCommand(e);
        return this.nVirtualCount = e.nID2;
      }
    }

    internal void SetVirtualCount(int nCount) {
      this.nVirtualCount = nCount;
      // Switching to a virtual list drops any fixed items and moves the selection to the first
      // entry.
      this.list.Clear();
      this.selected = 0;
    }


    internal void SetItemAt(int index, int commandId)
    {
        // An index at or past the end goes through Insert, which accepts at most Count; a larger
        // index throws.
        if (index >= this.list.Count)
            this.list.Insert(index, commandId);
        else
            this.list[index] = commandId;
    }

    internal int CommandId { get { return commandId; } set { commandId = value; } }
    internal CommandCollection Commands { get { return commands; } set { commands = value; } }


    int ISubCommandList.VirtualCount { get { return this.nVirtualCount; } }

    private void Update() {
      if (this.commands == null)
        return;
      // Tells the owning command that its sub-command list changed; without an owning collection
      // nothing is flagged.
      Command c = this.commands[this.commandId];
      c.RefreshState(CommandStates.SubCommandsChanged);
    }

    private void UpdateParent(int value) {
      Command c;
      int cp;

      switch (value) {
        // -1 stands for an empty slot, such as a separator, and never affects the parent.
        case -1:
          break;
        default:
          c = this.commands[this.commandId];
          // When the owner is a selector, every child so far gets the owner's index as parent and
          // is hidden, and the new child is marked as a grouped selector child.
          if ((c.Style & CommandStyles.Selector) != 0) {
            cp = ((ICommandCollection)this.commands).GetCommandIndexFromID(this.commandId);
            this.SetParentIndexOfChildren(cp);

            this.commands[value].Style |= CommandStyles.Group | CommandStyles.SelectorChild;

            break;
          }
          break;
      }
      return;
    }

    internal void SetParentIndexOfChildren(int hParent) {
      ICommand c;

      foreach (int id in this.list) {
        if (id == -1)
          continue;
        c = this.commands[id];
        c.ParentIndex = hParent;
        // Selector children are hidden as separate entries.
        c.State |= CommandStates.Hidden;
      }
      return;
    }

    private void Validate(int commandId) {
      if (this.commands == null)
        throw new System.InvalidOperationException("The command must be added to the Commands collection");

      // -1 is accepted without lookup because it is not a real command id.
      if (commandId == -1)
        return;

      if (this.commands[commandId] == null)
        throw new System.ArgumentOutOfRangeException("commandId");
      return;
    }

    /// <summary>
    /// Gets or sets the id of the command at the specified index.
    /// </summary>
    public int this[int n] {
      get {
        // In a fixed list an index past the end yields -1; in a virtual list the id is the index
        // itself while it is below the stored count.
        if (this.nVirtualCount == -1) {
          if (n >= this.list.Count)
            return -1;
          return (int)this.list[n];
        }
        if (n < this.nVirtualCount)
          return n;
        return -1;
      }
      set {
        // The owner is flagged before the item changes and the parent is linked after.
        this.Update();
        this.SetItemAt(n, value);
        this.UpdateParent(value);
      }
    }

    /// <summary>
    /// Gets or sets the index of the command with keyboard focus.
    /// </summary>
    public int SelectedIndex {
      get { return this.selected; }
      // The value is clamped to 0..Count-1; with an empty list Count-1 is -1 and the result is 0.
      set { this.selected = Math.Max(Math.Min(value, this.Count - 1), 0); }
    }

    void System.Collections.ICollection.CopyTo(Array array, int index) {
      this.list.CopyTo(array, index);
    }

    bool System.Collections.ICollection.IsSynchronized {
      get { return this.list.IsSynchronized; }
    }

    object System.Collections.ICollection.SyncRoot {
      get { return this.list.SyncRoot; }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      if (this.nVirtualCount == -1)
        return this.list.GetEnumerator();
      // Enumerating a virtual list queries the count again before building the list.
      return new CommandVirtualList(this.VirtualCount);
    }

    /// <summary>
    /// Get the number of objects in the collection.
    /// </summary>
    public int Count {
      get {
        if (this.nVirtualCount == -1) {
          return this.list.Count;
        }
        return this.VirtualCount;
      }
    }

    /// <summary>
    /// Adds an array of commands.
    /// </summary>
    /// <param name="commands">Array containing the Commands to add.</param>
    public void AddRange(int[] commands) {
      // Unlike Add, ids here are not validated.
      this.list.AddRange(commands);
      foreach (int command in commands) {
        this.UpdateParent(command);
      }
      this.Update();
      return;
    }

    /// <summary>
    /// Adds a command to the collection.
    /// </summary>
    /// <param name="commandId">The command id to add.</param>
    public void Add(int commandId) {
      this.Validate(commandId);
      this.list.Add(commandId);
      this.UpdateParent(commandId);
      this.Update();
      return;
    }

    /// <summary>
    /// Adds a command to the collection.
    /// </summary>
    /// <param name="commandId">The command id to add.</param>
    public void Add(CommandId commandId) {
      this.Add((int)commandId);
    }

    /// <summary>
    /// Inserts a command into the collection at the specified index.
    /// </summary>
    /// <param name="index">The location index to insert the command.</param>
    /// <param name="commandId">The command id to insert.</param>
    public void Insert(int index, int commandId) {
      this.Validate(commandId);
      this.list.Insert(index, commandId);
      this.UpdateParent(commandId);
      this.Update();
    }

    /// <summary>
    /// Inserts a command into the collection at the specified index.
    /// </summary>
    /// <param name="index">The location index to insert the command.</param>
    /// <param name="commandId">The command id to insert.</param>
    public void Insert(int index, CommandId commandId) {
      this.Insert(index, (int)commandId);
    }

    /// <summary>
    /// Copies the collection to an array of commands.
    /// </summary>
    /// <param name="items">The array to copy to.</param>
    /// <param name="index">The index to start from.</param>
    public void CopyTo(int[] items, int index) {
      this.list.CopyTo(items, index);
    }

    /// <summary>
    /// Removes all commands from the collection.
    /// </summary>
    public void Clear() {
      // Clearing and removal flag the owner first, and children already marked as selector
      // children keep their style, parent and hidden state.
      this.Update();
      this.list.Clear();
    }

    /// <summary>
    /// Removes a command from the collection.
    /// </summary>
    /// <param name="index">The index of the command to remove.</param>
    public void RemoveAt(int index) {
      this.Update();
      this.list.RemoveAt(index);
    }

    /// <summary>
    /// Returns the index of command id.
    /// </summary>
    /// <param name="commandId">The command ID to search for.</param>
    /// <returns>Returns the index of the command id.</returns>
    public int IndexOf(int commandId) {
      // Only fixed items are searched; a virtual list always returns -1.
      int nCount = this.list.Count;

      int n = 0;
      while (true) {
        if (n >= nCount)
          return -1;

        if ((int)this.list[n] == commandId)
          return n;

        n++;
      }
    }

    /// <summary>
    /// Returns true of there is an id in the collection.
    /// </summary>
    /// <param name="commandId">The command ID to search for.</param>
    /// <returns>True if the collection contains the id.</returns>
    public bool Contains(int commandId) {
      return this.IndexOf(commandId) >= 0 ? true : false;
    }
  }

}
