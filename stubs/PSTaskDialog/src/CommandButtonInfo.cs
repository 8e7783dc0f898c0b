// Stand-in for PSTaskDialog's command-button descriptions and the adapter that hands a list of them to
// TaskDialogManager as its "|"-separated command-button text (title, then "\n" and the description).
using System.Collections.Generic;
using System.Linq;

namespace PSTaskDialog
{
    /// <summary>One command button of a task dialog: its title and the description under it.</summary>
    public interface ICommandButtonInfo
    {
        string Text { get; }

        string Info { get; }
    }

    public class CommandButtonInfo : ICommandButtonInfo
    {
        public CommandButtonInfo(string text, string info)
        {
            Text = text;
            Info = info;
        }

        public string Text { get; }

        public string Info { get; }
    }

    public static class VistaOptionsInputAdapter
    {
        /// <summary>
        /// The buttons in list order, so the index the dialog returns is the button's index in the list.
        /// </summary>
        public static string GetCommandButtons(IEnumerable<ICommandButtonInfo> buttons)
        {
            return string.Join("|", buttons.Select(b => string.IsNullOrEmpty(b.Info) ? b.Text : b.Text + "\n" + b.Info));
        }
    }
}
