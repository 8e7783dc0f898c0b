/*
 * Says whether a clipboard transfer removes its source (Cut) or keeps it (Copy).
 */
namespace Elsalix.PowerView.Presentation
{
  public enum CopyMode
  {
    Cut,
    Copy
  }
}
