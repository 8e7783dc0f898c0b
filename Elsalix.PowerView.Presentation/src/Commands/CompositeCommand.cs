/*
 * Runs a group of commands as one undoable step. Execute runs them in order, and if one reports
 * failure, it undoes the earlier ones in reverse and stops.
 */
using System;

namespace Elsalix.PowerView.Presentation.Commands
{
	public class CompositeCommand : ICommand
	{
		private readonly string _name;
		private readonly ICommand[] _commands;

		public CompositeCommand(string name, params ICommand[] commands)
		{
			_name = name;
			_commands = commands;
		}

		public string Name
		{
			get { return _name; }
		}

		public bool Execute()
		{
			for (var i = 0; i < _commands.Length; ++i)
			{
				//--exec command
				if (_commands[i].Execute() == false)
				{
					//--execution failed
					Undo(i);

					return false;
				}
			}

			return true;
		}

		private void Undo(int lastCommandIdx)
		{
			// Starts just before the failed command, so that command is never undone. Exceptions
			// from each undo are logged so the remaining undos still run.
			for (var i = lastCommandIdx - 1; i >= 0; --i)
			{
				var command = _commands[i];

				try
				{
					command.Undo();
				}
				catch (Exception ex)
				{
					Common.Log.WriteException(this, ex);
				}
			}
		}

		public void Undo()
		{
			Undo(_commands.Length);
		}

		public void Redo()
		{
			Execute();
		}

		public bool CanUndo
		{
			// Only the last command decides whether the group can be undone.
			get { return _commands[_commands.Length - 1].CanUndo; }
		}
	}
}
