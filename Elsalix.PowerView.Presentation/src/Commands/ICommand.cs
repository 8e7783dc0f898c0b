namespace Elsalix.PowerView.Presentation.Commands
{
    /// <summary>
	/// All commands that use command manager must implement this interface
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Returns name of this comand
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Calls execute action set for this command
		/// </summary>
		/// <returns></returns>
		bool Execute();

		/// <summary>
		/// Calls undo action set for this command
		/// </summary>
		void Undo();

		/// <summary>
		/// Calls redo action set for this command
		/// </summary>
		void Redo();

		/// <summary>
		/// Gets a value indicating whether this instance can undo.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is undo executable; otherwise, <c>false</c>.
		/// </value>
		bool CanUndo { get; }
	}
}
