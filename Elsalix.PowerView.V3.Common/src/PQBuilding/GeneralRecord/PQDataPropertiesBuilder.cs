/*
 * Fills a PQData's properties with a fixed name, title and version, the current OS user as author,
 * and the local time as creation date.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public class PQDataPropertiesBuilder: IPQDataPropertiesBuilder
    {
        public void Initialize(PQData pqData)
        {
            pqData.PQDataProperties.Name = "PowerQdata";
            pqData.PQDataProperties.Title = "Unspecified";
            pqData.PQDataProperties.Version = "1.0.0.0";
            pqData.PQDataProperties.Author = Environment.UserName;
            pqData.PQDataProperties.DateCreated = DateTime.Now;
            // Copies DateCreated so both dates hold the same instant rather than two separate
            // DateTime.Now reads.
            pqData.PQDataProperties.DateChanged = pqData.PQDataProperties.DateCreated;
        }
    }
}
