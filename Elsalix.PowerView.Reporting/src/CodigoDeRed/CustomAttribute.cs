/*
 * Attribute types that localize the category, description and display name a property shows, such
 * as in a property grid. Three of them take the string passed to the constructor as a key into
 * ReportsStringsResources, look it up in the current thread culture, and use the key itself when
 * no resource is found. CustomVoltageNameAttribute does no resource lookup. It builds a voltage
 * label from the key text instead.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Shared.Reports;

namespace Elsalix.PowerView.Reporting.CodigoDeRed;

public class CustomCategoryAttribute : CategoryAttribute
{
    private readonly string _displayName;

    public CustomCategoryAttribute(string displayName) : base(displayName)
    {
        _displayName = displayName;
    }

    /// <summary>
    /// The value argument is ignored and the stored key is looked up instead. CategoryAttribute
    /// calls this when Category is first read and keeps the result, so later changes to the culture
    /// do not change it.
    /// </summary>
    protected override string GetLocalizedString(string value)
    {
        var rm = ReportsStringsResources.ResourceManager;
        return rm.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? _displayName;
    }
}

public class CustomDescriptionAttribute : DescriptionAttribute
{
    private readonly string _description;

    public CustomDescriptionAttribute(string description) : base(description)
    {
        _description = description;
    }

    public override string Description => ReportsStringsResources.ResourceManager.GetString(_description, Thread.CurrentThread.CurrentCulture) ?? _description;
}

[AttributeUsage(AttributeTargets.All)]
public class CustomVoltageNameAttribute : DisplayNameAttribute
{
    private readonly string _displayName;

    public CustomVoltageNameAttribute(string displayName) : base(displayName)
    {
        _displayName = displayName;
    }

    public override string DisplayName
    {
        get
        {
            // Drops the first character, turns every underscore into the culture's decimal
            // separator, then appends the localized kilovolt unit text. For example, "V0_4"
            // becomes "0.4" in an English culture, followed by a space and that unit.
            return _displayName.Remove(0, 1).Replace("_", Localization.CurrentCulture.NumberFormat.NumberDecimalSeparator) + " " + Localization.GetUnit(new PQ.UnitInfo(PQ.Unit.Volts, PQ.UnitPrefix.Kilo));
        }
    }
}

[AttributeUsage(AttributeTargets.All)]
public class CustomDisplayNameAttribute : DisplayNameAttribute
{
    private readonly string _displayName;

    public CustomDisplayNameAttribute(string displayName) : base(displayName)
    {
        _displayName = displayName;
    }

    public override string DisplayName
    {
        get
        {
            var rm = ReportsStringsResources.ResourceManager;
            return rm.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? _displayName;
        }
    }
}
