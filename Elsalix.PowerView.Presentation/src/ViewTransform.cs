using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class ViewTransform
    {
		/// <summary>
		/// Slots 0 to 3 are indexed by PhaseNumber, and slot 4 holds the neutral.
		/// </summary>
		private const int PhaseSlotCount = 5;

		/// <summary>
		/// Builds one table row per quantity, with one cell per phase slot. The row set comes from
		/// the L1 list plus placeholders for quantities that exist only in other phases.
		/// </summary>
		public BindingList<LocalizedRmsSingleRow> GetTableRows(IEnumerable<ScalarValue> list)
		{
			SmartQUList<ScalarValue> rmses = null;
			if (list is SmartQUList<ScalarValue>)
			{
				rmses = list as SmartQUList<ScalarValue>;
			}
			else
			{
				rmses = new SmartQUList<ScalarValue>(list);
			}

			var rows = new BindingList<LocalizedRmsSingleRow>();
			var rmsByPhase = new SmartQUList<ScalarValue>[PhaseSlotCount];
			for (int i = 0; i < PhaseSlotCount; i++)
			{
				rmsByPhase[i] = new SmartQUList<ScalarValue>();
			}
			rmses.ExecuteForAll(
				delegate(ScalarValue rms)
					{
						int phaseNumber = rms.QuantityInfo.PhaseNumber;
						if (rms.QuantityInfo.PhaseType == PhaseType.Neutral)
						{
							phaseNumber = 4;
						}
						// Throws if PhaseNumber is outside 0 to 4.
						rmsByPhase[phaseNumber].Add(rms);
					});


			//check which quantity is present
			var phaseType = rmsByPhase[1];
			for (int phaseTypeNumber = 0; phaseTypeNumber < PhaseSlotCount; phaseTypeNumber++)
			{
				if (phaseTypeNumber == 1) continue; // skip phase L1, since this is what we are looking for
				foreach (ScalarValue rms in rmsByPhase[phaseTypeNumber])
				{
					// prejdi vse nash R-je in pogledaj ali obstaja ekvivalent v L1
					bool found = false;
					foreach (ScalarValue r in phaseType)
					{
						if (RmsSameRow(r, rms))
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						// A NaN placeholder is added to the L1 list so the quantity still gets a
						// row. The L1 cell for it then shows this NaN value.
						phaseType.Add(new ScalarValue(rms.QuantityInfo, rms.UnitInfo, Double.NaN));
					}
				}
			}
			// na ta nacin imamo zagotono vrstice (serije), ki so v fazi L1.

			int rowCount = phaseType.Count; //number of rows in result table
			Log.DebugWriteLine(this, "rowCount=",rowCount.ToString());
			for (int rowIndx = 0; rowIndx < rowCount; rowIndx++)
			{

				ScalarValue src = phaseType[rowIndx];
				// za vsako fazo (LX) in za imamo seznam vseh elementov
				// v tem seznamu poiscemo element s predpisano QuantityQualifier and QuantitySign ali pa vrnemo null če ga ni
				ScalarValue[] phaseArr = new ScalarValue[PhaseSlotCount];
				for (int ph = 0; ph < PhaseSlotCount; ph++)
				{
					SmartQUList<ScalarValue> phase = rmsByPhase[ph];
					phaseArr[ph] = null;
					foreach (ScalarValue phas in phase)
					{
						if (RmsSameRow(src, phas))
						{
							phaseArr[ph] = phas;
							break;
						}
					}
				}
				rows.Add(new LocalizedRmsSingleRow(phaseArr));
			}
			return rows;
		}

		/// <summary>
		/// Same kind of quantity and same unit, and either the same phase type or a neutral
		/// candidate. The sign must also match, but only for Coll, Cos, Thd and Ang.
		/// </summary>
		private static bool RmsSameRow(ScalarValue quantityPhaseL1, ScalarValue singleValue)
		{
			if (singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign == quantityPhaseL1.QuantityInfo.QuantityTypeWithoutQualifierAndSign)
			{
				if (singleValue.QuantityInfo.QuantitySign == quantityPhaseL1.QuantityInfo.QuantitySign || singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign != QuantityType.Coll
						&& singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign != QuantityType.Cos
						&& singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign != QuantityType.Thd
						&& singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign != QuantityType.Ang)
				{
					if (singleValue.UnitInfo.Unit == quantityPhaseL1.UnitInfo.Unit)
					{
						// Units are equal: V/A/W
						if (singleValue.QuantityInfo.PhaseType == quantityPhaseL1.QuantityInfo.PhaseType || singleValue.QuantityInfo.PhaseType == PhaseType.Neutral)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
    }
}
