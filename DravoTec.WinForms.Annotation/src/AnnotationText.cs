/*
 * Draws a block of text inside a filled, bordered box and lets the user edit it in place through a
 * WinForms TextBox that exists only while the object is active. SizeToFit measures the text and
 * resizes the box; when there is no Collection to measure with, sizePending defers that work until
 * SetContainer attaches the object. RotateBounds keeps orientation as quarter turns from 0 to 3,
 * and PaintText and SizeToFit both use it. ApplyDrag can swap in a temporary pixel-sized font,
 * which ResetBounds disposes and reverts. Serialize reads and writes the text settings on top of
 * the base object's state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Annotation {
  public class AnnotationText : AnnotationObject {
    public AnnotationText() {
      editor = null;
      // LineLimit is the flag that WordWrap reports, so new objects wrap by default.
      textStyle = DrawTextStyles.LineLimit;
      orientation = 0;
      align = StringAlignment.Near;
      lineAlignment = StringAlignment.Near;
      text = "Text";
      textColor = Color.Black;
      sizePending = false;
    }

    public AnnotationText(string text) : this() {
      this.text = text;
      SizeToFit();
    }

    /// <summary>
    /// A null currentFont means MyFont falls back to the host's default font; previousFont keeps
    /// the font that a drag-scaled font replaced, so ResetBounds can restore it.
    /// </summary>
    internal Font currentFont, previousFont;
    private bool fontScaled;

    internal TextBox editor;
    internal string text;
    internal int orientation;
    internal Color textColor;
    internal StringAlignment lineAlignment;
    internal StringAlignment align;
    /// <summary>
    /// Set when sizing was requested before a Collection existed; cleared by sizing and by a manual
    /// resize.
    /// </summary>
    internal bool sizePending;
    private DrawTextStyles textStyle;

    
    /// <summary>
    /// Layout bounds shrunk by the border width on every side, e.g. 100x40 with a 2-pixel border
    /// gives 96x36, so the text and the editor stay inside the border.
    /// </summary>
    protected virtual Rectangle TextRect {
      get {
        Rectangle r = LayoutBounds;
        r.Inflate(-BorderLine.Width, -BorderLine.Width);
        return r;
      }
    }

    
    /// <summary>
    /// Keeps the live editor over the text area whenever the bounds change.
    /// </summary>
    protected override void CommitBounds(bool reAttach) {
      base.CommitBounds(reAttach);
      PositionEditor();
    }

    
    protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r) {
      r = base.NormalizeRect(r);

      gx.FillRectangle(FillBrush, r.X, r.Y, r.Width, r.Height);
      gx.DrawRectangle(BorderPen, r.X, r.Y, r.Width, r.Height);

      // The text is drawn with no current object set, and the previous value is put back
      // afterwards.
      object currentObject = gx.CurrentObject;
      if (currentObject != null) {
        gx.CurrentObject = null;
      }

      PaintText(gx);

      if (currentObject != null) {
        gx.CurrentObject = currentObject;
      }
    }

    
    protected virtual void SizeToFit(System.Drawing.Graphics g) {
      Size s = g.MeasureString(text, MyFont).ToSize();
      // Odd orientations are quarter or three-quarter turns, so the measured width and height
      // swap.
      if ((orientation & 1) == 1) {
        int t = s.Width;
        s.Width = s.Height;
        s.Height = t;
      }
      Rectangle r = ObjectRect;
      // Border on both sides plus one pixel, e.g. text 50x14 with a 1-pixel border gives 53x17.
      r.Width = s.Width + BorderLine.Width * 2 + 1;
      r.Height = s.Height + BorderLine.Width * 2 + 1;
      ObjectRect = r;

      sizePending = false;
      CommitBounds(false);
    }

    internal void PaintText(IGraphicsEx gx) {
      Rectangle textRect = TextRect;
      Point center = new Point((textRect.Left + textRect.Right + 1) / 2, 
        (textRect.Top + textRect.Bottom + 1) / 2);
      // Moves the rectangle so its centre sits at the origin before rotating.
      textRect.Offset(-center.X, -center.Y);
      int turn = 0;
      // Each pass turns the rectangle a quarter about the origin, e.g. (-10,-5,10,5) becomes
      // (5,-10,-5,10); after NormalizeRect that is a 10x20 box, which swaps width and height.
      while (turn < orientation) {
        textRect = Rectangle.FromLTRB(-textRect.Top, 
          textRect.Left, -textRect.Bottom, 
          textRect.Right);
        turn++;
      }
      textRect.Offset(center.X, center.Y);
      textRect = base.NormalizeRect(textRect);
      DrawText drawText = new DrawText(textColor, align, lineAlignment, textStyle, orientation * 900, true);
      drawText.DrawString(gx, MyFont, text, ref textRect);
      drawText.Dispose();
    }

    internal override void ResizeBounds(int dx, int dy, bool constrain, HitFlag hit, bool update) {
      base.ResizeBounds(dx, dy, constrain, hit, update);
      // A user resize cancels any deferred auto-size, so attaching later does not overwrite the
      // chosen size.
      sizePending = false;
    }

    internal void PositionEditor() {
      if (editor != null) {
        Rectangle rectangle = TextRect;
        editor.Location = new Point(rectangle.X, rectangle.Y);
        editor.Width = rectangle.Width;
        editor.Height = rectangle.Height;
        editor.Refresh();
      }
    }

    /// <summary>
    /// A SecurityException from focusing is ignored, so the editor stays shown without focus.
    /// </summary>
    internal void FocusEditor() {
      try {
        if (editor != null) {
          editor.Focus();
          editor.SelectAll();
        }
      } catch (System.Security.SecurityException) {}
    }

    internal override void SetContainer(Annotations container) {
      // When detached, or when the container has no Container, an open editor is closed first,
      // which copies its text back. Deferred sizing runs once the object is attached.
      if ((container == null) || (container.Container == null)) {
        OnSelectionChanged(false);
      }
      base.SetContainer(container);
      if (sizePending) {
        SizeToFit();
      }
    }
    
    protected Font MyFont {
      get {
        if (currentFont != null) {
          return currentFont;
        }
        if (HostContainer != null) {
          return HostContainer.DefaultFont();
        }
        return null;
      }
    }

    /// <summary>
    /// Handles win first. Without an editor and with Level2 set, a point in the text area gets the
    /// full move and resize flags. Otherwise the point must lie within the bounds grown by 3
    /// pixels, and Level1 and Level2 add their own flags.
    /// </summary>
    internal override HitFlag HitTest(Point point) {
      if (!base.IsVisible) {
        return HitFlag.NoHit;
      }

      HitFlag hitFlag = HitTestHandles(point);
      if (hitFlag > 0) {
        return hitFlag;
      }

      Rectangle rect;
      if ((editor == null) && ((Options & Direction.Level2) == Direction.Level2)) {
        rect = TextRect;
        if (rect.Contains(point)) {
          return (HitFlag.Select | HitFlag.DragMove | HitFlag.KeyNoHit | HitFlag.Resizable | HitFlag.Move);
        }
      }

      rect = LayoutBounds;
      rect.Inflate(3, 3);
      if (!rect.Contains(point)) {
        return HitFlag.NoHit;
      }

      hitFlag = HitFlag.Select;
      if ((Options & Direction.Level1) == Direction.Level1) {
        hitFlag |= (HitFlag.DragMove | HitFlag.LastModify);
      }
      if ((Options & Direction.Level2) == Direction.Level2) {
        hitFlag |= HitFlag.Modify;
      }
      return hitFlag;
    }

    /// <summary>
    /// Selecting builds the editor only once, sets it up and parents it to the host window.
    /// Deselecting copies its whole text back, removes it and moves focus to the parent of the host
    /// window.
    /// </summary>
    internal override void OnSelectionChanged(bool selected) {
      if (selected) {
        if (editor != null) {
          return;
        }
        editor = new TextBox();
        editor.Font = MyFont;
        editor.Location = new Point(0, 0);
        editor.Text = text;
        editor.BorderStyle = BorderStyle.None;
        editor.AcceptsReturn = true;
        editor.Multiline = true;
        if (FillColor == Color.Transparent) {
          editor.BackColor = Color.White;
        } else {
          // Forces full opacity while keeping the fill's colour.
          editor.BackColor = Color.FromArgb(255, FillColor);
        }
        // With wrapping off the editor scrolls both ways instead of wrapping.
        if ((textStyle & DrawTextStyles.LineLimit) == 0) {
          editor.ScrollBars = ScrollBars.Both;
        } else {
          editor.WordWrap = true;
        }
        PositionEditor();
        editor.Parent = (Control)HostContainer.Window;
        editor.Show();
        FocusEditor();
      } else {
        if (editor == null) {
          return;
        }
        editor.SelectAll();
        text = editor.SelectedText;
        try {
          editor.Hide();
          editor.Parent.Controls.Remove(editor);
        } catch (System.Security.SecurityException) {}
        editor = null;
        if (HostContainer != null) {
          try {
            Control control = (Control)HostContainer.Window;
            control.Parent.Focus();
          } catch (System.Security.SecurityException) {}
        }
      }
      Invalidate();
    }

    internal override void RotateBounds(bool reverse, Point center) {
      // Adding 3 is one turn back modulo 4, e.g. 0 reversed gives 3.
      this.orientation = (this.orientation + (reverse ? 3 : 1)) % 4;
      base.RotateBounds(reverse, center);
    }

    internal override bool ApplyDrag(Point current, Point original) {
      bool changed = base.ApplyDrag(current, original);
      if (changed) {
        // Only an upward drag rescales the font. Points convert to pixels at 96/72 and are scaled
        // by the Y ratio, e.g. 12 pt with current.Y 50 and original.Y 100 gives 16 × 0.5 = 8
        // pixels. A font already in pixels is left as is.
        if (current.Y < original.Y) {
          Font font = MyFont;
          if (font.Unit != GraphicsUnit.Pixel) {
            Font scaled = new Font(font.FontFamily, 
              font.SizeInPoints * 96.0f / 72.0f * current.Y / original.Y, 
              font.Style, GraphicsUnit.Pixel, 
              font.GdiCharSet, font.GdiVerticalFont);
            previousFont = currentFont;
            currentFont = scaled;
            fontScaled = true;
          }
        }
      }
      return changed;
    }

    /// <summary>
    /// Undoes a drag: disposes the scaled font and restores the one it replaced.
    /// </summary>
    internal override void ResetBounds() {
      base.ResetBounds();
      if (fontScaled) {
        currentFont.Dispose();
        currentFont = previousFont;
        previousFont = null;
        fontScaled = false;
      }
    }

    /// <summary>
    /// The same calls serve saving and loading; the third argument is the default used for that
    /// key.
    /// </summary>
    protected override void Serialize(bool saving, DravoTec.WinForms.Internal.IPersistBase pers) {
      base.Serialize(saving, pers);
      pers.Serialize("Orientation", ref orientation, 0);
      textStyle = (DrawTextStyles) pers.Serialize("TextStyle", textStyle, DrawTextStyles.LineLimit);
      pers.Serialize("Text", ref text);
      pers.Serialize("TextColor", ref textColor);
      pers.Serialize("Font", ref currentFont);
      align = (StringAlignment) pers.Serialize("Align", align, StringAlignment.Near);
      lineAlignment = (StringAlignment) pers.Serialize("LineAlignment", lineAlignment, StringAlignment.Near);
    }

    /// <summary>
    /// Only currentFont is disposed here.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (currentFont != null) {
        currentFont.Dispose();
        currentFont = null;
      }
      base.Dispose(disposing);
    }

    public string Text {
      get {
        return text;
      }
      set {
        text = value;
        SizeToFit();
      }
    }

    /// <summary>
    /// Assigning null makes MyFont fall back to the host's default. Either way the box is resized.
    /// </summary>
    public Font Font {
      get {
        return currentFont;
      }
      set {
        currentFont = value;
        SizeToFit();
      }
    }

    public Color TextColor {
      get {
        return textColor;
      }
      set {
        textColor = value;
      }
    }

    public StringAlignment Align {
      get {
        return align;
      }
      set {
        align = value;
      }
    }

    public StringAlignment LineAlignment {
      get {
        return lineAlignment;
      }
      set {
        lineAlignment = value;
      }
    }

    /// <summary>
    /// Unlike RotateBounds, this setter neither keeps the value within 0 to 3 nor resizes the box.
    /// </summary>
    public int Orientation {
      get {
        return orientation;
      }
      set {
        orientation = value;
      }
    }

    /// <summary>
    /// Sizes now when a Collection supplies measuring graphics; otherwise marks the size as
    /// pending.
    /// </summary>
    public void SizeToFit() {
      if (Collection != null) {
        SizeToFit(Collection.MeasureGraphics);
      } else {
        sizePending = true;
      }
    }

    public bool WordWrap {
      get {
        return ((textStyle & DrawTextStyles.LineLimit) != 0);
      }
      set {
        if (value) {
          textStyle |= DrawTextStyles.LineLimit;
        } else {
          textStyle &= ~DrawTextStyles.LineLimit;
        }
      }
    }

    /// <summary>
    /// Inverted flag: ClipText set means Clip reads false.
    /// </summary>
    public bool Clip {
      get {
        return ((textStyle & DrawTextStyles.ClipText) == 0);
      }
      set {
        if (!value) {
          textStyle |= DrawTextStyles.ClipText;
        } else {
          textStyle &= ~DrawTextStyles.ClipText;
        }
      }
    }

    /// <summary>
    /// True while the in-place editor exists; setting it opens or closes the editor through
    /// OnSelectionChanged.
    /// </summary>
    public bool Active {
      get {
        return (editor != null);
      }
      set {
        if (value != Active) {
          OnSelectionChanged(value);
        }
      }
    }
  }
}
