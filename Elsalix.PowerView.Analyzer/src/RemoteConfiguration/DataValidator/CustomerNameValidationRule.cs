using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration.DataValidator
{
    /// <summary>
    /// The instrument (customer) name field of the V3 remote configuration is valid when the
    /// dealer's name rule accepts it; the error text shows the rule.
    /// </summary>
    public class CustomerNameValidationRule : ValidationRule
    {
        private readonly IInstrumentNameValidator _validator;

        public CustomerNameValidationRule(IInstrumentNameValidator validator)
        {
            _validator = validator;
            ErrorText = _validator.Format;
        }

        public override bool Validate(Control control, object value)
        {
            return _validator.IsValid(Convert.ToString(value) ?? string.Empty);
        }
    }
}
