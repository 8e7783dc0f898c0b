/*
 * Flags for display formatting; PlainText is zero, meaning no flag is set.
 */
namespace Elsalix.PowerView.Presentation
{
  using System;

  [Flags]
  public enum DisplayFormatting
  {
    PlainText = 0,
    TreeViewNodeText = 1
  }
}
