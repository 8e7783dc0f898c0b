/*
 * Stamps a PQData's properties with the current user name as author and the local current time as
 * the creation date. The change date is copied from the creation date, so both hold the identical
 * instant.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    using System;
    using Elsalix.PowerView.PQ;

    public class PQDataPropertiesBuilder : IPQDataPropertiesBuilder
    {
        public void Initialize(PQData pqData)
        {
            pqData.PQDataProperties.Author = Environment.UserName;
            pqData.PQDataProperties.DateCreated = DateTime.Now;
            pqData.PQDataProperties.DateChanged = pqData.PQDataProperties.DateCreated;
        }
    }
}
