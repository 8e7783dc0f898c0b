/*
 * Formats a time range as "start - stop" and keeps the result, which the parameterless GetText
 * returns; it is null until a range has been formatted.
 */
using System;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Controls;

/// <summary>
/// Formats range control range text
/// </summary>
public class RangeControlRangeText : IGetRangeControlText
{
    string _text;

    public string GetText()
    {
        return _text;
    }

    public string GetText(DateTime start, DateTime stop)
    {
        _text = String.Format("{0} - {1}", start, stop).ToString(Localization.CurrentCulture);
        return _text;
    }
}
