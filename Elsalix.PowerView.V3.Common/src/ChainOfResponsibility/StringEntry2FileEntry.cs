/*
 * Turns raw string entries into numbered FileEntry objects. The constructor builds one
 * RecordTypeHandlerChain from all record-type handlers, sharing a single SpecificationParser among
 * those that take one. Create asks the chain for a parser for each string, drops strings with no
 * parser, and parses the rest. It then numbers the results in a fixed priority order and returns
 * them sorted by that number.
 */
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Specification.RecordTypeHandlers;
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class StringEntry2FileEntry
    {
        private readonly RecordTypeHandlerChain _recordTypeHandlerChain;

        public StringEntry2FileEntry()
        {
            var parser = new SpecificationParser();
            // Every parser-taking handler receives the same SpecificationParser instance, so any
            // state that parser holds is shared by all of them.
            _recordTypeHandlerChain = new RecordTypeHandlerChain(
                new GeneralRecordTypeHandler(parser),
                new ExtractedGeneralRecordTypeHandler(parser),
                new HarmonicsRecordTypeHandler(parser),
                new InterharmonicsRecordTypeHandler(parser),
                new TransientRecordTypeHandler(parser),
                new WaveRecordTypeHandler(parser),
                new AlarmRecordTypeHandler(parser),
                new EventRecordTypeHandler(parser),
                new TrlRecordTypeHandler(parser),
                new SnapshotRecordTypeHandler(parser),
                new ParRecordTypeHandler(parser),
                new AvgRecordTypeHandler(parser),
                new InrushRecordTypeHandler(parser),
                new SelRecordTypeHandler(parser),
                new GeneralXmlTypeHandler(),
                new EmeterXmlTypeHandler(),
                new WaveXmlTypeHandler(),
                new TransientXmlTypeHandler(),
                new SnapshotXmlTypeHandler(),
                new SignallingEventRecordTypeHandler(parser),
                new RvcRecordTypeHandler(parser),
                new InrushGeneralListRecordTypeHandler(parser),
                new InrushGeneralRecordTypeHandler(parser),
                new SnapshotBmpTypeHandler(parser),
                new EmeterRecordTypeHandler(parser)
                );
        }
        public IList<FileEntry> Create(IEnumerable<string> entries)
        {
            // A string for which the chain returns a null parser is silently skipped, so the
            // result can be shorter than the input; an empty input gives an empty array.
            List<FileEntry> fileEntries = entries
                .Select(singleEntry => new
                {
                    singleEntry,
                    parser = _recordTypeHandlerChain.GetParser(singleEntry)
                })
                .Where(e => e.parser != null)
                .Select(e => e.parser.Parse(e.singleEntry))
                .ToList();

            var entryNumber = 0;
            // OrderByDescending on a bool puts true first, so entries whose file name contains
            // "REC.REC" come first and each group is then sorted by Stop ascending; for example,
            // an ordinary file stopping at 09:00 is still numbered after a REC.REC file stopping
            // at 12:00.
            foreach (var fileEntry in fileEntries
                .OrderByDescending(x => x.FileName.Contains("REC.REC"))
                .ThenBy(x => x.Stop)
            )
            {
                fileEntry.EntryNumber = entryNumber;
                entryNumber++;
            }

            // The returned order follows the numbers just assigned, not the input order.
            return fileEntries.OrderBy(x => x.EntryNumber).ToArray();
        }
    }
}
