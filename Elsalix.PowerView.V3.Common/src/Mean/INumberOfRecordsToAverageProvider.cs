/*
 * Returns how many records to average for a time span and a logged DataNode.
 */
using System;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface INumberOfRecordsToAverageProvider
    {
        int Get(TimeSpan timeSpan, DataNode loggingData);
    }
}
