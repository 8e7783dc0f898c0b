/*
 * A shared do-nothing command with an empty name. Its Execute always reports failure, and it never
 * offers undo.
 */
namespace Elsalix.PowerView.Presentation.Commands
{
	public class EmptyCommand : ICommand
	{
		private static readonly EmptyCommand _instance = new EmptyCommand();
		public static EmptyCommand Instance { get { return _instance; } }

		public string Name
		{
			get { return ""; }
		}

		public bool Execute()
		{
			return false;
		}

		public void Undo()
		{
		}

		public void Redo()
		{
		}

		public bool CanUndo
		{
			get { return false; }
		}
	}
}
