/*
 * Recognises a reply made of OK, a line-break pair, the snapshot file name, a size and a quoted
 * field, followed by another line-break pair. It extracts the size and uses the fixed snapshot
 * name as the file name.
 */
using Elsalix.PowerView.V3.Common.Structures;
using System.Text.RegularExpressions;
using Elsalix.PowerView.V3.Common.Specification;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public class IsSnapshotFileEntryResponse : FileEntryParserBase
    {
        private const string SNAPSHOT_FILE_NAME = "SNP_FIX.TMP";

		protected override FileEntry SafeParse(string entry)
		{
			// The lookbehind and lookahead keep the match to the digits alone. For example,
			// "OK\n\rSNP_FIX.TMP 512 'x'\n\r" yields 512.
			var pattern = @"(?<=OK\n\rSNP_FIX.TMP\s)(\d+)(?=\s'.+'\n\r)";
            int fileSize = int.Parse(Regex.Match(entry, pattern, RegexOptions.IgnoreCase).ToString());

			return new FileEntry
			{
				FileName = SNAPSHOT_FILE_NAME,
				FileSize = fileSize
			};
		}

		protected override bool IsSatisfiedBy(string entry)
		{
			// Same layout as the parse pattern, with the surrounding text matched as well as the
			// digits.
			var expression = @"OK\n\rSNP_FIX.TMP\s\d+\s'.+'\n\r";
			var result = Regex.Match(entry, expression, RegexOptions.IgnoreCase);

			return result.Success;
		}
	}
}
