using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Energy
{
    /// <summary>
    /// The tariffs of a record, and the contents of the tariff file (Tariff.trf, written as XML by
    /// TariffFileSerializer).
    /// </summary>
    [Serializable]
    public class TariffCollection : List<Tariff>
    {
    }
}
