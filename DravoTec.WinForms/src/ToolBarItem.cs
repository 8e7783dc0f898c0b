/*
 * A toolbar entry that refers to a command by ID and resolves it against its owner toolbar's
 * command collection. Until it has an owner, it keeps only the raw value. Assigning the owner or
 * CommandId looks the command up, and for selector commands it brings the toolbar's selection in
 * line with the checked sub-commands. Persistence stores the resolved command's ID, or -1 when
 * there is none.
 */
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Summary description for ToolBarItem.
	/// </summary>
	sealed public class ToolBarItem : IPersistable
	{
		/// <summary>
		/// Holds the raw command ID while no owner is set, and the index within the owner's command
		/// collection after resolution.
		/// </summary>
		int m_CommandIndex;
		internal System.Drawing.Rectangle bounds;
		ToolBar m_Owner;
		ICommand m_Command;
		
		public 		ToolBarItem() : base() 																
			{ }
		public 		ToolBarItem(int commandId) : this() 					
			{ m_CommandIndex = commandId; }
		public 		ToolBarItem(CommandId commandId) : this((int)commandId) 		
			{ }
		internal 	ToolBarItem(ToolBar owner) : this() 					
			{ m_Owner = owner; }
		internal	ToolBarItem(ToolBar owner, int commandId) : this(owner) 
			{ CommandId = commandId; }

		#region IPersistable Members
		void IPersistable.Serialize(bool reading, IPersistBase p)
		{
			int commandId = 0;
			// When writing, an item with no resolved command is stored as -1, which clears the
			// command again on reading.
			if (! reading)
			{
				if (m_Command != null)
					commandId = m_Command.ID;
				else
					commandId = -1;
			}
			p.Serialize("Cmd", ref commandId, 0);
			if (reading)
				CommandId = commandId;
		}
		#endregion

		internal int CommandIndex
		{ get { return m_CommandIndex; } }
		internal ICommand Command
		{ get { return m_Command; } }

		internal ToolBar ToolBar
		{
			get { return m_Owner;} 
			set
			{
				if (m_Owner != value)
				{
					m_Owner = value;
					// Moving to another toolbar resolves the stored value against the new owner's
					// commands.
					CommandId = m_CommandIndex;
				}
			}
		}
		public int CommandId
		{
			get 
			{
				if (m_Command == null)
					return -1;
				return m_Command.ID;  
			}
			set
			{
				if (value == -1) 
				{
					m_CommandIndex = -1;
					m_Command = null;
				}
				else
				{
					if (m_Owner != null)
					{
						ICommandCollection commands = ((IToolBar)m_Owner).Commands;
						m_CommandIndex = commands.GetCommandIndexFromID(value);
						m_Command = commands.GetCommandFromIndex(m_CommandIndex);
						if (m_Command != null && (m_Command.Style & CommandStyles.Selector) != 0)
						{
							ISubCommandList subCommands = m_Command.SubCommands;
							m_Owner.SuppressSelection();
							// A virtual list simply selects its first entry. Otherwise each
							// sub-command is looked up, and every checked one is selected by its
							// position i.
							if ((m_Command.Style & CommandStyles.VirtualList) != 0)
								subCommands.SelectedIndex = 0;
							else
							{
								int count = subCommands.Count;
								for (int i = 0; i < count; i++)
								{
									ICommand subCommand = commands[subCommands[i]];
									if (subCommand.Checked)
										m_Owner.SelectSubCommand(m_Command, i);
								}
							}
						}
						m_Owner.Repaint();
					}
					else
						m_CommandIndex = value;
				}
			}
		}
	}
}
