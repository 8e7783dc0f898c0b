using System;
using System.ComponentModel;

namespace Elsalix.PowerView.Presentation
{
	/// <summary>
	/// Base interface for command which enables undo and redo functionality
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Gets name of the command
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Execute command
		/// </summary>
		/// <returns>Execution result</returns>
		bool Execute();

		/// <summary>
		/// Undo executed command
		/// </summary>
		void Undo();

		/// <summary>
		/// Redo executed command
		/// </summary>
		void Redo();

		/// <summary>
		/// Gets a value indicating whether this command can be undone.
		/// </summary>
		bool CanUndo { get; }
	}

	/// <summary>
	/// Command manage interface controlling undo and redo supporting commands.
	/// </summary>
	public interface ICommandManager : INotifyPropertyChanged
	{
		/// <summary>
		/// Executed command
		/// </summary>
		/// <param name="commmand">Command to be executed</param>
		void Execute(ICommand commmand);

		/// <summary>
		/// Undo previously executed command 
		/// </summary>
		void Undo();

		/// <summary>
		/// Redo previously undone command 
		/// </summary>
		void Redo();

		/// <summary>
		/// Gets a value indicating whether it is possible to undo most recent executed command
		/// </summary>
		bool CanUndo { get; }

		/// <summary>
		/// Gets a value indicating whether it is possible to redo last undone command
		/// </summary>
		bool CanRedo { get; }

		/// <summary>
		/// Checks if the undo stack is OK. If it's not OK then Undo cannot be performed
		/// </summary>
		void ValidateUndoStack();

		/// <summary>
		/// Gets name command to be undone 
		/// </summary>
		string UndoCommandName { get; }

		/// <summary>
		/// Gets name of command to be redone
		/// </summary>
		string RedoCommandName { get; }

		/// <summary>
		/// Gets last executed command to be undone 
		/// </summary>
		ICommand LastAddedCommand { get; }

        /// <summary>
        /// Empties the command history, after which nothing can be undone or redone.
        /// </summary>
        void Clear();

		/// <summary>
		/// Command stack changed event
		/// </summary>
		event EventHandler CommandStackChanged;

		/// <summary>
		/// Undo started event
		/// </summary>
		event EventHandler UndoStarted;

		/// <summary>
		/// Undo done event
		/// </summary>
		event EventHandler UndoDone;

		/// <summary>
		/// Redo started event
		/// </summary>
		event EventHandler RedoStarted;

		/// <summary>
		/// Redo done event
		/// </summary>
		event EventHandler RedoDone;

		/// <summary>
		/// Execute started event
		/// </summary>
		event EventHandler ExecuteStarted;

		/// <summary>
		/// Execute done event
		/// </summary>
		event EventHandler ExecuteDone;
	}
}
