using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Wraps one PQData and is the single path for changing its records, sites, sub-sites,
    /// instruments and snapshots.
    /// </summary>
    public class PQDataManager
    {
        private static readonly string DefaultRecordName = Localization.GetDefaultTreeNameFormat();
        private static readonly string DefaultRecordNamePv = Localization.GetDefaultTreeNameFormatPV();

        public PQData PQData { get; set; }

        /// <summary>
        /// Priority comes from the quantity type alone, not from the phase or the unit.
        /// </summary>
        public static int GetPriority(QuantityInfo quantityInfo)
        {
            return quantityInfo.QuantityType.GetPriority();
        }

        #region PQData methods

        public PQDataManager()
        {
            PQData = new PQData();
        }

        public PQDataManager(PQData pqData)
        {
            PQData = pqData;
        }

        public void AddInstrument(PQInstrument instrument)
        {
            PQData.PQInstruments.Add(instrument);
        }

        #endregion

        #region PQData methods
        #region Recorders

        /// <summary>
        /// Duplicates are skipped by reference/Equals check, so adding the same record twice is a
        /// no-op.
        /// </summary>
        public void AddRecord(PQDataSingleRecord pQDataSingleRecord)
        {
            if (!PQData.PQDataRecords.Contains(pQDataSingleRecord))
            {
                PQData.PQDataRecords.Add(pQDataSingleRecord);
            }
        }

        /// <summary>
        /// Inserts recorder to new position
        /// </summary>
        /// <param name="rec">PQDataSingleRecord to move</param>
        /// <param name="position">New position of recorder inside data</param>
        public void AddRecord(PQDataSingleRecord rec, int position)
        {
            // Insert throws ArgumentOutOfRangeException if position is negative or greater than
            // the list count.
            if (!PQData.PQDataRecords.Contains(rec))
            {
                PQData.PQDataRecords.Insert(position, rec);
            }
        }

        /// <summary>
        /// Used for drag n' drop of recorders from Recorders to Sites to move or to another DB to copy.
        /// Same instance should not be shared among mulitple PQData nor same PQData should be changed without going through manager instance.
        /// Workaround to a sharing problems should be inside DB compare form so it copies rec if it comes from different PQData than itself is.
        /// </summary>
        /// <param name="rec">PQDataSingleRecord to move</param>
        /// <param name="newPosition">New position of recorder inside data</param>
        public void AddOrMoveRecord(PQDataSingleRecord rec, int newPosition)
        {
            // copy (currently done with drop opreation - needs better isolation from moving)
            if (rec.ParentPQData != PQData)
            {
                // A record from another PQData is only added when this data does not already
                // contain it.
                AddRecord(rec, newPosition);
            }
            else // move (currently done with drop opreation - needs better isolation from copying)
            {
                // Removing first shifts the later indices down by one, so a newPosition equal to
                // the new count appends the record at the end.
                PQData.PQDataRecords.Remove(rec);
                // Positions past the end are clamped to an append instead of throwing.
                if (newPosition > PQData.PQDataRecords.Count)
                {
                    PQData.PQDataRecords.Add(rec);
                }
                else
                {
                    PQData.PQDataRecords.Insert(newPosition, rec);
                }
            }
        }

        /// <summary>
        /// Adds all records from some other PQData to this one, ignoring existing records.
        /// </summary>
        /// <param name="list"></param>
        public void AddRecordsRange(IEnumerable<PQDataSingleRecord> list)
        {
            foreach (PQDataSingleRecord rec in list)
            {
                AddRecord(rec);
            }
        }

        public void RemoveRecord(PQDataSingleRecord pQDataSingleRecord)
        {
            PQData.PQDataRecords.Remove(pQDataSingleRecord);
        }

        #endregion
        #region Sites

        /// <summary>
        /// Work as DuplicateSite - ADD NEW SITE
        /// </summary>
        public PQSite AddSite()
        {
            return AddSite(Resources.SiteUnknown);
        }

        public void AddSite(PQSite site, int newPosition)
        {
            if (!PQData.PQSites.Contains(site))
            {
                PQData.PQSites.Insert(newPosition, site);
            }
        }

        /// <summary>
        /// Either moves or adds site.
        /// </summary>
        /// <param name="site">Site to either add or move</param>
        /// <param name="newPosition">New position</param>
        public void AddOrMoveSite(PQSite site, int newPosition)
        {
            if (!PQData.PQSites.Contains(site))
            {
                // site isn't contained in data, add it
                AddSite(site, newPosition);
            }
            else // move site inside data
            {
                // The index is taken from the site's own ParentPQData, which is assumed to be this
                // PQData because Contains matched.
                int oldPosition = site.ParentPQData.PQSites.IndexOf(site);

                // site is already there, don't do anything
                if (newPosition == oldPosition)
                {
                    return;
                }

                // if new position is after the current one, but we are removing site before it's currently being inserted
                // then we need to decrement new position
                if (newPosition > oldPosition)
                {
                    // Example: moving from 1 to 4 in five sites ends at index 3 after the removal,
                    // which is the slot before the old fourth item.
                    newPosition--;
                }

                // remove it first, otherwise site would be even wrongly inserted at the end if we're moving it further.
                // we can still insert it at the end if position provided is bigger than elements count.
                PQData.PQSites.Remove(site);

                // add new position to new position
                if (newPosition > PQData.PQSites.Count)
                {
                    PQData.PQSites.Add(site);
                }
                else
                {
                    PQData.PQSites.Insert(newPosition, site);
                }
            }
        }

        public PQSubSite AddSubSiteToSite(PQSite pqSite)
        {
            return AddSubSiteToSite(pqSite, Resources.SubSiteUnknown);
        }

        public PQSubSite AddSubSiteToSite(PQSite pqSite, string name)
        {
            PQSubSite pqSubSite = new PQSubSite { Name = name };
            return AddSubSiteToSite(pqSite, pqSubSite);
        }

        /// <summary>
        ///  Work as DuplicateSite - ADD NEW SITE
        /// </summary>
        /// <param name="name"></param>
        public PQSite AddSite(string name)
        {
            PQSite site = new PQSite { Name = name };
            return AddSite(site);
        }

        /// <summary>
        /// Helper method for adding PQSite to PQData collection
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public PQSite AddSite(PQSite site)
        {
            // Returns the given instance either way, so callers can chain it even if it was
            // already present.
            if (!PQData.PQSites.Contains(site))
            {
                PQData.PQSites.Add(site);
            }
            return site;
        }

        /// <summary>
        /// Used for dupicating PQSite
        /// </summary>
        public PQSubSite AddSubSiteToSite(PQSite site, PQSubSite subSite)
        {
            // The sub-site is added by reference; its ParentSite is not set here.
            if (!site.PQSubSites.Contains(subSite))
            {
                site.PQSubSites.Add(subSite);
            }
            return subSite;
        }

        public void RemoveSite(PQSite oldSite)
        {
            PQData.PQSites.Remove(oldSite);
        }

        public void RemoveSubSite(PQSubSite oldSubSite)
        {
            // A sub-site with no parent site is ignored.
            oldSubSite.ParentSite?.PQSubSites.Remove(oldSubSite);
        }

        #endregion

        /// <summary>
        /// Recomputes localized instrument names and fills missing record metadata; a null pqData
        /// does nothing.
        /// </summary>
        public static void LocalizePQData(PQData pqData)
        {
            Log.DebugWriteLine("LocalizePQData");
            if (pqData == null)
            {
                return;
            }

            foreach (PQInstrument instrument in pqData.PQInstruments)
            {
                string instrumentName = Localization.GetFriendlyInstrumentName(instrument);
                // Power1 instruments also carry the model in their name, so two models of the same
                // family stay distinct.
                if (instrument.Family == Family.Power1)
                {
                    instrumentName = instrumentName + " " + instrument.Model;
                }
                // Name is only assigned when it changed, which avoids needless property-change
                // side effects.
                if (instrument.Name != instrumentName)
                {
                    instrument.Name = instrumentName;
                }
            }

            // Instruments are still localized when the record list is null.
            if (pqData.PQDataRecords == null)
            {
                return;
            }

            foreach (PQDataSingleRecord recorder in pqData.PQDataRecords)
            {
                LocalizeRecord(recorder);
            }
        }

        /// <summary>
        /// Only fills values that are unset (null name, null downloader fields, default date);
        /// channel and measurement names are always rewritten in the current language.
        /// A file whose records lack the download details therefore opens marked as changed; a file the
        /// program saved has them and opens unchanged.
        /// </summary>
        public static void LocalizeRecord(PQDataSingleRecord pqDataSingleRecord)
        {
            PQRecordProperties recorderProperties = pqDataSingleRecord.PQRecordProperties;

            if (recorderProperties.Name == null)
            {
                string tempName = Localization.GetRecordDescription(pqDataSingleRecord.PQRecordProperties);

                // PowerMaster names use the SD file name and the inrush trigger time; other
                // families use the entry number and the start time.
                if (recorderProperties.ActualInstrumentUsed.Family == Family.PowerMaster)
                {
                    string recordStartTime = Localization.GetLongDateTimeWithoutMs(recorderProperties.InrushTriggerTime);
                    // Events-and-alarms and waveform snapshot records name themselves by the
                    // actual start time instead of the inrush trigger time.
                    if (recorderProperties.SubType == RecordSubType.EventsAndAlarms || recorderProperties.IsRecordWaveformSnapshot)
                    {
                        recordStartTime = Localization.GetLongDateTimeWithoutMs(pqDataSingleRecord.PQRecordProperties.ActualStartTime);
                    }

                    string fileName = Path.GetFileNameWithoutExtension(pqDataSingleRecord.PQRecordProperties.SDFileName);

                    recorderProperties.Name = string.Format(DefaultRecordNamePv,
                        tempName,
                        fileName,
                        recordStartTime);
                }
                else
                {
                    recorderProperties.Name = string.Format(DefaultRecordName,
                        tempName,
                        pqDataSingleRecord.PQRecordProperties.DownloadedAsEntryNo,
                        pqDataSingleRecord.PQRecordProperties.ActualStartTime);
                }
            }

            if (recorderProperties.DownloadedBy == null)
            {
                recorderProperties.DownloadedBy = Environment.UserName;
            }

            // default(DateTime) marks a record whose download date was never set.
            if (recorderProperties.DateDownloaded == default(DateTime))
            {
                recorderProperties.DateDownloaded = DateTime.Now;
            }

            if (recorderProperties.DownloadedWith == null)
            {
                recorderProperties.DownloadedWith = Localization.GetApplicationNameAndFullVersion();
            }

            if (recorderProperties.DownloadedUsingWindowsVersion == null)
            {
                recorderProperties.DownloadedUsingWindowsVersion = Utility.CurrentWindowsVersionWithSP;
            }

            if (pqDataSingleRecord.PQRecord.PQChannels != null)
            {
                for (int j = 0; j < pqDataSingleRecord.PQRecord.PQChannels.Count; j++)
                {
                    PQChannel ch = pqDataSingleRecord.PQRecord.PQChannels[j];
                    for (int i = 0; i < ch.PQMeasurements.Count; i++)
                    {
                        PQMeasurement qu = ch.PQMeasurements[i];
                        qu.Name = Localization.GetSymbolPhaseUnitInterval(qu, DisplayFormatting.PlainText);
                    }
                    ch.Name = Localization.GetSymbolPhase(ch.QuantityInfo);
                }
            }

            // Sub-events are regrouped by start time for every family except PowerMaster; calling
            // this again on a record that was already grouped repeats the grouping.
            if (recorderProperties.ActualInstrumentUsed.Family != Family.PowerMaster)
            {
                pqDataSingleRecord.PQRecord.AddEventsAndGroupByStartTime(pqDataSingleRecord.PQRecord.GetAllSubEvents());
            }
        }

        public void SetRecordSite(PQDataSingleRecord record, PQSite site)
        {
            if (record.PQRecordProperties != null)
            {
                // Changing the site clears the sub-site, so a record never points at a sub-site of
                // a different site.
                record.PQRecordProperties.ActualSubSiteUsed = null;
                record.PQRecordProperties.ActualSiteUsed = site;
            }
        }

        public void SetRecordSubSite(PQDataSingleRecord record, PQSubSite subSite)
        {
            if (record.PQRecordProperties != null)
            {
                record.PQRecordProperties.ActualSubSiteUsed = subSite;
            }
        }

        #endregion

        #region GetMethods
        /// <summary>
        /// Gets recorders from PQData
        /// </summary>
        public IEnumerable<PQDataSingleRecord> GetRecords()
        {
            // Lazy iterator; modifying PQDataRecords while it is being enumerated throws.
            foreach (PQDataSingleRecord pQDataSingleRecord in PQData.PQDataRecords)
            {
                yield return pQDataSingleRecord;
            }
        }

        /// <summary>
        /// Returns a snapshot copy, so callers may add or remove records while iterating it.
        /// </summary>
        public List<PQDataSingleRecord> GetRecordsList()
        {
            List<PQDataSingleRecord> result = new List<PQDataSingleRecord>();
            foreach (PQDataSingleRecord pQDataSingleRecord in PQData.PQDataRecords)
            {
                result.Add(pQDataSingleRecord);
            }

            return result;
        }

        /// <summary>
        /// Gets sites from PQData
        /// </summary>
        public IEnumerable<PQSite> GetSites()
        {
            foreach (PQSite pQSite in PQData.PQSites)
            {
                yield return pQSite;
            }
        }

        /// <summary>
        /// Gets instruments from PQData
        /// </summary>
        public IEnumerable<PQInstrument> GetInstruments()
        {
            foreach (PQInstrument pQInstrument in PQData.PQInstruments)
            {
                yield return pQInstrument;
            }
        }

        public List<PQInstrument> GetInstrumentsList()
        {
            List<PQInstrument> result = new List<PQInstrument>();
            foreach (PQInstrument pQInstrument in PQData.PQInstruments)
            {
                result.Add(pQInstrument);
            }

            return result;
        }



        #endregion
        public void RemoveRecords(IEnumerable<PQDataSingleRecord> records)
        {
            foreach (PQDataSingleRecord pqDataSingleRecord in records)
            {
                RemoveRecord(pqDataSingleRecord);
            }
        }

        /// <summary>
        /// Whole database scan searching for specific record
        /// </summary>
        public PQDataSingleRecord FindRecord(Predicate<PQDataSingleRecord> predicate)
        {
            // Returns null when no record matches.
            return PQData.PQDataRecords.FirstOrDefault(rec => predicate(rec));
        }

        public PQDataSingleRecord GetRecordForViewSnapshot(ViewSnapshot snapshot)
        {
            return FindRecord(rec => rec.ID == snapshot.RecordId);
        }

        public void AddSnapshot(ViewSnapshot snapshot)
        {
            PQDataSingleRecord rec = GetRecordForViewSnapshot(snapshot);
            // Throws NullReferenceException when no record has the snapshot's RecordId.
            rec.ViewSnaphots.Add(snapshot);
        }

        public void InsertSnapshot(ViewSnapshot snapshot, int idx)
        {
            // A negative index means append.
            if (idx < 0)
            {
                AddSnapshot(snapshot);
                return;
            }

            PQDataSingleRecord rec = GetRecordForViewSnapshot(snapshot);
            rec.ViewSnaphots.Insert(idx, snapshot);
        }

        public void RemoveSnapshot(ViewSnapshot snapshot)
        {
            PQDataSingleRecord rec = GetRecordForViewSnapshot(snapshot);
            rec?.ViewSnaphots.Remove(snapshot);
        }

        public void ClearSnapshots(ViewSnapshotsGroup group)
        {
            // Throws if the group's parent data is not a PQDataSingleRecord.
            PQDataSingleRecord rec = group.Parent.ActualData as PQDataSingleRecord;
            rec.ViewSnaphots.Clear();
        }
    }
}
