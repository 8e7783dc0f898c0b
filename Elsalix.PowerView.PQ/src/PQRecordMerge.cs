/*
 * Joins several single records into one in time order. The records are sorted by start time and
 * checked for mergeable settings, matching channels and no time overlap. The first record is then
 * copied, and each later record's time stamps, channel measurements and event groups are appended
 * in turn. The checks either pass or throw one of the three exceptions declared here.
 * GetMergedRecordsTotalSize runs the same sort and checks and returns the combined sample count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
	/// <summary>
	/// Thrown when records differ in channel count or a channel pair fails CanBeMergedWith.
	/// </summary>
	public class PQMergeChannelsNotEqualException : InvalidOperationException
	{
	}

	/// <summary>
	/// Thrown when a record starts at or before the last time stamp of the record sorted before it.
	/// </summary>
	public class PQMergeRecordsOverlapException : InvalidOperationException
	{
	}

	/// <summary>
	/// Thrown when a later record's properties fail CanBeMergedWith against the first record's
	/// properties.
	/// </summary>
	public class PQMergeMeasurementSettingsNotEqualException : InvalidOperationException
	{
	}

	public class PQRecordMerge
	{
		public static int GetMergedRecordsTotalSize( PQDataSingleRecord[] records )
		{
			IComparer< PQDataSingleRecord > RecordComparer = new CompareByRecordTime();
			// The overlap check in RecordsCanBeMerged compares neighbours, so it depends on this
			// ordering by start time.
			Introsort.Sort( records, RecordComparer );

			var mergedRecordsTotalSize = 0;

			// The check throws on any mismatch, so the result is either the sum of all time-axis
			// lengths or an exception; e.g. records of 144 and 96 samples give 240.
			if ( RecordsCanBeMerged( records ) )
			{
				foreach ( var record in records )
				{
					mergedRecordsTotalSize += record.PQTimeAxis.ActualDateTime.Length;
				}
			}
			return mergedRecordsTotalSize;
		}

		public static PQDataSingleRecord MergeIpRecords( PQDataSingleRecord[] records )
		{
			IComparer< PQDataSingleRecord > RecordComparer = new CompareByRecordTime();
			Introsort.Sort( records, RecordComparer );

			if ( RecordsCanBeMerged( records ) )
			{
				var mergedRecord = new PQDataSingleRecord();

				// Channels and event groups added below go through this reference into the new
				// record's PQRecord.
				var mergedIpRecord     = mergedRecord.PQRecord;

				// Properties start as a shallow copy of the earliest record's properties; counts,
				// times, description and name are overwritten at the end.
				var mergedProperties = records[ 0 ].PQRecordProperties.GetShallowCopy();

				mergedRecord.PQRecordProperties =     mergedProperties;
				mergedRecord.Name                =     "(started merging)";
				// The earliest record's time axis is copied with GetUniqueDeepCopy, then extended
				// by AppendRange for each later record.
				mergedRecord.PQTimeAxis          =     records[ 0 ].PQTimeAxis.GetUniqueDeepCopy();

				foreach ( var pqEvent in records[ 0 ].PQRecord.PQEventGroups )
				{
					mergedIpRecord.PQEventGroups.Add( pqEvent.GetUniqueDeepCopy() );
				}

				if ( records[ 0 ].PQRecord.PQRecordEnergy != null )
				{
					mergedIpRecord.PQRecordEnergy = records[ 0 ].PQRecord.PQRecordEnergy.GetShallowCopy();
				}

				// Take the PQChannels from the first record
				for ( var qi = 0; qi < records[ 0 ].PQRecord.PQChannels.Count; qi++ )
				{
					// Later records' measurements are appended to these copies by position, so
					// channel and measurement order must line up across all records.
					var channel = records[ 0 ].PQRecord.PQChannels[ qi ].GetUniqueDeepCopy();

					mergedIpRecord.PQChannels.Add( channel );
				}

				// Starts at 1 because record 0 already seeded the merged record; records are
				// visited in sorted time order.
				for ( var ri = 1; ri < records.Length; ri++ )
				{
					var recordToMergeFrom   = records[ ri ];

					var dateTimesToMergeFrom = recordToMergeFrom.PQTimeAxis.ActualDateTime;

					mergedRecord.PQTimeAxis.AppendRange( dateTimesToMergeFrom );

					for ( var qi = 0; qi < recordToMergeFrom.PQRecord.PQChannels.Count; qi++ )
					{
						var mergedChannels      = mergedIpRecord    .PQChannels[ qi ];
						var channelToMergeFrom = recordToMergeFrom.PQRecord.PQChannels[ qi ];

						for ( var mi = 0; mi < channelToMergeFrom.PQMeasurements.Count; mi++ )
						{
							// Appends this record's values after those already merged, in the same
							// order as the time stamps appended above.
							mergedChannels.PQMeasurements[ mi ].AppendRange( channelToMergeFrom.PQMeasurements[ mi ] );
						}
					}

					foreach ( var pqEvent in recordToMergeFrom.PQRecord.PQEventGroups )
					{
						mergedIpRecord.PQEventGroups.Add( pqEvent.GetUniqueDeepCopy() );
					}
				}

				// Counts are recomputed from the final axis; e.g. 144 plus 96 time stamps set both
				// NumberOfSamples and NumberOfIntervals to 240.
				mergedRecord.PQTimeAxis.NumberOfSamples = ( ulong ) mergedRecord.PQTimeAxis.ActualDateTime.Length;
				mergedProperties   .NumberOfIntervals   = mergedRecord.PQTimeAxis.NumberOfSamples;

				// Start and stop are the first and last entries of the merged axis.
				mergedProperties.ActualStartTime =     mergedRecord.PQTimeAxis.ActualDateTime[ 0 ];
				mergedProperties.ActualStopTime  =     mergedRecord.PQTimeAxis.ActualDateTime[ mergedRecord.PQTimeAxis.ActualDateTime.Length - 1 ];
				// Creation time is the local time of the merge.
				mergedProperties.DateCreated     = DateTime.Now;

				var description =     new StringBuilder( "Merged from several records: " );

				foreach ( var record in records )
				{
					description.Append( record.PQRecordProperties.Name ).Append( "; " );
				}

				// Removes the trailing "; " left by the loop. At least one record exists here,
				// because records[0] was already read.
				description.Length = description.Length - 2;
				// Appends the current user name and local time of the merge.
				description.Append( ". Merged by "                     ).Append( System.Environment.UserName )
						   .Append( ", on "                        ).Append( DateTime.Now );

				// The text is cleaned with Utility.GetXmlSafeString, then stored both under the
				// MergedRecord advanced property and as the description.
				var newDescription = Utility.GetXmlSafeString( description.ToString() );

				mergedProperties.AdvancedProperties.Add( "MergedRecord", newDescription );
				mergedProperties.Description     = newDescription; 
				// Only the properties' name becomes "(Merged)"; the record's own Name stays
				// "(started merging)".
				mergedProperties.Name            = "(Merged)";

				return mergedRecord;
			}

			return null;
		}

		private static bool RecordsCanBeMerged( PQDataSingleRecord[] ipRecords )
		{
			// Indexing [0] means an empty array throws IndexOutOfRangeException, while a single
			// record passes without any checks.
			var record0         = ipRecords[ 0 ];
			var IpRecord0       = record0.PQRecord;

			for ( var i = 1; i < ipRecords.Length; i++ )
			{
				// Each later record is compared with record 0 for settings and channels, but with
				// its direct predecessor for overlap.
				if ( !record0.PQRecordProperties.CanBeMergedWith( ipRecords[ i ].PQRecordProperties ) )
					// types are not the same
				{
					throw new PQMergeMeasurementSettingsNotEqualException();
				}
				if ( IpRecord0.PQChannels.Count != ipRecords[ i ].PQRecord.PQChannels.Count )
				{
					throw new PQMergeChannelsNotEqualException();
				}

				var channelsAreTheSame = true;

				for ( var j = 0; j < IpRecord0.PQChannels.Count; j++ )
				{
					if ( !IpRecord0.PQChannels[ j ].CanBeMergedWith( ipRecords[ i ].PQRecord.PQChannels[ j ] ) )
					{
						// Stops at the first channel pair that cannot be merged; the exception
						// below then rejects the whole set.
						channelsAreTheSame = false; break;
					}
				}
				if ( !channelsAreTheSame )
				{
					throw new PQMergeChannelsNotEqualException();
				}

				// A record must start strictly after the previous record's last time stamp. Equal
				// stamps therefore count as overlap and throw.
				if ( ipRecords[ i ].PQTimeAxis.ActualDateTime[ 0 ] <=
					 ipRecords[ i - 1 ].PQTimeAxis.ActualDateTime[ ipRecords[ i - 1 ].PQTimeAxis.ActualDateTime.Length - 1 ] )
				{
					throw new PQMergeRecordsOverlapException();
				}
			}

			return true;
		}
	}
}
