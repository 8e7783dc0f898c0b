/*
 * A property change whose display name shows the old and new text, each shortened for display.
 */
namespace Elsalix.PowerView.Presentation.Commands
{
	public class RenameCommand : PropertyChangeCommand
	{
		public RenameCommand(object instance, string propertyName, object newValue) 
			:base(instance, propertyName, string.Empty, newValue)
		{
		}

		public override string Name
		{
			get
			{
				var oldVal = _oldValue as string;
				oldVal = Simplify(oldVal);
				
				var newVal = _newValue as string;
				newVal = Simplify(newVal);

				return string.Format(Localization.GetString("CommandNodeRename"), oldVal, newVal);
			}
		}

		private string Simplify(string oldVal)
		{
			if (string.IsNullOrEmpty(oldVal))
			{
				return string.Empty;
			}

			oldVal = oldVal.Replace(System.Environment.NewLine, "");

			// Text longer than 20 characters, after line breaks are removed, keeps its first 14
			// characters plus an ellipsis.
			if (oldVal.Length > 20)
			{
				oldVal = oldVal.Substring(0, 14) + "...";
			}

			return oldVal;
		}
	}
}
