/*
 * Supplies display names for the group, channel and measurement levels of a hierarchical column
 * table.
 */
namespace Elsalix.PowerView.Presentation
{
  using Elsalix.PowerView.PQ;

  public interface IHierarchicalColumnTableFormatter
  {
    string GetGroupName(QuantityInfo quantityInfo);

    string GetChannelName(QuantityInfo quantityInfo);

    string GetMeasurementName(IPQMeasurementInfo valueMeasurement);
  }
}
