/*
 * Builds a regular expression from a pattern template, putting the file type in place {0} and the
 * ending in place {1}. It then tests a file name against that expression without regard to case.
 */
using System.Text.RegularExpressions;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    internal class FileFormat : IFileProperties
    {

        #region Members

        private readonly string _fileType;
        private readonly string _ending;
        #endregion

        /// <summary>
        /// Doubled braces come through string.Format as regex quantifiers, so {{4}} becomes {4}.
        /// Example: with ALM and REC, the fourth alternative becomes ^ALM.REC$, which matches
        /// "alm.rec".
        /// </summary>
        public virtual string Format { get; set; } = "((?i)R[0-9]{{4}}{0}(_|-)([0-9]+(_|-)){{3}}[0-9a-zA-Z]{{6}}.{1}$)|((?i)R[0-9]{{4}}{0}.{1}$)|(.*([/\\\\]){0}.{1})|(^{0}.{1}$)|R[\\d]{{4}}{0}-[\\d]{{4}}-[\\d]{{1,2}}-[\\d]{{1,2}}-[ \\da-zA-Z_-]*.{1}";

        #region Constructors
        public FileFormat(string fileType, string ending)
        {
            _fileType = fileType;
            _ending = ending;
        }
        #endregion

        public bool FileExists(string fileName)
        {
            // A new Regex is built on each call from the current Format value, so any change to
            // Format takes effect on the next check.
            var regex = new Regex(Generate(), RegexOptions.IgnoreCase);
            Match match = regex.Match(fileName);
            return match.Success;
        }

        private string Generate()
        {
            return string.Format(Format, _fileType, _ending);
        }
    }
}
