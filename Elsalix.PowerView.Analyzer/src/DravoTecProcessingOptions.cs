/*
 * Processing options that always request dummy values for intervals that span too long. They also
 * replace any value that IsFinite rejects with the value given to the constructor.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
  public class DravoTecProcessingOptions : ProcessingOptions
  {
    private readonly double _hidden;

    public override bool InsertDummyValueIfIntervalTimeSpanTooLong
    {
      get { return true; }
    }

    public override double GetSafeDisplayValue(double originalValue)
    {
      if (originalValue.IsFinite()) return originalValue;
      return _hidden;
    }

    public DravoTecProcessingOptions(double valueToUseForHiddenPoints)
    {
      _hidden = valueToUseForHiddenPoints;
    }
  }
}
