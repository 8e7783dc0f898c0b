namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    /// <summary>
    /// Format for general records extracted from the general measurements file prior to being transferred to the PC
    /// </summary>
    internal class FileFormatExtractedGeneralSpecific : FileFormat
    {
        /// <summary>
        /// Doubled braces survive string.Format as literal regex quantifiers, and {1} is replaced
        /// by the ending. The alternatives accept the long dated name, the short R-number name, or
        /// any name containing LIM followed by the ending.
        /// </summary>
        public override string Format { get; set; } = "((?i)R[0-9]{{4}}LIM(_|-)([0-9]+(_|-)){{3}}[0-9a-zA-Z]{{6}}.{1})|((?i)R[0-9]{{4}}LIM.{1})|LIM.{1}|.+LIM.{1}|LIM.{1}";

        #region Constructors

        public FileFormatExtractedGeneralSpecific(string fileType, string ending)
            : base(fileType, ending)
        {

        }

        #endregion
    }
}
