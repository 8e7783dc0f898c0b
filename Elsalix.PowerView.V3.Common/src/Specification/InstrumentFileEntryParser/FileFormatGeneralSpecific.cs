namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    /// <summary>
    /// This is the described name format where we occur the General File Name Specification
    /// Example: R0010GEN_2014-3-31-14-14-17_AAA0FW
    /// </summary>
    internal class FileFormatGeneralSpecific : FileFormat
    {
        /// <summary>
        /// {0} is the record type and {1} is the ending, while doubled braces remain literal
        /// quantifiers. This pattern also accepts a bare REC name and the R-number name followed by
        /// a dash and a date.
        /// </summary>
        public override string Format { get; set; } = "((?i)R[0-9]{{4}}{0}(_|-)([0-9]+(_|-)){{3}}[0-9a-zA-Z]{{6}}.{1})|((?i)R[0-9]{{4}}{0}.{1})|REC.{1}|.+{0}.{1}|{0}.{1}|R[0-9]{{4}}{0}-[0-9]{{4}}-[0-9]{{1,2}}-[0-9]{{1,2}}-[ 0-9a-zA-Z_-]*.{1}";

        #region Constructors

        public FileFormatGeneralSpecific(string fileType, string ending) : base(fileType, ending)

        {

        }

        #endregion
    }
}
