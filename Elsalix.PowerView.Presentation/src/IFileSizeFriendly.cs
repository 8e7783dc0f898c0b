/*
 * Contract for turning a numeric size into display text.
 */
namespace Elsalix.PowerView.Presentation
{
  public interface IFileSizeFriendly
  {
    string GetSizeInfo(double size);
  }
}
