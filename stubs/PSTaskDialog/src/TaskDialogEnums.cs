// Stand-in for PSTaskDialog's enums: the button set and the system icons the program's task dialogs name.
namespace PSTaskDialog
{
    /// <summary>Standard buttons shown under the command buttons; the program asks only for none.</summary>
    public enum eTaskDialogButtons
    {
        None
    }

    /// <summary>System icons for the main and footer areas of a task dialog.</summary>
    public enum eSysIcons
    {
        Error,
        Warning
    }
}
