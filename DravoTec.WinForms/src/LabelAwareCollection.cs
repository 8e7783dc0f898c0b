/*
 * Base for collections whose items carry label text, keeping two lazily built caches: how many
 * labels are non-empty, and the largest text width and height together with the index of the label
 * giving each. UpdateText keeps both caches in step as texts change and items are added, inserted
 * or removed, drops a cache when it cannot update it, and asks the ambient to repaint the legend
 * and axes. Loading, ClearCount and the FastLegends style drop the caches, so the next read
 * rebuilds them from the whole list.
 */
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
  public abstract class LabelAwareCollection : RequiresAmbientCollection, IRequiresAmbient, IPersistable, ILabelCollection, ILabelUpdater
  {
    protected LabelAwareCollection(bool supportPosition, RepaintFlags repaintFlags)
      : this(null, supportPosition, repaintFlags) { }
    protected LabelAwareCollection(IAmbient ambient, bool supportPosition, RepaintFlags repaintFlags)
      : base(ambient, supportPosition, repaintFlags)
    {
      // Caches start empty; with an ambient given, the legend box is reloaded to pick up the new
      // list.
      ClearCount();
      if (ambient != null)
        ambient.ReloadLegendBox();
    }

    void IRequiresAmbient.SetAmbient(IAmbient ambient)
    {
      base.SetAmbient(ambient);
      // Under FastLegends the caches are dropped whenever an ambient is attached, so they are
      // rebuilt against it.
      if (ambient.ScaleInfo.IsStyle(ChartStyles.FastLegends))
        ResetSequentialParsing();
      ambient.ReloadLegendBox();
    }

    void IPersistable.Serialize(bool saving, IPersistBase persist)
    {
      Serialize(saving);
    }

    protected void Serialize(bool saving)
    {
      // Only loading drops the caches, since the loaded labels may differ from those measured.
      if (!saving)
        ResetSequentialParsing();
    }

    int ILabelCollection.CountNotEmpty
    {
      get
      {
        // Counted on first read, then kept current by UpdateText until a reset.
        if (!mlIsCachedNotEmptyCount)
          CalcCountNotEmpty();
        return mNotEmptyCount;
      }
    }

    bool ILabelCollection.IsEmpty
    {
      get
      {
        return Count == 0;
      }
    }

    void ILabelCollection.Clear()
    {
      ClearCount();
    }

    Size ILabelCollection.GetTextExtent(IGraphicsEx graphics, Font font, bool cache, out bool measured)
    {
      // The cached extent was measured with mFont; for another font, or while printing, only the
      // two labels recorded as widest and tallest are measured again rather than all of them, and
      // the result is not cached.
      if (mkIsCachedExtents && Count > 0 && (font != mFont || Ambient.ScaleInfo.IsPrinting) && graphics != null)
      {
        ILabelCollection labelCollection = this;
        int width = (int)graphics.MeasureString(labelCollection[mMaxWidthIndex], font).Width;
        int height = (int)graphics.MeasureString(labelCollection[mMaxHeightIndex], font).Height;
        measured = true;
        return new Size(width, height);
      }
      measured = false;
      // Without a cache every label is measured, and the result is kept only when cache is true,
      // along with its font. With a cache and the same font, the stored extent comes back with
      // measured false.
      if (!mkIsCachedExtents)
      {
        GetMaxTextByArea(graphics, font);
        measured = true;
        if (cache)
        {
          mkIsCachedExtents = true;
          mFont = font;
        }
      }
      return mCachedExtent;
    }

    string ILabelCollection.this[int index]
    {
      get
      {
        LabelItem item = this[index] as LabelItem;
        return item.Text;
      }
      set
      {
        LabelItem item = this[index] as LabelItem;
        item.Text = value;
      }
    }

    private void ResetSequentialParsing()
    {
      mkIsCachedExtents = false;
      mlIsCachedNotEmptyCount = false;
    }

    private void GetMaxTextByArea(IGraphicsEx graphics, Font font)
    {
      mCachedExtent = new Size(0, 0);
      ILabelCollection labelCollection = this;
      int count = Count;
      for (int index = 0; index < count; ++index)
      {
        Size size = graphics.MeasureString(labelCollection[index], font).ToSize();
        // Strict comparison keeps the first label reaching each maximum; a later label of equal
        // size leaves the index alone.
        if (size.Width > mCachedExtent.Width) { mCachedExtent.Width = size.Width; mMaxWidthIndex = index; }
        if (size.Height > mCachedExtent.Height) { mCachedExtent.Height = size.Height; mMaxHeightIndex = index; }
      }
    }

    private void CalcCountNotEmpty()
    {
      mlIsCachedNotEmptyCount = true;
      mNotEmptyCount = 0;
      ILabelCollection lc = this;
      int index = 0;
      while (index < Count)
      {
        string s = lc[index];
        if (!string.IsNullOrEmpty(s))
          ++mNotEmptyCount;
        ++index;
      }
    }

    /// <summary>
    /// Drops both caches without touching the items; ILabelCollection.Clear uses only this.
    /// </summary>
    protected void ClearCount()
    {
      mkIsCachedExtents = false;
      mlIsCachedNotEmptyCount = false;
      mMaxWidthIndex = mMaxHeightIndex = 0;
      mNotEmptyCount = 0;
      mCachedExtent = new Size(0, 0);
    }

    protected void UpdateText(int index, string text)
    {
      UpdateText(index, text, false);
    }

    private void UpdateText(int index, string text, bool isNewSlot)
    {
      int count = Count;
      ILabelCollection labelCollection = this;
      // An index outside the list, or a slot being inserted, counts as a new slot, so the old text
      // is empty. Null text on either side counts as empty as well.
      string oldText = (!isNewSlot && index >= 0 && index < count) ? labelCollection[index] : string.Empty;
      if (oldText == null)
        oldText = string.Empty;
      if (text == null)
        text = string.Empty;
      bool layoutChanged = false;
      // The count follows only changes between empty and non-empty; replacing one non-empty text
      // with another leaves it alone.
      if (mlIsCachedNotEmptyCount)
      {
        bool wasEmpty = oldText.Length == 0, isEmpty = text.Length == 0;
        if (wasEmpty && !isEmpty)
        {
          layoutChanged = true;
          ++mNotEmptyCount;
        }
        else if (!wasEmpty && isEmpty)
        {
          layoutChanged = true;
          --mNotEmptyCount;
        }
      }
      if (mkIsCachedExtents)
      {
        Size oldSize = Size.Empty, newSize = Size.Empty;
        // Measured with the font the cache was built with, so sizes compare with mCachedExtent.
        IGraphicsEx g = OleDateConverter.GetGraphicsEx(Ambient);
        try
        {
          oldSize = g.MeasureString(oldText, mFont).ToSize();
          newSize = g.MeasureString(text, mFont).ToSize();
        }
        catch
        {
          mkIsCachedExtents = false;
        }
        ((IDisposable)g).Dispose();
        // If measuring failed, or text as wide as the cached maximum got no wider, the true
        // maximum may have shrunk and is unknown, so the cache is dropped. With a cached width 80,
        // changing an 80-wide label to 60 drops it; changing a 30-wide label to 90 raises the
        // width to 90 and records that index.
        if (!mkIsCachedExtents || (newSize.Width <= oldSize.Width && oldSize.Width == mCachedExtent.Width))
        {
          mkIsCachedExtents = false;
          layoutChanged = true;
        }
        else
        {
          if (newSize.Width > mCachedExtent.Width)
          {
            mCachedExtent.Width = newSize.Width;
            mMaxWidthIndex = index;
            layoutChanged = true;
          }
          if (newSize.Height > mCachedExtent.Height)
          {
            mCachedExtent.Height = newSize.Height;
            mMaxHeightIndex = index;
            layoutChanged = true;
          }
        }
      }
      else
        layoutChanged = true;
      // With no ambient or the NoLegInvalidate style, caches are updated but nothing is repainted.
      if (Ambient == null || Ambient.ScaleInfo.IsStyle(ChartStyles.NoLegInvalidate))
        return;
      RepaintFlags mode = RepaintFlags.LegendBox | RepaintFlags.Axes;
      if (layoutChanged)
      {
        mode |= RepaintFlags.Layout;
        // count was read before the change, so zero means the list was empty.
        if (count == 0)
          mode |= RepaintFlags.Recalc;
      }
      Ambient.Repaint(mode);
    }

    void ILabelUpdater.UpdateText(int index, string text)
    {
      UpdateText(index, text);
    }

    protected override void PrepareItemBeforeAdding(object item, int index)
    {
      base.PrepareItemBeforeAdding(item, index);
      LabelItem ti = item as LabelItem;
      ti.SetCollection(this);
      // Runs before the base places the item, so UpdateText sees the previous count. An inserted
      // slot is new; an item set in place of another takes over the old slot text.
      if (mInserting && index < Count)
      {
        // Recorded indices at or after the insertion point move up so they keep naming the same
        // labels.
        if (mMaxWidthIndex >= index) ++mMaxWidthIndex;
        if (mMaxHeightIndex >= index) ++mMaxHeightIndex;
      }
      UpdateText(index, ti.Text, mInserting);
    }

    public override void Insert(int index, object item)
    {
      // The flag tells PrepareItemBeforeAdding that base.Insert adds a new slot; finally clears it
      // even if the insert throws.
      mInserting = true;
      try
      {
        base.Insert(index, item);
      }
      finally
      {
        mInserting = false;
      }
    }

    public override void RemoveAt(int index)
    {
      // Runs before removal while the old text can still be read, taking it out of the non-empty
      // count.
      UpdateText(index, string.Empty);
      // A removed tallest or widest label leaves the cached maximum unknown.
      if (index == mMaxWidthIndex || index == mMaxHeightIndex)
        mkIsCachedExtents = false;
      base.RemoveAt(index);
      // Labels after the removed one shift down, so the recorded indices follow them.
      if (mMaxWidthIndex > index) --mMaxWidthIndex;
      if (mMaxHeightIndex > index) --mMaxHeightIndex;
    }

    public override void Clear()
    {
      base.Clear();
      // The caches are reset after the items go, to match the empty list.
      ClearCount();
    }

    /// <summary>
    /// mMaxWidthIndex, mMaxHeightIndex and mFont, the font of the cached extent, only mean
    /// something while mkIsCachedExtents is set.
    /// </summary>
    private bool mkIsCachedExtents, mlIsCachedNotEmptyCount, mInserting;
    private int mMaxWidthIndex, mMaxHeightIndex;
    private Size mCachedExtent;
    private int mNotEmptyCount;
    private Font mFont;
  }
}
