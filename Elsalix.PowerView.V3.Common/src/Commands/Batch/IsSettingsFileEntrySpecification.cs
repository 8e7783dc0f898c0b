/*
 * Recognises directory entries that name the settings file followed by a size, ignoring case. It
 * turns such a line into a file entry by splitting it on spaces.
 */
using System.Text.RegularExpressions;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
	public class IsSettingsFileEntrySpecification : FileEntryParserBase
    {
        protected override FileEntry SafeParse(string entry)
        {
            // The first space-separated token becomes the name and the second the size, so
            // "SETTINGS.PAR 2048" gives SETTINGS.PAR and 2048.
            var split = entry.Split(' ');

            SystemExtensions.TryParseInt(split[1], out var fileSize);

            return new FileEntry
            {
                FileName = split[0],
                FileSize = fileSize
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            // The pattern has no anchors, so it may match anywhere in the entry.
            var result = Regex.Match(entry, @"SETTINGS.PAR \d+", RegexOptions.IgnoreCase);

            return result.Success;
        }
    }
}
