/*
 * Presents a voltage-scanner event as a LocalizedPQEvent whose Duration column shows a precomputed
 * duration string. That string is chosen at construction from transient data when available.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
   public class LocalizedVoltScannerEvent : LocalizedPQEvent
    {
        /// <summary>
        /// Cached per instance, unlike the static lists in the sibling classes, so each event
        /// builds its own copy of the column list on first read.
        /// </summary>
        private DataGridInfo _columnInfoList = null;
        #region PublicMethods
        public override DataGridInfo DataGridInfo
        {
            get
            {
                if (_columnInfoList == null)
                {
                    //It is used in GriDataExport and DataGridExport
                    DataGridInfo listOfColdInfo = base.DataGridInfo;

                    List<IDataColumnInfo> tmpList  = new List<IDataColumnInfo>();
                    //Replace column info for duration with WVS duration in the list
                    for (int i = 0; i < listOfColdInfo.Count; i++)
                    {
                        var dataColInfo = listOfColdInfo[i];
                        // The replacement column keeps the header name Duration but reads the
                        // "VSDuration" property and has no options, so it is neither sortable nor
                        // filterable. All other base columns are copied unchanged and in their
                        // original order.
                        if (dataColInfo.ColumnName == nameof(Duration))
                        {
                            dataColInfo = new DataColumnInfo(nameof(Duration),
                                 "VSDuration", FieldAlignment.Center, System.TypeCode.String, ColumnInfoOptions.None);
                        }
                        tmpList.Add(dataColInfo);
                    }

                    _columnInfoList = new DataGridInfo(tmpList);

                }

                return _columnInfoList;
            }
        }

        private readonly string _vsDuration;
        public override string VsDuration => _vsDuration;

        #endregion PublicMethods
        public LocalizedVoltScannerEvent(PQEvent ipEvent)
         : base(ipEvent)
        {
            // Transient angle and count are used only when both are specified; otherwise the
            // inherited Duration is formatted with EventDurationConverter.
            if (ipEvent.TransientAngleSpecified && ipEvent.NumberOfTransientsSpecified)
            {
                _vsDuration = Localization.GetVsTransientDuration(ipEvent.TransientAngle, ipEvent.NumberOfTransients);
            }
            else
            {
                _vsDuration = new EventDurationConverter().ConvertToEventDurationString(Duration);
            }
        }

   
        /// <summary>
        /// Default constructor
        /// </summary>
        public LocalizedVoltScannerEvent() : base() { }
    }
}
