// Stand-in for DevExpress (not served by any registry): validation rules and the provider that runs them and marks failing controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    public enum ValidationMode { Default, Auto, Manual }

    public enum ConditionOperator { None, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }

    /// <summary>A check of a control's value.</summary>
    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; } = string.Empty;

        public ErrorType ErrorType { get; set; } = ErrorType.Default;

        public abstract bool Validate(Control control, object value);
    }

    public class ValidationRule : ValidationRuleBase
    {
        public override bool Validate(Control control, object value) { return true; }
    }

    /// <summary>Compares the value with one or two given values.</summary>
    public class ConditionValidationRule : ValidationRule
    {
        public ConditionValidationRule() { }

        public ConditionValidationRule(ConditionOperator conditionOperator, object value1) : this(conditionOperator, value1, null) { }

        public ConditionValidationRule(ConditionOperator conditionOperator, object value1, object value2)
        {
            ConditionOperator = conditionOperator;
            Value1 = value1;
            Value2 = value2;
        }

        public ConditionOperator ConditionOperator { get; set; }

        public object Value1 { get; set; }

        public object Value2 { get; set; }

        public bool CaseSensitive { get; set; }

        public override bool Validate(Control control, object value)
        {
            string text = Convert.ToString(value) ?? string.Empty;
            string v1 = Convert.ToString(Value1) ?? string.Empty;
            StringComparison comparison = CaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            switch (ConditionOperator)
            {
                case ConditionOperator.None: return true;
                case ConditionOperator.IsBlank: return string.IsNullOrWhiteSpace(text);
                case ConditionOperator.IsNotBlank: return !string.IsNullOrWhiteSpace(text);
                case ConditionOperator.Equals: return Compare(value, Value1) == 0;
                case ConditionOperator.NotEquals: return Compare(value, Value1) != 0;
                case ConditionOperator.Less: return Compare(value, Value1) < 0;
                case ConditionOperator.LessOrEqual: return Compare(value, Value1) <= 0;
                case ConditionOperator.Greater: return Compare(value, Value1) > 0;
                case ConditionOperator.GreaterOrEqual: return Compare(value, Value1) >= 0;
                case ConditionOperator.Between: return Compare(value, Value1) >= 0 && Compare(value, Value2) <= 0;
                case ConditionOperator.NotBetween: return Compare(value, Value1) < 0 || Compare(value, Value2) > 0;
                case ConditionOperator.BeginsWith: return text.StartsWith(v1, comparison);
                case ConditionOperator.EndsWith: return text.EndsWith(v1, comparison);
                case ConditionOperator.Contains: return text.IndexOf(v1, comparison) >= 0;
                case ConditionOperator.NotContains: return text.IndexOf(v1, comparison) < 0;
                case ConditionOperator.AnyOf: return (Value1 as System.Collections.IEnumerable)?.Cast<object>().Any(v => Compare(value, v) == 0) ?? false;
                case ConditionOperator.NotAnyOf: return !((Value1 as System.Collections.IEnumerable)?.Cast<object>().Any(v => Compare(value, v) == 0) ?? false);
                // Like and NotLike land in this branch, so this stub passes every value for them,
                // unlike DevExpress, which matches the value against the pattern.
                default: return true;
            }
        }

        private int Compare(object value, object other)
        {
            if (value is IConvertible && other is IConvertible
                && double.TryParse(Convert.ToString(value), out double a) && double.TryParse(Convert.ToString(other), out double b))
                return a.CompareTo(b);
            return string.Compare(Convert.ToString(value), Convert.ToString(other), !CaseSensitive, System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Runs each control's rule and shows the error text beside a control that fails it.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationRuleBase> _rules = new Dictionary<Control, ValidationRuleBase>();
        private readonly ErrorProvider _errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly HashSet<Control> _invalid = new HashSet<Control>();

        public DXValidationProvider() { }

        public DXValidationProvider(IContainer container) : this() { container?.Add(this); }

        public ValidationMode ValidationMode { get; set; }

        public Control Owner { get; set; }

        public event ValidationFailedEventHandler ValidationFailed;

        public event ValidationSucceededEventHandler ValidationSucceeded;

        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (control == null) return;
            if (!_rules.ContainsKey(control)) control.Validating += Control_Validating;
            if (rule == null)
            {
                _rules.Remove(control);
                control.Validating -= Control_Validating;
                RemoveControlError(control);
            }
            else _rules[control] = rule;
        }

        public ValidationRuleBase GetValidationRule(Control control)
        {
            return control != null && _rules.TryGetValue(control, out ValidationRuleBase rule) ? rule : null;
        }

        private void Control_Validating(object sender, CancelEventArgs e)
        {
            if (ValidationMode == ValidationMode.Auto) Validate((Control)sender);
        }

        private static object ValueOf(Control control)
        {
            return control is BaseEdit edit ? edit.EditValue : control.Text;
        }

        /// <summary>Runs the control's rule; a failure shows the rule's text beside the control.</summary>
        public bool Validate(Control control)
        {
            ValidationRuleBase rule = GetValidationRule(control);
            if (rule == null) return true;
            object value = ValueOf(control);
            bool valid = rule.Validate(control, value);
            if (valid)
            {
                RemoveControlError(control);
                ValidationSucceeded?.Invoke(this, new ValidationSucceededEventArgs(control, value));
            }
            else
            {
                _invalid.Add(control);
                // The mark is always the WinForms ErrorProvider's single error icon, whatever the
                // rule's ErrorType is, unlike DevExpress, which picks the icon by error type.
                _errors.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
                _errors.SetError(control, rule.ErrorText);
                var failed = new ValidationFailedEventArgs(control, value, rule.ErrorText, rule.ErrorType);
                ValidationFailed?.Invoke(this, failed);
            }
            return valid;
        }

        /// <summary>Runs every rule; true when all pass.</summary>
        public bool Validate()
        {
            bool valid = true;
            foreach (Control control in _rules.Keys.ToList()) valid &= Validate(control);
            return valid;
        }

        public IList<Control> GetInvalidControls() { return _invalid.ToList(); }

        public void RemoveControlError(Control control)
        {
            _invalid.Remove(control);
            _errors.SetError(control, string.Empty);
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control control in _rules.Keys) control.Validating -= Control_Validating;
                _errors.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class ValidationFailedEventArgs : EventArgs
    {
        public ValidationFailedEventArgs(Control control, object value, string errorText, ErrorType errorType)
        {
            InvalidControl = control;
            InvalidValue = value;
            ErrorText = errorText;
            ErrorType = errorType;
        }

        public Control InvalidControl { get; }
        public object InvalidValue { get; }
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }
    }

    public delegate void ValidationFailedEventHandler(object sender, ValidationFailedEventArgs e);

    public class ValidationSucceededEventArgs : EventArgs
    {
        public ValidationSucceededEventArgs(Control control, object value)
        {
            ValidControl = control;
            ValidValue = value;
        }

        public Control ValidControl { get; }
        public object ValidValue { get; }
    }

    public delegate void ValidationSucceededEventHandler(object sender, ValidationSucceededEventArgs e);
}
