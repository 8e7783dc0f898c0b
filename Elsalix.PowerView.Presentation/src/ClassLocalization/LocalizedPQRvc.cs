/*
 * Wraps one PQRvc record for grid display. It copies the start time, duration and voltage change
 * values, turns the phase number into text through a decoder chosen elsewhere, and turns the unit
 * into localized text. The column layout is built once and shared by all instances through a
 * static field.
 */
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public class LocalizedPQRvc: ISupportDataGridInfo
	{
		private static DataGridInfo _columnInfoList;

		public virtual DataGridInfo DataGridInfo
		{
			get { return _columnInfoList ?? (_columnInfoList = GetColumnInfoList()); }
		}

		private static DataGridInfo GetColumnInfoList()
		{
			// Using nameof keeps each column key equal to the property it binds to. StartTime is
			// shown through a date converter and is the default sort.
			return new DataGridInfo(
						new DataColumnInfo(nameof(StartTime), FieldAlignment.Center, TypeCode.String,
											new PQProperties.DateConverter(),
											ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
						new DataColumnInfo(nameof(Duration), FieldAlignment.Center, TypeCode.String,
											ColumnInfoOptions.Sort),
						new DataColumnInfo(nameof(DuMax), FieldAlignment.Center, "#,##0.000", TypeCode.Double,
											ColumnInfoOptions.Sort),
						new DataColumnInfo(nameof(DuSs), FieldAlignment.Center, "#,##0.000", TypeCode.Double,
											ColumnInfoOptions.Sort),
						new DataColumnInfo(nameof(Phase), FieldAlignment.Center, TypeCode.String,
											ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
						new DataColumnInfo(nameof(Unit), FieldAlignment.Center, TypeCode.String,
											ColumnInfoOptions.Sort)
					);
		}

		public DateTime StartTime { get; }
		public TimeSpan Duration { get; }
		public string Phase { get; }
		public string Unit { get; }

		public double DuSs { get; }
		public double DuMax { get; }

		public LocalizedPQRvc(ILocalizedPQRvcDecoder decoder, PhaseType pType, PQRvc ipRvc)
		{
			Phase = decoder.GetPhases(pType, ipRvc);
			DuMax = ipRvc.DuMax;
			DuSs = ipRvc.DuSs;
			StartTime = ipRvc.StartTime;
			Duration = ipRvc.Duration;

			// A record with no unit gets Volts written back into the source record itself, not
			// only this wrapper, before its unit text is looked up.
			if (ipRvc.UnitInfo == UnitInfo.Empty)
			{
				ipRvc.UnitInfo = new UnitInfo(Elsalix.PowerView.PQ.Unit.Volts);
			}

			Unit = Localization.GetUnit(ipRvc.UnitInfo);
		}

		public LocalizedPQRvc()
		{
		}
	}
}
