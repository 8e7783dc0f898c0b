// Stand-in for PSTaskDialog.TaskDialogManager: shows a TaskDialogForm modally and keeps the index of the clicked command button.
using System.Drawing;
using System.Windows.Forms;

namespace PSTaskDialog
{
    public static class TaskDialogManager
    {
        /// <summary>
        /// Zero-based index, in the "|"-separated list, of the command button clicked in the last
        /// dialog; -1 when it was closed without one.
        /// </summary>
        public static int CommandButtonResult { get; private set; } = -1;

        /// <summary>
        /// Shows a task dialog. Command buttons are separated by "|"; within one, the text after
        /// the first "\n" is its description. The program passes no radio buttons and no
        /// verification text, so neither is drawn.
        /// </summary>
        public static DialogResult ShowTaskDialogBox(string title, string mainInstruction, string content,
            string expandedInfo, string footer, string verificationText, string radioButtons, string commandButtons,
            eTaskDialogButtons buttons, eSysIcons mainIcon, eSysIcons footerIcon)
        {
            using (var form = new TaskDialogForm(title, mainInstruction, content, expandedInfo, footer, commandButtons,
                       false, ToIcon(mainIcon), ToIcon(footerIcon)))
            {
                return Show(form);
            }
        }

        /// <summary>
        /// Shows a dialog of command buttons and returns the clicked button's index, or -1 when it
        /// was cancelled.
        /// </summary>
        public static int ShowCommandBox(string title, string mainInstruction, string content, string commandButtons,
            bool allowCancel = false, Icon commonIcon = null)
        {
            using (var form = new TaskDialogForm(title, mainInstruction, content, "", "", commandButtons, allowCancel,
                       commonIcon, null))
            {
                Show(form);
                return CommandButtonResult;
            }
        }

        private static DialogResult Show(TaskDialogForm form)
        {
            CommandButtonResult = -1;
            var result = form.ShowDialog();
            CommandButtonResult = form.CommandButtonClickedIndex;
            return result;
        }

        private static Icon ToIcon(eSysIcons icon)
        {
            return icon == eSysIcons.Error ? SystemIcons.Error : SystemIcons.Warning;
        }
    }
}
