/*
 * Shows commands as a standard WinForms context menu. ShowMenu builds a new ContextMenu through
 * GetMenu, which syncs the item painter with the command's style before filling the menu with
 * items. It then shows the menu at the given point over the target. Menu font and check size come
 * from system settings.
 */
using Resources = System.Resources;
using System.Windows.Forms;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    sealed class ContextMenuCommandUI : ICommandUI
    {
        static ContextMenu GetMenu(ICommandCollection col, ICommand command, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handler1, IUIObject iu)
        {
            ContextMenu menu = new ContextMenu();
            CommandMenuItem.SyncPainterStyle(col, command.Style);
            // Only the ExternalHandler bit of flags is read, and it becomes the boolean passed to
            // the item builder.
            CommandMenuItem.BuildMenuItems(col, command, menu, handler, (flags & CommandMenuFlags.ExternalHandler) != 0, handler1, iu);
            return menu;
        }

        void ICommandUI.ShowMenu(object target, Point p, ICommandCollection col, ICommand cmd, CommandEventHandler handler, CommandMenuFlags menuFlags, CommandEventHandler handler1, IUIObject iu)
        {
            ContextMenu menu = GetMenu(col, cmd, handler, menuFlags, handler1, iu);
            menu.Show(target as Control, p);
        }

        Font ICommandUI.MenuFont
        {
            get
            {
                return SystemInformation.MenuFont;
            }
        }

        Size ICommandUI.MenuCheckSize
        {
            get
            {
                return SystemInformation.MenuCheckSize;
            }
        }

        bool ICommandUI.IsClient
        {
            get
            {
                return true;
            }
        }
    }
}
