/*
 * Builds instrument name validators whose regex is chosen by dealer. JALLADEX allows up to 17
 * letters, digits or underscores, and every other dealer needs exactly six letters or digits.
 * Regex.IsMatch succeeds when any part of the input matches, so the plain validator only checks
 * that the input contains a matching run. The boundary variant wraps the same pattern in an
 * adapter that anchors it to the whole input.
 */
using System.Text.RegularExpressions;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class CustomerNameValidatorFactory
    {
        public IInstrumentNameValidator GetValidator(Dealer dealer)
        {
            return new CustomerNameValidator(GetRegex(dealer));
        }

        private ICustomerNameRegex GetRegex(Dealer dealer)
        {
            if (dealer == Dealer.JALLADEX)
            {
                return new JalladexCustomerNameRegex();
            }

            return new CustomerNameRegex();
        }

        public IInstrumentNameValidator GetValidatorWithBoundary(Dealer dealer)
        {
            return new CustomerNameValidator(new CustomerNameRegexBoundaryAdapter(GetRegex(dealer)));
        }

        private class CustomerNameRegexBoundaryAdapter : ICustomerNameRegex
        {
            private readonly ICustomerNameRegex _customerNameRegex;

            public CustomerNameRegexBoundaryAdapter(ICustomerNameRegex customerNameRegex)
            {
                _customerNameRegex = customerNameRegex;
            }

            /// <summary>
            /// \A anchors at the start of the input and \Z at the end (a single trailing newline is
            /// still allowed). With the default pattern, "abc123" passes, while "abc1234" now fails
            /// even though it contains a six-character run.
            /// </summary>
            public string Pattern => @"\A" + _customerNameRegex.Pattern + @"\Z";
        }

        private class CustomerNameRegex : ICustomerNameRegex
        {
            public string Pattern => "[a-zA-Z0-9]{6}";
        }

        private class JalladexCustomerNameRegex : ICustomerNameRegex
        {
            public string Pattern => "[a-zA-Z0-9_]{0,17}";
        }

        private class CustomerNameValidator : IInstrumentNameValidator
        {
            private readonly ICustomerNameRegex _regex;

            public CustomerNameValidator(ICustomerNameRegex regex)
            {
                _regex = regex;
            }

            /// <summary>
            /// Shows the exact pattern used for matching, anchors included when the boundary
            /// adapter is wrapped.
            /// </summary>
            public string Format => _regex.Pattern;

            public bool IsValid(string input)
            {
                // The pattern is passed as a string on every call, so Regex uses its static cache.
                // A null input throws ArgumentNullException.
                return Regex.IsMatch(input, _regex.Pattern);
            }
        }
    }
}
