/*
 * Selects the channels the EN50160 report applies to. It keeps every channel of the record except
 * those whose base quantity, ignoring qualifier and sign, is frequency or neutral frequency.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.EN50160
{
	public class En50160ApplicableChannels : IApplicableChannels
	{
		public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord rec)
		{
			// Because this is an iterator, the null check runs when enumeration begins, not when
			// the method is called.
			if (rec == null)
			{
				throw new ArgumentNullException();
			}

			var channels = rec.PQRecord.PQChannels;
			foreach (var channel in channels)
			{
				if (channel.QuantityInfo.QuantityTypeWithoutQualifierAndSign != QuantityType.FrequencyNeutral
				    && channel.QuantityInfo.QuantityTypeWithoutQualifierAndSign != QuantityType.Frequency)
				{
					yield return channel;
				}
			}
		}
	}
}
