/*
 * Holds one command's settings for building its menu items. The constructor copies the command,
 * its collection, both handlers and the UI object, then derives IsOwnerDraw and the paint flags
 * from the command's style. Every field is set once here, and nothing in this class changes them
 * afterwards.
 */
using System.Resources;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    sealed class CommandItemState
    {
        internal CommandStyles Style;

        internal ICommandCollection Commands;
        internal CommandPaintFlags PaintFlags;
        internal ICommand Command;
        internal CommandEventHandler Handler;
        internal CommandEventHandler ExternalHandler;
        internal int          Id;
        internal bool       IsExternal;
        internal bool       IsOwnerDraw;
        internal IUIObject UIObject;

        internal CommandItemState(ICommandCollection col, ICommand command, CommandEventHandler handler, bool bSub, CommandEventHandler handler1, IUIObject iu)
        {
            // propagate
            this.Commands = col;
            this.Command = command;
            this.Style = command.Style;
            this.Handler = handler;
            this.ExternalHandler = handler1;
            this.Id = command.ID;
            IsOwnerDraw = (Style & CommandStyles.OwnerDraw) != 0;
            this.IsExternal = bSub;
            this.UIObject = iu;

            PaintFlags = CommandPaintFlags.List   | CommandPaintFlags.NoSelector
                  | CommandPaintFlags.MenuBar | CommandPaintFlags.Text;

            // A virtual list forces owner draw even when the style lacks OwnerDraw, and it
            // suppresses images. Any other style gets ComboEdit instead.
            if ((Style & CommandStyles.VirtualList) != 0)
            {
                PaintFlags |= CommandPaintFlags.NoImage;
                IsOwnerDraw = true;
            }
            else
                PaintFlags |= CommandPaintFlags.ComboEdit;

            if (handler != null)
                PaintFlags |= CommandPaintFlags.NoListSel;

            // PreferImage is tested last so it overrides the earlier steps. It clears NoImage and
            // NoListSel even when VirtualList or a non-null handler set them.
            if ((Style & CommandStyles.PreferImage) != 0)
            {
                PaintFlags |= CommandPaintFlags.MenuFixes;
                PaintFlags &= ~(CommandPaintFlags.NoImage | CommandPaintFlags.NoListSel);
            }
        }
    }
}
