/*
 * Paints commands for toolbars, menus and list-style command bars in a gradient or flat color
 * scheme, and measures owner-drawn menu items. Paint is the central routine: OnDrawItem wraps the
 * WinForms Graphics and routes through it with a shared static CommandPaint, while
 * IUIPaint.PaintImage draws only a button and its image. For each command, Paint fills the
 * background, then the hilite button, owner-drawn content or strip image, check mark, selector box
 * and text, and finally registers the command area; with no command it draws a separator and
 * returns. SetImage supplies the image strip and cell size from which the button size and text
 * gaps are derived. Brushes, ImageAttributes and the grey and check bitmaps are created on first
 * use and released by Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using DravoTec.WinForms.Adornments;

namespace DravoTec.WinForms.Internal
{
  // metalic color scheme (default)
  sealed public partial class PaintXP : ICommandPaint, IUIPaint
  {
    /// <summary>
    /// Each value's number is also its slot in imageAttrs, so Normal caches at 0, Disabled at 1 and
    /// Grayscale at 2.
    /// </summary>
    enum ImageVariant
    {
      Normal,
      Disabled,
      Grayscale,
      Hot
    }

    #region Members

    /// <summary>
    /// Width in pixels of the drop-down selector box at a selector command's right edge; it is
    /// taken out of the owner-draw area and exposed through SelectorBox.
    /// </summary>
    const int ListGapSelector = 11;

    /// <summary>
    /// Padding around an image inside its button, scaled from 2 logical units; used when
    /// cmdStyle.imageGap is negative and by CalcSize.
    /// </summary>
    readonly int gap;
    /// <summary>
    /// Scaled from 4 logical units; half of it offsets separator lines from the item origin.
    /// </summary>
    readonly int gapSpacing;
    /// <summary>
    /// ImageAttributes cached per ImageVariant, built on first use in PaintImageMain and disposed
    /// in DisposeResources.
    /// </summary>
    readonly ImageAttributes[] imageAttrs = new ImageAttributes[3];
    readonly PaintMode mainMenuColorMode;

    /// <summary>
    /// Full button size in screen pixels, recomputed by SetImage from the image size plus gaps.
    /// </summary>
    int width, height;
    /// <summary>
    /// Offset in list mode where the image column ends and the text area begins; kept at width + 2.
    /// </summary>
    int listGapBefore;
    int imageWidth, imageHeight;

    /// <summary>
    /// Color-keyed copy of the whole image strip used for the Disabled overlay; SetImage drops it
    /// when the strip changes.
    /// </summary>
    Bitmap bmGrey;
    Image bmColor;
    /// <summary>
    /// Strip of 7x6 glyph cells loaded by PaintCheckMarks; each MenuPart value picks one cell.
    /// </summary>
    internal Bitmap checkBitmap;

    Font font;
    CommandPaintStyle style;

    Brush brushBackOn, brushBackDown, brushBack;
    Color colorBackBase;
    Color colorBackOnTop, colorBackOnMiddle, colorBackOnBottom;
    Color colorBackDownTop, colorBackDownMiddle, colorBackDownBottom;
    Color colorBackTop, colorBackMiddle, colorBackBottom;
    Color colorBackOff;

    Pen penSeparatorDark;
    
    bool bSystemSynced;

    /// <summary>
    /// Created on first text paint and shared by all instances; the vertical format is a copy of
    /// the horizontal one with vertical direction added.
    /// </summary>
    static StringFormat horzStringFormat, vertStringFormat, sfCenterLeft;
    /// <summary>
    /// Passed by ref into Paint from OnDrawItem, so pens that Paint creates in it persist across
    /// calls.
    /// </summary>
    static CommandPaint cmdPaintStatic; // draw command
    /// <summary>
    /// Subtracted from the measured width in OnMeasureItem.
    /// </summary>
    static int listGapSubmenuDraw;
    /// <summary>
    /// Supplies MenuFont when no font has been set through ICommandPaint.Font.
    /// </summary>
    internal static ICommandUI commandUi;

    #endregion


    #region Construction/Disposal
    public PaintXP()
    {
      // Default cell size of 22 logical units applies until SetImage is called; for example, if
      // LogicalToScreen(22) yields 22, listGapBefore is 24.
      gap = ScaleInfoBase.LogicalToScreen(2);
      gapSpacing = ScaleInfoBase.LogicalToScreen(4);

      this.width = this.height = ScaleInfoBase.LogicalToScreen(22);
      this.listGapBefore = this.width + 2;
      this.imageAttrs = new ImageAttributes[3];

      this.style = CommandPaintStyle.Metallic;
      this.mainMenuColorMode = PaintMode.Classic;
    }

    /// <summary>
    /// Releases the grey strip, the check bitmap, the cached ImageAttributes, brushes and pen; the
    /// strip passed to SetImage is not disposed here.
    /// </summary>
    public void Dispose()
    {
      DisposeGreyImage();
      if (this.checkBitmap != null)
      {
        this.checkBitmap.Dispose();
        this.checkBitmap = null;
      }
      DisposeResources();
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Nulling the field makes PaintImageMain rebuild the grey strip on the next Disabled paint.
    /// </summary>
    void DisposeGreyImage()
    {
      if (this.bmGrey != null)
      {
        this.bmGrey.Dispose();
        this.bmGrey = null;
      }
    }
    void DisposeResources()
    {
      // Walks the three ImageAttributes slots and nulls each, so PaintImageMain would build them
      // again on later use.
      for (int i = 0; i < 3; i++)
      {
        if (this.imageAttrs[i] != null)
        {
          this.imageAttrs[i].Dispose();
          this.imageAttrs[i] = null;
        }
      }

      if (this.brushBackOn != null)
        this.brushBackOn.Dispose();
      if (this.brushBackDown != null)
        this.brushBackDown.Dispose();
      if (brushBack != null)
        brushBack.Dispose();
      if (penSeparatorDark != null)
        penSeparatorDark.Dispose();
    }
    #endregion


    #region ICommandPaint Members

    // UIPaint
    Font ICommandPaint.Font
    {
      get { return this.font; }
      set { this.font = value; }
    }
    CommandPaintStyle ICommandPaint.Style
    {
      get { return this.style; }
      set { this.style = value; }
    }

    void IUIPaint.PaintImage(IGraphicsEx gx, int index, HiliteFlags hilite, CommandStates cmdState, ref Rectangle r, ref CommandPaint cmdStyle)
    {
      // Hovered or checked images get a hilite button; HiliteFlags.Off restores the plain
      // background instead. An index of -1 means no image. The source column is index *
      // imageWidth, e.g. index 3 with 16-pixel cells reads from x = 48.
      bool bOn = (hilite & HiliteFlags.On) != 0;
      bool bDown = (hilite & HiliteFlags.Pushed) != 0;
      bool bChecked = (cmdState & CommandStates.Checked) != 0;
      bool bDisabled = (cmdState & CommandStates.Disabled) != 0;

      if (bOn || bChecked)
      {
        // sync up the style 
        if (!this.bSystemSynced)
          SyncSystem(false, CommandStyles.None);

        this.PaintButton(gx, r.X, r.Y, r.Width, r.Height, bOn, bDown, false);
      }
      else if ((hilite & HiliteFlags.Off) != 0)
      {
        // The background is painted one pixel wider and taller to cover the right and bottom edge
        // that PaintButton's DrawRectangle reaches, then r is restored because the caller sees it
        // by ref.
        r.Width += 1;
        r.Height += 1;
        cmdStyle.DrawBackground(gx, r);
        r.Width -= 1;
        r.Height -= 1;
      }

      if (index == -1)
        return;

      // A negative imageGap in the paint context selects this instance's default gap.
      int gapTrue = cmdStyle.imageGap;
      if (gapTrue < 0)
        gapTrue = gap;

      Rectangle rSrc = new Rectangle(r.X + gapTrue+1, r.Y + gapTrue+1, this.imageWidth, this.imageHeight);
      int indexX = index * this.imageWidth;

      // image
      this.PaintImageMain(gx, ref rSrc, indexX, bDisabled ? ImageVariant.Grayscale : ImageVariant.Normal);

      // FrameDown commands get the arrow box on their right edge over the drawn image.
      if ((cmdState & CommandStates.FrameDown) != 0)
        this.PaintSelectorBox(gx, r.X, r.Y, r.Width, r.Height, bOn, bDisabled);
    }

    Size IUIPaint.CalcSize(int gap)
    {
      // A negative gap selects the default, already screen-scaled gap; any other value is logical
      // and gets scaled.
      if (gap < 0)
        gap = this.gap;
      else
        gap = ScaleInfoBase.LogicalToScreen(gap);
      return CalcSize(gap);
    }
    Size CalcSize(int gap)
    {
      // Scaled image plus a gap on each side plus 2 for the border; e.g. a 16x16 image with gap 2
      // at no scaling gives 22x22, the constructor's default.
      return new Size(ScaleInfoBase.LogicalToScreen(this.imageWidth) + 2 * gap + 2,
        ScaleInfoBase.LogicalToScreen(this.imageHeight) + 2 * gap + 2);
    }

    public void SetImage(Image img, int wImg, int hImg)
    {
      // The strip holds equal cells side by side in one row, wImg by hImg each, addressed by index
      // * imageWidth at y = 0.
      this.bmColor = img;

      this.imageWidth = wImg;
      this.imageHeight = hImg;

      Size size = CalcSize(this.gap);

      this.width = size.Width;
      this.height = size.Height;

      this.listGapBefore = this.width + 2;
      // delete cached grey image
      DisposeGreyImage();
    }

    private void PaintSelectorBox(IGraphicsEx gx, int x, int y, int width, int height, 
      bool bOn, bool bDisabled)
    {
      // The box occupies the rightmost ListGapSelector pixels with the arrow glyph centred in it;
      // when hovered, a dark line separates it from the rest of the button.
      int xBox = x + width - ListGapSelector;
      PaintCheckMarks(gx, MenuPart.Arrow, xBox, y, ListGapSelector, height, bDisabled);

      if (bOn)
        gx.DrawLine(this.penSeparatorDark, xBox, y, xBox, y + height); // left edge
    }

    private void PaintSeparator(IGraphicsEx gx,
      int x, int y, int x2, int y2, ref CommandPaint cmdPaint)
    {
      gx.DrawLine(cmdPaint.penSeparatorDark, x, y, x2, y2);

      // Classic mode adds a light line offset one pixel right and down for an etched look; other
      // modes draw only the dark line, matching the pens created in Paint.
      if (this.mainMenuColorMode == PaintMode.Classic)
      {
        x++;
        x2++;
        y++;
        y2++;
        gx.DrawLine(cmdPaint.penSeparatorLight, x, y, x2, y2);
      }
    }

    // Command handler
    public void Paint(ICommandCollection cmds, IGraphicsEx gx, ref Rectangle r, 
      CommandPaintFlags flags, ICommand cmd, HiliteFlags hiliteFlags, ref CommandPaint cmdPaint, int nCmd, int nExtra)
    {

      // Local x and width may be shifted by MenuFixes while r keeps the caller's bounds; later
      // background and text code uses r where it needs the original cell.
      int x = r.X;
      int y = r.Y;
      int width = r.Width;
      int height = r.Height;

      bool bList = (flags & CommandPaintFlags.List) != 0;
      bool bCombo = (flags & CommandPaintFlags.Combo) != 0;
      bool bComboButton = (flags & CommandPaintFlags.ComboEdit) != 0;

      if (bList)
      {
        // The fill covers only the image column by default; MenuFixes widen the cell 4 pixels to
        // the left and fill the whole row.
        int lenBackground = listGapBefore;
        if ((flags & CommandPaintFlags.MenuFixes) != 0)
        {
          x -= 4;
          width += 4;
          lenBackground = width + 1;
        }

        bool bBrushCreated = false;
        Brush brushBackground;
        if ((flags & CommandPaintFlags.MenuBar) != 0)
        {
          if (this.mainMenuColorMode != PaintMode.Flat)
          {
            bBrushCreated = true;
            brushBackground = Gradient(false, x, y, lenBackground, height, 
              colorBackTop, colorBackMiddle, colorBackBottom);
          }
          else
            brushBackground = SystemBrushes.Control;
        }
        else
        {
          brushBackground = cmdPaint.brushBack;      
        }
        // background
        gx.FillRectangle(brushBackground, x, y, lenBackground, height);

        if (bBrushCreated)      
        {
          brushBackground.Dispose();
        }
      }

      // at this stage we only draw separators
      if (cmd == null)
      {
        // Separator pens are created once and stored in cmdPaint, which the caller keeps by ref;
        // Flat mode creates only the dark pen, since PaintSeparator uses the light one only in
        // Classic mode.
        if (cmdPaint.penSeparatorDark == null)
        {
          if (this.mainMenuColorMode != PaintMode.Flat)
          {
            cmdPaint.penSeparatorDark = new Pen(ProfessionalColors.SeparatorDark);
            cmdPaint.penSeparatorLight = new Pen(ProfessionalColors.SeparatorLight);
          }
          else
          {
            cmdPaint.penSeparatorDark = new Pen(SystemColors.ControlDark);
          }
        }

        if (bList)
        {          
          // In lists the area right of the image column is refilled, and with the Text flag a line
          // runs from the text gap to r.Right.
          int cxGap = x + this.listGapBefore;
          Rectangle r2 = new Rectangle(cxGap, y, width - cxGap+1, height+1);
          
          gx.FillRectangle(cmdPaint.brushBack, r2);

          if ((flags & CommandPaintFlags.Text) != 0)
          {
            gx.DrawLine(cmdPaint.penSeparatorDark, x+cmdPaint.xGapText, y, r.Right, y);
          }
        }
        else
        {
          // Horizontal toolbars get a vertical line inset 3 pixels from the top and 5 from the
          // button bottom; vertical toolbars get a horizontal line across the button width. With
          // gapSpacing 4 the line sits at x + 2.
          if ((flags & CommandPaintFlags.Horz) != 0)
          {
            int cx = x + this.gapSpacing / 2;
            PaintSeparator(gx, cx, y + 3, cx, y + this.height - 5, ref cmdPaint);
          }
          else
          {
            int cy = y + this.gapSpacing / 2;
            PaintSeparator(gx, x, cy, x + this.width, cy, ref cmdPaint);
          }
        }
        return;
      }

      // Non-combo items lose 2 pixels of height, leaving a margin under the button and owner-draw
      // area.
      if (!bCombo)
        height -= 2;

      // get some style/state info
      CommandStyles cmdStyle = cmd.Style;
      CommandStates cmdState = cmd.State;

      ISubCommandList subCmds = cmd.SubCommands;

      bool bChecked;
      // NoCheck suppresses the checked look even for a checked command.
      if ((cmdState & CommandStates.Checked) != 0)
        bChecked = (flags & CommandPaintFlags.NoCheck) == 0;
      else
        bChecked = false;

      // hilite states
      bool bDis;
      // ForceDisabled lets the caller grey a command whose own state is enabled; disabled commands
      // never show hover because bOn is cleared below.
      if ((cmdState & CommandStates.Disabled) != 0)
        bDis = true;
      else
        bDis = (flags & CommandPaintFlags.ForceDisabled) != 0;
      bool bOn = (hiliteFlags & HiliteFlags.On) != 0;
      bool bDown = (hiliteFlags & HiliteFlags.Pushed) != 0;

      bool bSelector;
      if ((cmdStyle & CommandStyles.Selector) != 0)
        bSelector = (flags & CommandPaintFlags.NoSelector) == 0;
      else
        bSelector = false;

      if (bDis)
        bOn = false;

      if (bOn || bChecked)
      {
        // A null brushBackDown means system colors have not been synced into this instance yet.
        if (this.brushBackDown == null)
          SyncSystem(false, CommandStyles.None);

        // Checked list rows get a full-row hover button when hovered, otherwise the plain
        // text-area background; then a square button framing the image column, e.g. width 200 and
        // height 20 give a 20x20 box at x.
        if (bChecked && bList)
        {
          if (bOn)
            this.PaintButton(gx, x, y, width, height, true, false, bCombo);
          else
            gx.FillRectangle(cmdPaint.brushBack, x + this.listGapBefore, y, width + 1 - this.listGapBefore, height + 1);

          this.PaintButton(gx, x, y, Math.Min(width, height), height, bOn, false, bCombo);
        }
        else
        {
          cmdPaint.DrawBackground(gx, r);
          PaintButton(gx, x, y, width, height,
            bOn, bDown, bCombo);
        }
      }
      else if ((hiliteFlags & HiliteFlags.Off) != 0)
      {
        // The Off state repaints one pixel wider; in lists it skips the image column so only the
        // text area is restored.
        Rectangle rBack = new Rectangle(x, y, r.Width + 1, r.Height);
        if (bList)
        {
          rBack.X += this.listGapBefore;
          rBack.Width -= this.listGapBefore;
        }
        cmdPaint.DrawBackground(gx, rBack);
      }

      bool bText = (flags & CommandPaintFlags.Text) != 0;
      // TextOnly on either the paint context or the command skips owner draw, image, check mark
      // and selector entirely.
      if (((cmdPaint.cmdStyle | cmdStyle) & CommandStyles.TextOnly) != 0)
      {
        bText = true;
      }
      else
      {
        // common stuff prepared, call Paint
        if ((cmdStyle & CommandStyles.OwnerDraw) != 0 || (flags & CommandPaintFlags.ForceOwnerDraw) != 0)
        {
          // i defaults to the command index; ChildImage passes the value stored at the selected
          // subcommand index, while a VirtualList combo edit passes the selected index itself
          // unless NoListSel is set.
          int i = nCmd;
          DrawItemCmdState execState = DrawItemCmdState.Default;

          if (bOn)
            execState |= DrawItemCmdState.Selected;

          if ((flags & CommandPaintFlags.Toolbar) != 0)
            execState |= DrawItemCmdState.Toolbar;

          // if the command supports child items attempt to print
          // out the selected one
          if ((cmdStyle & CommandStyles.ChildImage) != 0)
          {
            i = subCmds[subCmds.SelectedIndex];
          }
          else if ((cmdStyle & CommandStyles.VirtualList) != 0 && bComboButton)
          {
            if ((flags & CommandPaintFlags.NoListSel) == 0)
              i = subCmds.SelectedIndex;

            execState |= DrawItemCmdState.ComboBoxEdit;
          }

          if (bDis)
            execState |= DrawItemCmdState.Disabled;

          // The selector box is kept out of the owner-draw area so the handler cannot paint over
          // the arrow; the width is restored afterwards for PaintSelectorBox.
          if (bSelector)
            width -= ListGapSelector;

          cmds.OnDrawItem(gx.Graphics, cmdPaint.fontText, cmd.ID, i, x, y, 
            width, height, execState, nExtra);

          if (bSelector)
            width += ListGapSelector;
        }

        int imageIndex = cmd.ImageIndex;
        // NoImage sends the command down the check-mark path, and non-owner-draw commands then get
        // text.
        if ((flags & CommandPaintFlags.NoImage) != 0)
          imageIndex = -1;

        if (imageIndex != -1)
        {
          int xImage = imageIndex * this.imageWidth;
          int cx;
          int cy;

          // Combo images sit 1 pixel (edit) or 3 pixels from the left and top-aligned; other
          // images are inset gap + 1 as in PaintImage.
          if (bCombo)
          {
            cx = bComboButton ? 1 : 3;
            cy = 0;
          }
          else
          {
            cx = gap + 1;
            cy = gap + 1;
          }

          Rectangle rSrc = new Rectangle(x + cx, y + cy, this.imageWidth, this.imageHeight);
          PaintImageMain(gx, ref rSrc, xImage, bDis ? ImageVariant.Grayscale : ImageVariant.Normal);
        }
        else
        {
          // draw the check mark
          if (bList && bChecked)
            PaintCheckMarks(gx, MenuPart.Check, x, y, this.width, this.height, bDis);

          // Without an image, a non-owner-draw command gets text even when the Text flag was not
          // passed.
          if ((cmdStyle & CommandStyles.OwnerDraw) == 0)
            bText = true;
        }

        if (bSelector)
          PaintSelectorBox(gx, x, y, width, height, bOn, bDis);
      }

      if (bText)
      {
        string s = cmd.Text;
        // Text is greyed only for Disabled without Bold; a disabled bold command uses the normal
        // text brush.
        bool bGrey = (cmdState & (CommandStates.Disabled | CommandStates.Bold)) == CommandStates.Disabled;

        if (bList)
        {
          // this is a list, use our StringFormat
          if (sfCenterLeft == null)
          {
            // Text is centred vertically on y + r.Height / 2, and the hotkey prefix is shown as an
            // underline.
            sfCenterLeft = new StringFormat();
            sfCenterLeft.LineAlignment = StringAlignment.Center;
            sfCenterLeft.HotkeyPrefix = HotkeyPrefix.Show;
          }

          int x2;
          // Combo text starts at a fixed 20 or 21 pixels, menu-bar text at cmdPaint.xGapText,
          // other list text after the image column; IndentText adds 12 pixels.
          if (bCombo)
            x2 = bComboButton ? 20 : 21;
          else if ((flags & CommandPaintFlags.MenuBar) != 0)
            x2 = cmdPaint.xGapText;
          else
            x2 = this.listGapBefore;

          if ((flags & CommandPaintFlags.IndentText) != 0)
            x2 += 12;

          Font fontBold = cmdPaint.fontText;
          // The bold font is made per call and disposed after drawing; the shared fontText is left
          // alone, hence the same Bold test twice.
          if ((cmdState & CommandStates.Bold) != 0)
            fontBold = new Font(fontBold, FontStyle.Bold);

          gx.DrawString(s, fontBold, 
            bGrey ? cmdPaint.brushTextDisabled : cmdPaint.brushText, x + x2, 
            y + r.Height / 2, sfCenterLeft);

          if ((cmdState & CommandStates.Bold) != 0)
            fontBold.Dispose();
        }
        else
        {
          // this is a toolbar, use a non-list StringFormat
          if (horzStringFormat == null)
          {
            horzStringFormat = new StringFormat();
            horzStringFormat.LineAlignment = StringAlignment.Center;
            horzStringFormat.Alignment = StringAlignment.Center;
            horzStringFormat.HotkeyPrefix = HotkeyPrefix.Show;
            vertStringFormat = new StringFormat(horzStringFormat);
            vertStringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
          }

          // Toolbar text is centred in the whole cell; Horz selects the horizontal format,
          // otherwise the vertical copy.
          gx.DrawString(s, cmdPaint.fontText, 
            bGrey ? cmdPaint.brushTextDisabled : cmdPaint.brushText, r,
            ((flags & CommandPaintFlags.Horz) != 0) ? horzStringFormat : vertStringFormat);

          if (bSelector)
            PaintSelectorBox(gx, x, y, width, height, bOn, bDis);
        }
      }

      // Runs after all painting for a real command; the separator path returned earlier.
      RenderCommandObject(cmds, gx, cmd, r, bSelector);
    }

    private void RenderCommandObject(ICommandCollection cmds, IGraphicsEx gx, ICommand cmd, Rectangle r, bool bSelector)
    {
      // Only interactive collections register the command area. The selector box is excluded, the
      // transparent fill is issued while the command is current on gx, and CurrentObject is then
      // reset to null.
      if (!cmds.Interactive)
        return;

      if (bSelector)
        r.Width -= SelectorBox;

      gx.RenderToolBarCommand(cmd.ID, null, r);
      gx.FillRectangle(Brushes.Transparent, r);
      gx.CurrentObject = null;
    }

    public void OnMeasureItem(
      ICommandCollection cmds, MeasureItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd)
    {
      Size menuSizeMin;

      // The font falls back to commandUi.MenuFont when none was set on this instance.
      e.font = (this.font != null) ? this.font : commandUi.MenuFont;

      if (cmd == null)
      {
        // Separators measure 3 logical units in both directions.
        int size = ScaleInfoBase.LogicalToScreen(3);
        e.ItemHeight = size;
        e.ItemWidth = size;
        return;
      }

      if ((flags & CommandPaintFlags.Text) != 0)
      {
        // Text items are one pixel taller than the button and as wide as the text gap plus the
        // measured string; e.g. listGapBefore 24 and a 50.7-pixel string give 74.
        e.ItemHeight = this.height + 1;

        if ((flags & CommandPaintFlags.MenuBar) != 0)
          e.ItemWidth = this.ListGapText;
        else
          e.ItemWidth = this.listGapBefore;

        if ((flags & CommandPaintFlags.MenuBar) != 0)
        {
          // Menu-bar items start from ListGapText and add 12 logical units of padding.
          e.ItemWidth += ScaleInfoBase.LogicalToScreen(12);
        }

        SizeF stringSize = e.Graphics.MeasureString(cmd.Text, e.Font);
        e.ItemWidth += (int)stringSize.Width;
        return;
      }

      // Owner-draw commands let the collection's handler size the item first; other commands use
      // the button size, and the width is then reduced by listGapSubmenuDraw + 4.
      if ((cmd.Style & CommandStyles.OwnerDraw) != 0)
      {
        cmds.OnMeasureItem(e);
        menuSizeMin = new Size(e.ItemWidth, e.ItemHeight);
      }
      else
      {
        menuSizeMin = new Size(this.width, this.height);
      }

      e.ItemWidth = menuSizeMin.Width - listGapSubmenuDraw - 4;
      e.ItemHeight = menuSizeMin.Height;
    }

    public void OnDrawItem(ICommandCollection cmds, DrawItemCmdEventArgs e, 
      CommandPaintFlags flags, ICommand cmd, int nCmd)
    {
      Rectangle rItem = e.Bounds;
      HiliteFlags hiliteFlags;

      // Selected maps to the On hilite; any other state draws as Off.
      if ((e.State & DrawItemCmdState.Selected) != 0)
        hiliteFlags = HiliteFlags.On;
      else
        hiliteFlags = HiliteFlags.Off;

      // Non-combo bounds shrink by one pixel because Paint's fills extend one pixel past the
      // width.
      if ((flags & CommandPaintFlags.Combo) == 0)
        rItem.Width -= 1;
      
      // The static context is synced with system colors the first time, detected by its null
      // brushBack.
      if (cmdPaintStatic.brushBack == null)
        SyncSystem(true, CommandStyles.None);

      // The wrapper is disposed in finally so it is released even if Paint throws.
      IGraphicsEx gx = new GraphicsEx(e.Graphics, false);

      try
      {
        Paint(cmds, gx, ref rItem, flags, cmd, hiliteFlags, ref cmdPaintStatic, nCmd, 0);
      }
      finally
      {
        if (gx != null)
          gx.Dispose();
      }
    }

    #endregion

    public int ListGapText
    {
      // Text start for menu-bar measurement: the image column plus half an image width, e.g. 24 +
      // 16 / 2 = 32.
      get { return this.listGapBefore + this.imageWidth / 2; }
    }

    public Size SizeFull
    {
      get { return new Size(this.width, this.height); }
    }

    public Size SizeGap
    {
      get { return new Size(this.gap, this.gap); }
    }

    public int SeparatorGap
    {
      get { return this.gapSpacing; }
    }


    public int SelectorBox
    {
      get { return ListGapSelector; }
    }


    void PaintCheckMarks(IGraphicsEx gx, MenuPart part, int x, int y, int width, int height, bool bDisabled)
    {
      // The check glyph strip is loaded from an embedded resource once and kept until Dispose.
      if (this.checkBitmap == null)
        this.checkBitmap = new Bitmap(typeof(Chart), "Res.Check.png");

      if (bDisabled)
      {
        // The default ColorMatrix is identity; the translation row adds GrayText's channels, so a
        // black glyph draws in GrayText. The temporary attributes are disposed after the one draw.
        ImageAttributes tmp = new ImageAttributes();
        var colorMatrix = new ColorMatrix();
        Color colorGray = SystemColors.GrayText;
        colorMatrix.Matrix40 = colorGray.R / 255f;
        colorMatrix.Matrix41 = colorGray.G / 255f;
        colorMatrix.Matrix42 = colorGray.B / 255f;
        tmp.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
        // The 7x6 cell at x = 7 * part is centred in the box, e.g. a 22x22 box places it at offset
        // (7, 8).
        gx.DrawImage(this.checkBitmap, 
          new Rectangle(x + (width - 7) / 2, y + (height - 6) / 2, 7, 6),
          7 * (int)part, 0, 7, 6, GraphicsUnit.Pixel, tmp);
        tmp.Dispose();
        return;
      }

      gx.DrawImage(this.checkBitmap, x + (width - 7) / 2, y + (height - 6) / 2,
        new Rectangle(7 * (int)part, 0, 7, 6));
    }

    static Brush Gradient(bool alignVertical, int x, int y, int cx, int cy,
      Color colorTop, Color colorMiddle, Color colorBottom)
    {
      // The caller owns and disposes the returned brush.
      var rClip = new Rectangle(x, y, cx, cy);
      var color1 = colorTop;
      var color2 = colorBottom;

      var linearGradientBrush = new LinearGradientBrush(rClip, color1, color2, 
        alignVertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal);

      // A non-empty middle color replaces the two-color gradient with three stops at 0, 0.5 and 1.
      if (!colorMiddle.IsEmpty)
      {
        var colorBlend = new ColorBlend(3);
        colorBlend.Colors = new Color[3] { colorTop, colorMiddle, colorBottom };
        colorBlend.Positions = new float[3] { 0, 0.5f, 1.0f };
        linearGradientBrush.InterpolationColors = colorBlend;
      }
      return linearGradientBrush;
    }

    private void PaintButton(
      IGraphicsEx gx, 
      int x, int y, int width, int height, 
      bool bOn, bool bDown, bool bNoBorder)
    {
      Brush brush;
      bool bBrushCreated = false;

      // Non-Flat modes build a brush from the Down colors, else the On colors, else the Off color;
      // Down wins over On. Off has no bottom color, so it gets a solid brush.
      if (this.mainMenuColorMode != PaintMode.Flat)
      {
        Color colorTop, colorMiddle, colorBottom;
        if (bDown)
        {
          colorTop = this.colorBackDownTop;
          colorMiddle = this.colorBackDownMiddle;
          colorBottom = this.colorBackDownBottom;
        }
        else if (bOn)
        {
          colorTop = this.colorBackOnTop;
          colorMiddle = this.colorBackOnMiddle;
          colorBottom = this.colorBackOnBottom;
        }
        else
        {
          colorTop = this.colorBackOff;
          colorMiddle = Color.Empty;
          colorBottom = Color.Empty;
        }

        bBrushCreated = true;
        if (!colorBottom.IsEmpty)
          brush = Gradient(true, x, y, width, height, colorTop, colorMiddle, colorBottom);
        else
          brush = new SolidBrush(colorTop);
      }
      else if (!bOn)
      {
        // Flat mode uses the instance's cached brushes, which are not disposed here.
        brush = this.brushBack;
      }
      else if (!bDown)
      {
        brush = this.brushBackOn;
      }
      else
      {
        brush = this.brushBackDown;
      }

      gx.FillRectangle(brush, x, y, width, height);

      // border around button
      if (!bNoBorder)
        gx.DrawRectangle(this.penSeparatorDark, x, y, width, height);

      if (bBrushCreated)
      {
        brush.Dispose();
      }
    }

    /// <summary>
    /// Renders the image strip into a new bitmap using the given attributes
    /// </summary>
    Bitmap ConvertIcon(Image img, ImageAttributes imageAttr)
    {
      // The bitmap is as wide as the whole strip in bmColor and one cell high, whatever image is
      // passed in.
      int w = this.bmColor.Size.Width;
      var rect = new Rectangle(0, 0, w, this.imageHeight);
      var bmp = new Bitmap(w, this.imageHeight);
      var gx = Graphics.FromImage(bmp);
      gx.DrawImage(img, rect, 0, 0, w, this.imageHeight, GraphicsUnit.Pixel, imageAttr);
      gx.Dispose();
      return bmp;
    }

    static void SetImageAttrRemappedColors(
      ImageAttributes imageAttrs, 
      Color colorOld, Color colorNew)
    {
      // A single-entry remap table replaces colorOld with colorNew when drawing.
      ColorMap[] colorMap = new ColorMap[1];
      colorMap[0] = new ColorMap();
      colorMap[0].OldColor = colorOld;
      colorMap[0].NewColor = colorNew;

      imageAttrs.SetRemapTable(colorMap);
    }

    void PaintImageMain(IGraphicsEx gx, ref Rectangle rDest, int xSrc, ImageVariant variant)
    {
      // The Disabled variant falls back to Normal unless the style includes Metallic.
      if (variant == ImageVariant.Disabled && (this.style & CommandPaintStyle.Metallic) == 0)
        variant = ImageVariant.Normal;

      ImageAttributes imageAttr = this.imageAttrs[(int)variant];
      if (imageAttr == null)
      {
        Color colorRemap = Color.Empty;
        ColorMatrix colorMatrix = null;

        imageAttr = new ImageAttributes();
        // Normal needs no matrix; Disabled keeps the colors at 75% alpha; Grayscale mixes weighted
        // channels into each output channel at 50% alpha, so pure red 255 becomes about 76 in each
        // channel.
        switch (variant)
        {
          case ImageVariant.Normal:
            break;
          case ImageVariant.Disabled:
            colorMatrix = new ColorMatrix();
            colorMatrix.Matrix00 = 1f;
            colorMatrix.Matrix11 = 1f;
            colorMatrix.Matrix22 = 1f;
            colorMatrix.Matrix33 = 0.75f;
            colorMatrix.Matrix44 = 1f;
            break;
          case ImageVariant.Grayscale:
            // standard grayscale matrix
            colorMatrix = new ColorMatrix(new float[][] 
            { 
              new float[] { 0.3f, 0.3f, 0.3f, 0, 0 }, 
              new float[] { 0.59f, 0.59f, 0.59f, 0, 0 }, 
              new float[] { 0.11f, 0.11f, 0.11f, 0, 0 }, 
              new float[] { 0, 0, 0, 1, 0, 0 }, 
              new float[] { 0, 0, 0, 0, 1, 0 }, 
              new float[] { 0, 0, 0, 0, 0, 1 } 
            });
            colorMatrix.Matrix33 = 0.5f;
            break;
        }

        if (colorMatrix != null)
        {
          imageAttr.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
          // Slot 0 is ensured whenever a matrix variant is built, because the Disabled overlay
          // draws with imageAttrs[0].
          if (this.imageAttrs[0] == null)
            this.imageAttrs[0] = new ImageAttributes();
        }

        if (!colorRemap.IsEmpty)
          SetImageAttrRemappedColors(imageAttr, Color.Black, colorRemap);

        this.imageAttrs[(int)variant] = imageAttr;
      }

      Rectangle r = rDest;
      // The destination is scaled from logical to screen size while the source cell stays in strip
      // pixels, so images stretch with scaling.
      r.Width = ScaleInfoBase.LogicalToScreen(rDest.Width);
      r.Height = ScaleInfoBase.LogicalToScreen(rDest.Height);

      gx.DrawImage(this.bmColor, r, xSrc, 0, this.imageWidth, this.imageHeight,
        GraphicsUnit.Pixel, imageAttr);

      // The Disabled variant draws the grey strip over the image; colors inside the key range
      // become transparent, and the strip is built once until SetImage or Dispose drops it.
      if (variant == ImageVariant.Disabled)
      {
        if (this.bmGrey == null)
        {
          ImageAttributes tmp = new ImageAttributes();
          tmp.SetColorKey(Color.Black, Color.FromArgb(255, 255, 248));
          this.bmGrey = this.ConvertIcon(this.bmColor, tmp);
          tmp.Dispose();
        }

        gx.DrawImage(this.bmGrey, r, xSrc, 0, this.imageWidth, this.imageHeight,
          GraphicsUnit.Pixel, this.imageAttrs[0]);
      }
    }

    static Color MakeLighter( Color color, int factorPercentage )
    {

      // Blends toward white on a 0–255 scale: 255 keeps the color and 0 gives white; e.g. R 100
      // with factor 128 gives 100 * 128 / 255 + 127 = 177.
      return Color.FromArgb(color.R * factorPercentage / 255 + 255 - factorPercentage,
        color.G * factorPercentage / 255 + 255 - factorPercentage,
        color.B * factorPercentage / 255 + 255 - factorPercentage);
    }
    static SolidBrush MakeLighterBrush( Color color, int factorPercentage )
    {
      return new SolidBrush(PaintXP.MakeLighter(color, factorPercentage));
    }

    static Color GetOpaqueColor(Color color)
    {
      // Rebuilds the color from its RGB channels only, giving full alpha.
      int r = color.R;
      int g = color.G;
      int b = color.B;
      return Color.FromArgb(r, g, b);
    }
  }
}
