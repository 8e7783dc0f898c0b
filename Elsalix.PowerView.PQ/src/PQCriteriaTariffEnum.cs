/*
 * A closed set of two tariff values, low with 0 and high with 1. The private constructor stops any
 * further instances, and ToString yields the display name, for example "HighTariff".
 */
namespace Elsalix.PowerView.PQ
{
	using System;
	using Elsalix.PowerView.Common;

	public class PQCriteriaTariffEnum : EnumerationBase<PQCriteriaTariffEnum>
	{
        #region Singleton & creation & destruction  ---------------------------------------

		/// <summary>
		/// The low tariff
		/// </summary>
        public static readonly PQCriteriaTariffEnum LowTariff = new PQCriteriaTariffEnum(0, "LowTariff");

		/// <summary>
		/// The high tariff
		/// </summary>
        public static readonly PQCriteriaTariffEnum HighTariff = new PQCriteriaTariffEnum(1, "HighTariff");

        private PQCriteriaTariffEnum(Int32 value, String displayName) : base(value, displayName) { }
        #endregion

        #region public override String ToString()
        public override string ToString()
		{
			return DisplayName;
		}
		#endregion
	}
}
