/*
 * Answers, per instrument model, whether signalling, harmonic and THD channels are excluded. The
 * three methods apply the same rule. Two models exclude only when HardwareVersionExtended parses
 * to 6 or more: "6" excludes and "5" keeps. Three other models always exclude, and any other model
 * never does.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors
{
  public class HardwareBasedDependencies
  {
    private readonly PQInstrument _pqInstrument;

    public HardwareBasedDependencies(PQInstrument instrument)
    {
      _pqInstrument = instrument;
    }

    public bool ExcludeSignalling()
    {
      switch (_pqInstrument.InstrumentModel)
      {
        case PVInstrument.MI3292X2:
        case PVInstrument.MI3292X4:
          {
            // The version string is parsed only for these two models. A value that is not an
            // integer throws from int.Parse instead of giving false.
            var versionNumber = int.Parse(_pqInstrument.HardwareVersionExtended);
            if (versionNumber >= 6)
              return true;

            // Leaving the switch here means an older hardware version falls through to the false
            // result below.
            break;
          }
        case PVInstrument.MI2392X2:
        case PVInstrument.MI2392X4:
        case PVInstrument.MI2291X24:
          return true;
      }

      return false;
    }

    public bool ExcludeHarmonics()
    {
      switch (_pqInstrument.InstrumentModel)
      {
        case PVInstrument.MI3292X2:
        case PVInstrument.MI3292X4:
          {
            var versionNumber = int.Parse(_pqInstrument.HardwareVersionExtended);
            if (versionNumber >= 6)
              return true;

            break;
          }
        case PVInstrument.MI2392X2:
        case PVInstrument.MI2392X4:
        case PVInstrument.MI2291X24:
          return true;
      }

      return false;
    }

    public bool ExcludeThd()
    {
      switch (_pqInstrument.InstrumentModel)
      {
        case PVInstrument.MI3292X2:
        case PVInstrument.MI3292X4:
          {
            var versionNumber = int.Parse(_pqInstrument.HardwareVersionExtended);
            if (versionNumber >= 6)
              return true;

            break;
          }
        case PVInstrument.MI2392X2:
        case PVInstrument.MI2392X4:
        case PVInstrument.MI2291X24:
          return true;
      }

      return false;
    }
  }
}
