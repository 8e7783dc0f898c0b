namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// Checks the customer name written to an instrument against the dealer's rule.
    /// </summary>
    public interface IInstrumentNameValidator
    {
        /// <summary>
        /// The rule as a pattern, for the editor's hint.
        /// </summary>
        string Format { get; }

        bool IsValid(string input);
    }
}
