/*
 * Computes once, in the constructor, a read-only list of RecordPositionInfo entries giving each
 * selected record's source and destination site, sub site, PQData, manager and index. Derived
 * commands replay these entries: MoveSingleRecord applies a destination and DeleteSingleRecord
 * removes from the source, and undo passes each entry's Reversed() form to the same methods.
 * CreateCopies swaps the entries for renamed deep copies, so a copying subclass calls it after
 * this constructor. CanUndo reports whether any entry actually changes location.
 */
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command to transfer records between <see cref="PQDataManager"/> objects.
    /// Transfer can be single record, a subset or complete data set.
    /// </summary>
    /// <remarks>
    /// Source can be a different <see cref="PQDataManager"/> object.<br />
    /// Target will be always an existing <see cref="PQDataManager"/> object (<see cref="PresentationModel.PQDataManager"/>).<br />
    /// </remarks>
    public abstract class RecordsTransferCommand : ACommand
    {
        // transfer information
        protected ReadOnlyCollection<RecordPositionInfo> RecordInformation;

        /// <summary>
        /// Initializes new instance
        /// </summary>
        /// <param name="destinationNode">Tree DataNode for destination of operation</param>
        /// <param name="sourceNodes">Tree DataNodes for source of operation</param>
        /// <param name="destinationModel">Existing <see cref="PQDataManager"/> object to handle transfer</param>
        protected RecordsTransferCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
        {
            PQSite destinationSite = null;
            PQSubSite destinationSubSite = null;
            PQData destinationPQData = destinationModel.PQData;

            // If the first node is not a single record the constructor returns early, leaving
            // RecordInformation null, so CanUndo is false and CreateCopies does nothing.
            PQDataSingleRecord rec = sourceNodes[0].ActualData as PQDataSingleRecord;
            if (rec == null)
                return;

            // A record without a parent data set is wrapped in a new PQData holding only it, so
            // its source index can still be found.
            PQData sourcePQData = rec.ParentPQData;
            if (sourcePQData == null)
            {
                sourcePQData = new PQData();
                sourcePQData.PQDataRecords.Add(rec);
            }

            // Within one data set the model's own manager is reused; a foreign data set gets its
            // own PQDataManager so records can be removed from it.
            PQDataManager sourcePqDataManager = destinationModel.PQDataManager;
            if (sourcePQData != destinationPQData)
            {
                sourcePqDataManager = new PQDataManager(sourcePQData);
            }

            // A null position means the record is appended with AddRecord.
            int? destinationPosition = null;
            if (destinationNode != null)
            {
                destinationSite = destinationNode.ActualData as PQSite;
                destinationSubSite = destinationNode.ActualData as PQSubSite;

                if (destinationNode.ActualData is PQDataSingleRecord)
                {

                    // When dropping onto a record, the target site or sub site is the one owning
                    // that record.
                    destinationSite = destinationNode.Parent.ActualData as PQSite;
                    destinationSubSite = destinationNode.Parent.ActualData as PQSubSite;
                    // Dropping onto a record inserts at that record's index within the
                    // destination data set.
                    destinationPosition = destinationPQData.PQDataRecords.IndexOf((PQDataSingleRecord)destinationNode.ActualData);

                    // Same-data records lying before the target are removed before insertion,
                    // shifting the target down. Example: target index 5, moved records at 1 and 3
                    // give offset 2 and position 3. Copies are skipped because their originals
                    // stay.
                    int offset = 0;

                    foreach (DataNode sourceNode in sourceNodes)
                    {
                        PQDataSingleRecord recordNode = sourceNode.ActualData as PQDataSingleRecord;
                        if (recordNode.ParentPQData != destinationPQData || this is RecordsCopyCommand)
                            continue;
                        int nodeIndex = recordNode.ParentPQData.PQDataRecords.IndexOf(recordNode);
                        if (nodeIndex < destinationPosition)
                            offset++;
                    }

                    destinationPosition -= offset;
                    // Clamped to 0, which also covers IndexOf returning -1 with no offset.
                    if (destinationPosition < 0)
                        destinationPosition = 0;
                }
                else if (destinationSite != null)
                {
                    // Records go right after the site's last record in the data set, or to index 0
                    // if the site is empty; a last record at index 7 gives position 8.
                    IList<PQDataSingleRecord> records = destinationSite.GetRecords().ToList();

                    destinationPosition = records.Count == 0 ?
                        0 : destinationPQData.PQDataRecords.IndexOf(records[records.Count - 1]) + 1;
                }
                else if (destinationSubSite != null)
                {
                    // Same rule as for a site, using the sub site's records.
                    IList<PQDataSingleRecord> records = destinationSubSite.GetRecords().ToList();

                    destinationPosition = records.Count == 0 ?
                        0 : destinationPQData.PQDataRecords.IndexOf(records[records.Count - 1]) + 1;
                }
            }

            IList<RecordPositionInfo> recordInformation = new List<RecordPositionInfo>();

            foreach (DataNode node in sourceNodes)
            {
                PQDataSingleRecord recordNode = node.ActualData as PQDataSingleRecord;
                DataNode parent = node.Parent;

                // Each following record gets the next consecutive position; a null position stays
                // null after adding 1.
                RecordPositionInfo info = new RecordPositionInfo(recordNode);
                info.Destination.Position = destinationPosition;
                info.Source.Position = recordNode.ParentPQData.PQDataRecords.IndexOf(recordNode);
                info.Destination.Site = destinationSite;
                info.Destination.SubSite = destinationSubSite;
                info.Destination.PQData = destinationPQData;
                info.Destination.PQDataManager = destinationModel.PQDataManager;
                // A node without a parent leaves source site and sub site null.
                info.Source.Site = parent?.ActualData as PQSite;
                info.Source.SubSite = parent?.ActualData as PQSubSite;
                info.Source.PQData = sourcePQData;
                info.Source.PQDataManager = sourcePqDataManager;

                recordInformation.Add(info);
                destinationPosition = destinationPosition + 1;
            }

            RecordInformation = new ReadOnlyCollection<RecordPositionInfo>(recordInformation);
        }

        /// <summary>
        /// Determine whether command can be undone
        /// </summary>
        public override bool CanUndo
        {
            get
            {
                // No computed entries means nothing to undo.
                if (RecordInformation == null || RecordInformation.Count == 0)
                    return false;

                // One entry whose destination differs from its source is enough;
                // RecordsMoveCommand.Execute skips the move when this is false.
                foreach (RecordPositionInfo info in RecordInformation)
                {
                    // if equal -> nothing to do
                    if (!info.Destination.Equals(info.Source))
                        return true;
                }

                return false;
            }
        }

        protected void MoveSingleRecord(RecordPositionInfo info)
        {
            PQDataSingleRecord rec = info.Record;

            if (info.Destination.Site != null &&
                info.Source.Site != info.Destination.Site)
            {
                // only change site, sub site will be retained if copied in the site object
                info.Destination.PQDataManager.SetRecordSite(rec, info.Destination.Site);
            }
            else if (info.Destination.SubSite != null &&
                info.Source.SubSite != info.Destination.SubSite)
            {
                // The sub site's parent site is set first, then the sub site itself.
                info.Destination.PQDataManager.SetRecordSite(rec, info.Destination.SubSite.ParentSite);
                info.Destination.PQDataManager.SetRecordSubSite(rec, info.Destination.SubSite);
            }

            // Across data sets the record leaves the source manager; within one data set
            // AddOrMoveRecord repositions it instead.
            if (info.Source.PQData != info.Destination.PQData)
            {
                info.Source.PQDataManager.RemoveRecord(rec);
            }

            if (info.Destination.Position != null)
            {
                info.Destination.PQDataManager.AddOrMoveRecord(rec, (int)info.Destination.Position);
            }
            else
            {
                info.Destination.PQDataManager.AddRecord(rec);
            }
        }

        /// <summary>
        /// Removes from the entry's source manager; copy undo passes a reversed entry here.
        /// </summary>
        protected void DeleteSingleRecord(RecordPositionInfo info)
        {
            info.Source.PQDataManager.RemoveRecord(info.Record);
        }

        /// <summary>
        /// copy implementation
        /// </summary>
        protected void CreateCopies()
        {
            if (RecordInformation == null)
            {
                return;
            }

            Log.DebugWriteLine(this ,"Creating deep copy ", "start");
            var recordInformationCopy = new List<RecordPositionInfo>();
            // The localized prefix is trimmed and one space appended, giving names of the form
            // prefix, space, old name.
            var copyOfString = Localization.GetString("CopyOf").Trim() + " ";
            foreach (var recordInfo in RecordInformation)
            {
                // Deep copies are renamed and inserted, so the source records are left untouched.
                var recordInfoCopy = recordInfo.DeepCopy();

                recordInfoCopy.Record.Name = copyOfString + recordInfoCopy.Record.Name;

                recordInformationCopy.Add(recordInfoCopy);
            }
            // Later Execute, Undo and CanUndo calls all work on the copies.
            RecordInformation = new ReadOnlyCollection<RecordPositionInfo>(recordInformationCopy);
            Log.WriteLine(this, "Creating deep copy ", "done");
        }
    }
}
