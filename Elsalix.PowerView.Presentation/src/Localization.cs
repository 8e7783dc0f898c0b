/*
 * Turns record, measurement, event, unit and error data into display strings and tree or chart
 * icons that follow one cached culture. The static constructor runs Load. Load builds the version
 * text, fills icon caches from the resource manager using computed names, and converts resource
 * templates written with word tokens into String.Format templates held in static fields. Assigning
 * a different CurrentCulture runs Load again, so every cached template and label follows the new
 * culture. Public formatters pass those cached templates to Format, which applies CurrentCulture.
 * Simple lookups build a resource key from a prefix plus enum text and get "" when the key is
 * missing. Many formatters build on each other: record details extend the record description, and
 * chart tooltips reuse the symbol-phase, time and duration helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// The class holds no instance state. Every member reads shared static caches, so a template or
    /// icon is only as current as the last Load, and a culture change affects all callers at once,
    /// whichever thread or window asked for it.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Resource lookups for icons and strings that are addressed by a computed key.
        /// </summary>
        private static readonly ResourceManager Rm = Properties.Resources.ResourceManager;
        /// <summary>
        /// Starts as the culture of the thread that first touches this class; later threads do not
        /// change it.
        /// </summary>
        private static CultureInfo _currentCulture = Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// Reads return the cached culture. Format, GetString and the stored date patterns all use
        /// it, and it stays independent of later thread-culture changes until the setter assigns a
        /// new value.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
            // The resource culture is synchronised even when the cached culture is unchanged. The
            // templates are rebuilt only on a real change, because Load recomputes every cached
            // string for the new culture.
            set
            {
                // Properties read through Properties.Resources follow
                // Properties.Resources.Culture, while GetString passes CurrentCulture explicitly.
                // Both have to be set so that the two lookup routes return text in the same
                // language.
                if(Properties.Resources.Culture != value)
                {
                    Properties.Resources.Culture = value;
                }
                // CultureInfo defines no equality operator, so != compares references. Assigning a
                // new CultureInfo object for the culture already in use still counts as a change,
                // and it rebuilds every template and icon cache.
                if (_currentCulture != value)
                {
                    Log.WriteLine(typeof(Localization), "Current culture changed to ",value.Name);
                    // The field must change before Load runs. LoadTemplates and
                    // SetApplicationFullVersion read CurrentCulture, so running Load first would
                    // rebuild everything for the old culture.
                    _currentCulture = value;
                    Load();
                }
            }
        }

        /// <summary>
        /// Range labels for the three-wire and four-wire families, three entries each, with the
        /// highest range first. GetRanges and GetVoltageRangeFromNominal hand out these arrays and
        /// their elements directly, without copying.
        /// </summary>
        private static string[] _4wRanges;
        private static string[] _3wRanges;
        /// <summary>
        /// Qualifier and sign text in tree-view form, with a subscript or superscript marker before
        /// each character. They are built once per Load, so GetQualifier and GetQuantitySign only
        /// have to pick one.
        /// </summary>
        private static string _treeViewQualifierCapacitive;
        private static string _treeViewQualifierInductive;
        private static string _treeViewSignPositive;
        private static string _treeViewSignNegative;
        /// <summary>
        /// Composite-format templates made by LoadTemplates. The index each token receives there
        /// fixes the argument order. A consumer's Format call and the matching LoadTemplates block
        /// therefore have to change together, or arguments land in the wrong slots.
        /// </summary>
        private static string _templateSymbolAndPhase;
        private static string _templateSymbolTotals;
        private static string _templateSymbolAndPhaseNeutral;
        private static string _templateSymbolAndPhaseInverter;
        private static string _templateSymbolPhaseHarmonic;
        private static string _templateSymbolPhaseInterHarmonic;
        private static string _templateSymbolPhaseHarmonicList;
        private static string _templateSignalingSymbolPhase;
        private static string _templateSignalingSymbolPhaseShort;
        private static string _templateSymbolPhaseInterHarmonicList;
        private static string _templateHarmonicNumber;
        /// <summary>
        /// Tree-entry name formats with a two-digit-year date pattern already embedded. They are
        /// returned unformatted through GetDefaultTreeNameFormat and GetDefaultTreeNameFormatPV,
        /// and the caller supplies the arguments.
        /// </summary>
        private static string _defaultRecordNameFormat;
        private static string _defaultRecordNameFormatPv;
        /// <summary>
        /// Both record-name formats take (subtype, main type, complexity) as indices 0, 1 and 2.
        /// GetRecordDescription passes its arguments in that order.
        /// </summary>
        private static string templateRecordDefaultNameFormat;
        private static string templateRecordDefaultIpNameFormat;
        private static string _templateSymbolUnitInterval;
        private static string _templateRecordDetailsFormat;
        /// <summary>
        /// Version strings that SetApplicationFullVersion rewrites during each Load. The static
        /// constructor runs Load before any member is used, so public readers never see the initial
        /// null.
        /// </summary>
        private static string _fullVersionInfo = null;
        private static string _buildNo = null;
        private static string _shortVersion = null;
        /// <summary>
        /// Invalid-data-file message with the short application name already inserted.
        /// InvalidPQDataFile supplies the file name and version as indices 0 and 1.
        /// </summary>
        private static string invalidPQDataFileTemplate = null;
        /// <summary>
        /// Date and time patterns derived from CurrentCulture, held as patterns rather than
        /// formatted text. They are either passed to DateTime.ToString or spliced into templates as
        /// format strings.
        /// </summary>
        private static string _datePattern;
        private static string _longTimePatternWithoutMs;
        private static string _longTimePatternWithMs;
        private static string _longTimeWithoutMs;
        private static string _longDateTimeWithoutMs;
        /// <summary>
        /// Short date, a space, then the long time with milliseconds. Many templates embed this
        /// pattern where the resource says LONG_DATETIME.
        /// </summary>
        private static string _longDateTimeWithMs;
        private static string _longDateTimeWithMsTwoRows;
        private static string _longDateTimeWithoutMsTwoRows;
        /// <summary>
        /// Time-axis template with LONG_DATETIME already expanded. GetIpTimeDataTemplate returns it
        /// unformatted for the caller to fill with (time, interval, offset in ms).
        /// </summary>
        private static string _ipTimeDataTemplate = null;
        private static string _waveformTimeDataTemplate = null;

        /// <summary>
        /// Runs once, before the first member is used, so all templates and icons exist before any
        /// formatter runs.
        /// </summary>
        static Localization()
        {
            Log.WriteLine(typeof(Localization), "First init");
            
            // Any exception thrown by Load here surfaces as TypeInitializationException. The
            // runtime then throws again on every later access to the class, so one broken resource
            // makes all of Localization unusable for the rest of the process.
            Load();
        }

        private static void Load()
        {
            Log.DebugWriteLine(typeof(Localization), "Loading");

            // Version text includes CurrentLocale, so it is recomputed on each Load.
            SetApplicationFullVersion(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // The icon dictionaries and arrays are replaced by new ones. ResourceManager.GetObject
            // called without a culture resolves against the thread's UI culture, not against
            // CurrentCulture.
            LoadIcons();
            // Templates come last and read CurrentCulture, GetUnit and GetString. All of them
            // depend on the culture field already holding the new value.
            LoadTemplates();

            Log.DebugWriteLine(typeof(Localization), "Loading", " done");
        }

        public static string CurrentLocale
        {
            // The culture name, such as "de-DE". SetApplicationFullVersion appends it to the full
            // version text, so the About text shows which culture is in use.
            get { return CurrentCulture.Name; }
        }

        private static void LoadTemplates()
        {
            // One builder serves every block below. Each block first sets Length to 0, and a block
            // without that reset would prepend the previous template's text to its own.
            StringBuilder sb = new StringBuilder();

            DateTimeFormatInfo cultureFormatInfo = CurrentCulture.DateTimeFormat;
            // The culture's short date pattern, for example "dd.MM.yyyy", is the date half of
            // every combined pattern built below.
            _datePattern = cultureFormatInfo.ShortDatePattern;

            sb.Length = 0;
            sb.Append(_datePattern);
            sb.Append(" ");

            _longTimePatternWithoutMs = cultureFormatInfo.LongTimePattern;
            // Starts as the plain long time pattern. It only diverges from the pattern without
            // milliseconds when the check below rewrites it.
            _longTimePatternWithMs = _longTimePatternWithoutMs;
            // Milliseconds are inserted after the seconds only when the culture pattern lacks
            // them. For example, "HH:mm:ss" with a "." separator becomes "HH:mm:ss.fff". A pattern
            // without "ss" is left unchanged.
            if(!_longTimePatternWithMs.Contains("fff"))
            {
                // Every "ss" in the pattern is expanded. The separator comes from the number
                // format, so for a culture whose decimal separator is "," the result reads
                // "HH:mm:ss,fff".
                _longTimePatternWithMs = _longTimePatternWithMs.Replace("ss", "ss" + NumberDecimalSeparator + "fff");
            }
            _longTimeWithoutMs = cultureFormatInfo.LongTimePattern;
            sb.Append(_longTimePatternWithMs);
            // With "dd.MM.yyyy" and "HH:mm:ss" this stores "dd.MM.yyyy HH:mm:ss.fff".
            // LongDateTimeWithMs exposes the result, and many templates embed it.
            _longDateTimeWithMs = sb.ToString();

            sb.Length = 0;
            sb.Append(_datePattern);
            sb.Append("\n");
            sb.Append(_longTimePatternWithMs);
            _longDateTimeWithMsTwoRows = sb.ToString();

            sb.Length = 0;
            sb.Append(_datePattern);
            sb.Append("\n");
            sb.Append(cultureFormatInfo.LongTimePattern);
            _longDateTimeWithoutMsTwoRows = sb.ToString();

            sb.Length = 0;
            sb.Append(cultureFormatInfo.ShortDatePattern);
            sb.Append(" ");
            string ltp = cultureFormatInfo.LongTimePattern;
            sb.Append(ltp);
            // Same shape without milliseconds. GetLongDateTimeWithoutMs uses it, and so does the
            // DATETIME token of the record details template.
            _longDateTimeWithoutMs = sb.ToString();

            DateTimeFormatInfo currentCultureInfo = CurrentCulture.DateTimeFormat;

            sb.Length = 0;
            // Each block converts a resource template whose tokens are words into a String.Format
            // template with indices {0}, {1}, and so on. The resource must already wrap each token
            // in braces, since only the word is replaced. The index order defines the argument
            // order that the matching Format call must pass.
            sb.Append(Properties.Resources.TemplateRecordDefaultTreeEntryFormat);
            // The tree entry shows a two-digit year: with a "dd.MM.yyyy" short pattern the date
            // part becomes "dd.MM.yy".
            sb.Replace("LONG_DATETIME", currentCultureInfo.ShortDatePattern.Replace("yyyy", "yy") + " " + currentCultureInfo.LongTimePattern);
            // The expanded date pattern only formats anything if it sits after the colon of the
            // TIME_START item, which gives an item such as {2:dd.MM.yy HH:mm:ss}. The word tokens
            // become bare indices inside the braces already in the resource.
            sb.Replace("RECNAME", "0");
            sb.Replace("RECNUM", "1");
            sb.Replace("TIME_START", "2");
            // Expects (record name, record number, start time). The template itself is handed out
            // by GetDefaultTreeNameFormat, and the caller fills it.
            _defaultRecordNameFormat = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateRecordDefaultTreeEntryFormatPV);
            sb.Replace("LONG_DATETIME", currentCultureInfo.ShortDatePattern.Replace("yyyy", "yy") + " " + currentCultureInfo.LongTimePattern);
            sb.Replace("RECNAME", "0");
            sb.Replace("RECPVNAME", "1");
            sb.Replace("TIME_START", "2");
            // PV variant taking (record name, PV record name, start time), with the same
            // two-digit-year date handling as the block above.
            _defaultRecordNameFormatPv = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateRecordDefaultNameFormat);
            sb.Replace("SUBTYPE", "0");
            sb.Replace("MAINTYPE", "1");
            sb.Replace("COMPLEXITY", "2");
            // Expects (subtype, main type, complexity). GetRecordDescription fills it for
            // WaveformSnapshotSignaling records and passes only the first two.
            templateRecordDefaultNameFormat = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateRecordDefaultNameFormat);
            sb.Replace("SUBTYPE", "0");
            sb.Replace("MAINTYPE", "1");
            sb.Replace("COMPLEXITY", "2");
            // Same resource and mapping. The default branch of GetRecordDescription consumes it
            // with all three arguments, complexity text included.
            templateRecordDefaultIpNameFormat = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolAndUnit);
            // SYMBOL_PHASE is replaced before any shorter token so it is turned into one index
            // rather than split.
            sb.Replace("SYMBOL_PHASE", "0");
            sb.Replace("UNIT", "1");
            sb.Replace("INTTYPE", "2");
            // Arguments are (symbol with phase, unit text, interval suffix). GetSymbolPhaseUnit
            // and GetSymbolUnit pass "" for the suffix, while GetSymbolPhaseUnitInterval passes
            // the interval type in parentheses.
            _templateSymbolUnitInterval = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolAndPhase);
            // Placeholder names are turned into composite-format indices, so each resource string
            // becomes a String.Format template; SYMBOL is replaced before PHASE, so a localised
            // template naming SYMBOL_PHASE here would not survive intact.
            sb.Replace("SYMBOL", "0");
            sb.Replace("PHASE", "1");
            sb.Replace("QUALIFIER", "2");
            sb.Replace("SIGN", "3");
            // Takes (symbol, phase, qualifier, sign). GetSymbolPhaseNonHarmonic and
            // GetSymbolVector pass "" wherever a part does not apply, so the resource layout
            // decides where the empty gaps and spaces fall.
            _templateSymbolAndPhase = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolTotals);
            sb.Replace("SYMBOL", "0");
            sb.Replace("QUALIFIER", "1");
            sb.Replace("SIGN", "2");
            // Totals form without a phase slot, taking (symbol, qualifier, sign).
            // GetSymbolPhaseNonHarmonic uses it for dedicated totals symbols and for power, energy
            // and harmonic categories.
            _templateSymbolTotals = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.templateSymbolAndPhaseNeutral);
            sb.Replace("SYMBOL", "0");
            sb.Replace("PHASE", "1");
            sb.Replace("QUALIFIER", "2");
            sb.Replace("SIGN", "3");
            // Neutral template with the same four arguments as the phase template.
            // GetSymbolPhaseNonHarmonic chooses it when the phase number is 0.
            _templateSymbolAndPhaseNeutral = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolAndPhaseInverter);
            sb.Replace("SYMBOL", "0");
            sb.Replace("PHASE", "1");
            sb.Replace("QUALIFIER", "2");
            sb.Replace("SIGN", "3");
            // Inverter template with the same argument order. It is chosen instead of the neutral
            // one when PQConversion.IsInverterMeasurement reports true for the quantity type.
            _templateSymbolAndPhaseInverter = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolHarmonic);
            sb.Replace("SYMBOL_PHASE", "0");
            sb.Replace("HARMNO", "1");
            // Takes (symbol-phase text, harmonic order). GetSymbolPhaseHarmonic passes the order
            // already converted to a string with int.ToString.
            _templateSymbolPhaseHarmonic = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolInterHarmonic);
            sb.Replace("SYMBOL_PHASE", "0");
            sb.Replace("HARMNO", "1");
            // Interharmonic counterpart, with the same two arguments in the same order.
            _templateSymbolPhaseInterHarmonic = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolHarmonicList);
            sb.Replace("SYMBOL_PHASE", "0");
            // List templates take only the symbol-phase text, since a list snapshot covers many
            // orders and shows none of them in the label.
            _templateSymbolPhaseHarmonicList = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSymbolInterHarmonicList);
            sb.Replace("SYMBOL_PHASE", "0");
            _templateSymbolPhaseInterHarmonicList = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateHarmonicNumber);
            sb.Replace("HARMNO", "0");
            // Single argument, the harmonic order. GetHarmonicNumber, GetEn50160Tooltip and the
            // harmonic chart tooltip use it.
            _templateHarmonicNumber = sb.ToString();

            sb.Length = 0;
            // The leading ", " lets GetRecordDetails append the result straight after the record
            // description, and the final "." closes the sentence. The start-details text comes
            // before the duration text.
            sb.Append(", ");
            sb.Append(Properties.Resources.TemplateRecordStartDetails);
            sb.Append(", ");
            sb.Append(Properties.Resources.TemplateRecordDuration);
            sb.Append(".");

            // The longer token LONG_DATETIME must be replaced before DATETIME, otherwise DATETIME
            // inside it would be substituted first and leave a stray "LONG_" in the template.
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("DATETIME", _longDateTimeWithoutMs);
            sb.Replace("TIME_START", "0");
            sb.Replace("DURATION", "1");
            // Arguments are (start time, duration text). The start time is a DateTime, formatted
            // by whichever pattern replaced LONG_DATETIME or DATETIME inside its item in the
            // resource.
            _templateRecordDetailsFormat = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSignalingSymbolPhase);
            sb.Replace("SYMBOL", "0");
            sb.Replace("PHASE", "1");
            sb.Replace("FREQ", "2");
            // Takes (symbol, phase text with L shown as U, frequency with unit) for the full
            // signalling label.
            _templateSignalingSymbolPhase = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSignalingSymbolPhaseShort);
            sb.Replace("SYMBOL", "0");
            sb.Replace("PHASE", "1");
            sb.Replace("IDX", "2");
            // Takes (symbol, phase text, signaling index) for the short signalling label used by
            // the over-limit counter.
            _templateSignalingSymbolPhaseShort = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplatePercentOfNominal);
            sb.Replace("PERCENTAGE", "0");
            sb.Replace("QUANTITY_TYPE", "1");
            // Takes (level, quantity type name), in the order GetTriggerLevel passes them.
            _percentOfNominal = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateChartToolTipTime);
            // LONG_DATETIME is replaced before TIME and TIMEUNIT is replaced before TIME, because
            // TIME is a substring of both; reversing the order would corrupt those tokens.
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIMEUNIT", "1");
            sb.Replace("TIME", "0");
            sb.Replace("INTNUMBER", "2");
            // Takes (time, time unit text, point index), the order GetChartToolTipTimeInterval
            // passes. The time is a DateTime formatted by the expanded LONG_DATETIME pattern.
            _chartToolTipTimeTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateChartToolTipTimeWaveform);
            // LONG_DATETIME goes before TIME so the shorter token does not eat part of the longer
            // one.
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            sb.Replace("OFFSET", "1");
            sb.Replace("UNIT", "2");
            sb.Replace("SIGN", "3");
            // Takes (time, offset, unit, sign). With SIGN at index 3, GetWaveformTimeOffset can
            // put "+" before a non-negative offset, while GetChartToolTipTimeOffset passes "".
            _chartToolTipTimeWaveformTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateChartToolTipQuantity);
            sb.Replace("SITE", "0");
            sb.Replace("RECORD", "1");
            sb.Replace("SYMBOL", "2");
            sb.Replace("PHASE_DESCRIPTION", "3");
            sb.Replace("QUANTITY", "4");
            // Takes (site, record, symbol, phase description, quantity name). GetChartTooltip
            // passes "" for the first two, and GetInrushTooltip passes the measurement's real site
            // and record names.
            _chartToolTipQuantityTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateChartWfToolTipQuantity);
            sb.Replace("SYMBOL", "0");
            sb.Replace("VALUE", "1");
            sb.Replace("UNIT", "2");
            // Takes (symbol, value, unit) for single-value waveform tooltips and for each line of
            // the VFD tooltip.
            _chartToolTipWfQuantityTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateChartToolTipPointIntervalType);
            sb.Replace("INTTYPE_LONG", "0");
            sb.Replace("VALUE", "1");
            sb.Replace("UNIT", "2");
            // Takes (interval type label, value, unit) for each interval line in the chart and
            // harmonic tooltips.
            _chartToolTipIntervalTypeTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateIpTimeAxis);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            sb.Replace("INTERVAL", "1");
            sb.Replace("OFFSET_MS", "2");
            _ipTimeDataTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSignallingEventDescription);
            sb.Replace("START_TIME", "0");
            sb.Replace("DURATION", "1");
            // Takes (start time, duration) for signalling events. Both arrive as already formatted
            // text from GetSignallingEventDescription.
            _templateSignallingEventDescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateEventDescription);
            sb.Replace("PHASE", "0");
            sb.Replace("EVENT_TYPE", "1");
            sb.Replace("START_TIME", "2");
            sb.Replace("STOP_TIME", "3");
            sb.Replace("DURATION", "4");
            sb.Replace("VALUE_WITH_UNIT", "5");
            // Six arguments in this order: phase, event type, start time text, stop time text,
            // duration text and value with unit. GetEventDescription passes them in the same
            // order.
            templateEventDescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateEventGroupDescription);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("START_TIME", "0");
            sb.Replace("EVENT_TYPES", "1");
            // Takes (start time, event types text). GetEventGroupDescription passes the group's
            // start time as a DateTime so the expanded LONG_DATETIME pattern can format it.
            _templateEventGroupDescription = sb.ToString();

            sb.Length = 0;
            // The {0} in the resource is filled with the short application name before the tokens
            // are converted, so FILENAME and VERSION can then reuse indices 0 and 1.
            sb.Append(Properties.Resources.ErrorInvalidPQDataFileText.Replace("{0}", VendorInfo.AppNameShort));
            sb.Replace("FILENAME", "0");
            sb.Replace("VERSION", "1");
            // Takes (file name, version) for InvalidPQDataFile. The application name was
            // substituted earlier, so index 0 is free for the file name.
            invalidPQDataFileTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateGroupByQuantityWaveform);
            sb.Replace("QUANTITY", "0");
            _templateGroupByQuantityWaveform = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateGroupByQuantityLogging);
            sb.Replace("QUANTITY", "0");
            _templateGroupByQuantityLogging = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateWaveformTimeAxis);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            sb.Replace("INTERVAL", "1");
            sb.Replace("OFFSET_MS", "2");
            _waveformTimeDataTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateInrushStartMarkerText);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            // The marker templates below each take one DateTime, formatted with the millisecond
            // pattern. GetMarkerText, GetDateTimeText and GetFlagText select among them.
            _templateInrushStartMarkerText = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateFlaggedRecText);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            sb.Replace("EVENT", "1");
            // Takes (time, event description) for flagged records. GetFlaggedRecText passes
            // evt.Description as the second argument.
            _templateFlaggedRecText = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateDateTimeText);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            _templateDateTime = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateFlaggedDateTimeText);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            _templateFlaggedDateTime = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateTriggerMarkerText);
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs);
            sb.Replace("TIME", "0");
            _templateTriggerMarkerText = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateMarkerText);
            // Marker text uses seven fractional digits (tick resolution) instead of three.
            sb.Replace("LONG_DATETIME", _longDateTimeWithMs.Replace("fff", "fffffff"));
            sb.Replace("TIME", "0");
            _templateMarkerText = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateDoubleMarkerText);
            // Taken from the resource without any token replacement, so its placeholders must
            // already be numeric. GetMarkerText(double) passes a double as {0}.
            _templateDoubleMarkerText = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.MessageFileShouldBeSaved);
            sb.Replace("FILE_NAME", "0");
            // Takes the file name as {0}. CheckIfFileShouldBeSaved substitutes the new-document
            // text when no name is given.
            _shouldFileBeSavedTemplate = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateVoltageQualityDescription);
            sb.Replace("CONSIDERED_PERCENT", "0");
            sb.Replace("MIN_ABS_VALUE", "1");
            sb.Replace("MAX_ABS_VALUE", "2");
            sb.Replace("UNIT", "3");
            sb.Replace("REFERENCE_VALUE", "4");
            sb.Replace("RESULTING_PERCENT", "5");
            sb.Replace("EN50160_MIN_VALUE", "6");
            sb.Replace("EN50160_MAX_VALUE", "7");
            sb.Replace("QUANTITY_DESCRIPTION", "8");
            sb.Replace("EN50160_FAILED_OR_PASSED", "9");
            // Ten arguments in GetEn50160Tooltip order: considered percent, largest negative
            // error, largest positive error, unit, reference, relative error, lower and upper
            // thresholds, quantity name, and the pass or fail text.
            _templateVoltageQualityDescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateVoltageQualitySignalingDescription);
            sb.Replace("CONSIDERED_PERCENT", "0");
            sb.Replace("EN50160_FAILED_OR_PASSED", "1");
            sb.Replace("MAX_ABS_VALUE", "2");
            sb.Replace("SIG_FREQ", "3");
            sb.Replace("DEFINED_SIG_ERROR", "4");
            // Signalling tooltip taking (considered percent, pass or fail text, largest positive
            // error, frequency, limit in percent). GetEn50160Tooltip returns it before the
            // ten-argument call.
            _templateVoltageQualitySignalingDescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateVoltageQualityEventsDescription);
            sb.Replace("CONSIDERED_PERCENT", "0");
            sb.Replace("MIN_ABS_VALUE", "1");
            sb.Replace("MAX_ABS_VALUE", "2");
            sb.Replace("UNIT", "3");
            sb.Replace("REFERENCE_VALUE", "4");
            sb.Replace("RESULTING_PERCENT", "5");
            sb.Replace("EN50160_MIN_VALUE", "6");
            sb.Replace("EN50160_MAX_VALUE", "7");
            sb.Replace("EVENT_DESCRIPTION", "8");
            sb.Replace("EN50160_FAILED_OR_PASSED", "9");

            // Same ten-slot order as the voltage quality template, with an event type name instead
            // of a quantity name in slot 8.
            _templateVoltageQualityEventsDescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateClampDescription);
            sb.Replace("CLAMPTYPE", "0");
            sb.Replace("NUMBER_OF_WIRES", "1");
            sb.Replace("RANGE", "2");
            sb.Replace("AMPS", "3");
            sb.Replace("PERCENT", "4");
            // Takes (clamp type, primary multiplier, scaled primary, ampere unit with prefix,
            // sensitivity percent), in the order GetClampData passes them.
            _templateClampDescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateClampSecondary5ADescription);
            sb.Replace("CLAMPTYPE", "0");
            sb.Replace("PRIMARY", "1");
            // The literal {AMPS} token, braces included, is replaced with the ampere unit text
            // rather than an index, so the template takes only three arguments.
            sb.Replace("{AMPS}", GetUnit(Unit.Amps, UnitPrefix.None));
            sb.Replace("PERCENT", "2");
            // Three arguments: clamp type, base primary and sensitivity percent. The ampere text
            // is baked in, so it cannot carry a prefix.
            _templateClampSecondary5ADescription = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateLoggingDuration);
            sb.Replace("DURATION", "0");
            sb.Replace("NUMBER_OF_INTERVALS", "1");
            sb.Replace("INTERVAL_LENGTH", "2");
            // Takes (total duration text, interval count, single-interval duration text) for
            // GetDurationLogging.
            _templateLoggingDuration = sb.ToString();
            
            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateSnapshotDuration);
            sb.Replace("DURATION", "0");
            sb.Replace("NUMBER_OF_SAMPLES", "1");
            // Takes (length in ms with unit, sample count) for GetDurationSnapshot.
            _templateSnapshotDuration = sb.ToString();

            sb.Length = 0;
            sb.Append(Properties.Resources.TemplateReportFigureCaption);
            sb.Replace("FIGURE_NO", "0");
            // Trailing whitespace in the resource is normalised to exactly one space, so callers
            // can append the figure text directly.
            templateReportFigureCaption = sb.ToString().Trim() + " ";

            // Undo and redo texts are stored unchanged, so their placeholder must already be {0`}.
            // GetUndoText and GetRedoText fill it with the command text.
            _undoTemplate = Properties.Resources.UndoMenuTemplate;
            redoTemplate = Properties.Resources.RedoMenuTemplate;

            // Capacitive and inductive qualifiers become subscripts and the signs below become
            // superscripts, with one marker placed before each character.
            _treeViewQualifierCapacitive = GetTreeViewSubscriptString(Properties.Resources.QualifierCapacitive);
            _treeViewQualifierInductive = GetTreeViewSubscriptString(Properties.Resources.QualifierInductive);
            _treeViewSignNegative = GetTreeViewSuperscriptString(Properties.Resources.QSignNegative);
            _treeViewSignPositive = GetTreeViewSuperscriptString(Properties.Resources.QSignPositive);

            // A missing resource yields "", so this becomes a single space.
            _errorFollowing = GetString("RemConfError").Trim() + " ";

            // Range labels depend on localised unit and phase strings, so they are rebuilt on
            // every culture change.
            _3wRanges = GetRangeDescriptions(PhaseWiring.ThreeWire);
            _4wRanges = GetRangeDescriptions(PhaseWiring.FourWire);
        }

        /// <summary>
        /// TwoPhase and DC share the three-wire (line-to-line) range labels; every other wiring
        /// uses the four-wire labels.
        /// </summary>
        public static string[] GetRanges(PhaseWiring wiring)
        {
            // Returns one of the arrays rebuilt on each Load, so the labels are in the culture of
            // the most recent Load.
            switch (wiring)
            {
                case PhaseWiring.ThreeWire:
                case PhaseWiring.TwoWire:
                case PhaseWiring.DC:
                    return _3wRanges;
                default:
                    return _4wRanges;
            }
        }
        /// <summary>
        /// The nominal value is truncated to an int, so 299.9 does not match 300. Unknown nominals
        /// fall back to the first four-wire range.
        /// </summary>
        public static string GetVoltageRangeFromNominal(double nominal)
        {
            switch ((int) nominal)
            {
                // The indices follow GetRangeDescriptions, highest range first. For example, 300.4
                // truncates to 300 and returns the second four-wire label, the one starting
                // "110-240".
                case 1000:
                    return _4wRanges[0];
                case 300:
                    return _4wRanges[1];
                case 150:
                    return _4wRanges[2];
                case 1700:
                    return _3wRanges[0];
                case 520:
                    return _3wRanges[1];
                case 260:
                    return _3wRanges[2];
            }

            return _4wRanges[0];
        }

        private static string[] GetRangeDescriptions(PhaseWiring wiring)
        {
            // DC is not counted as three-wire here, although GetRanges and GetURangeWithLL treat
            // DC as line-to-line.
            bool is3WiringMode = wiring == PhaseWiring.ThreeWire || wiring == PhaseWiring.TwoWire;

            // The suffix is the unit text, a space, and the line-to-line or line-to-neutral text.
            // It is appended without a space, so each label reads range, unit, space, phase text.
            string suffixPhase = is3WiringMode ? GetString("VoltagePhaseLL") : GetString("VoltagePhaseLN");
            string suffixUnit = GetUnit(Unit.Volts, UnitPrefix.None);
            string suffix = suffixUnit + " "+suffixPhase;

            // Each family gets three labels. That count matches the three indices
            // GetVoltageRangeFromNominal reads, so shortening either list breaks the other.
            return is3WiringMode
                ? new[] {"415-1730", "190-415", "86-190"}.Select(r => r + suffix).ToArray()
                : new[] {"240-1000", "110-240", "50-110"}.Select(r => r + suffix).ToArray();
        }

        public static string NumberDecimalSeparator
        {
            // LoadTemplates reads this separator when it inserts milliseconds into the long time
            // pattern, so the fractional part matches the culture's number format.
            get { return CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }
        
        public static string ListSeparator
        {
            get { return CurrentCulture.TextInfo.ListSeparator; }
        }

        private static string GetTreeViewSuperscriptString(string p)
        {
            // Produces the sign strings in LoadTemplates. GetQuantitySign returns them when
            // tree-view text is requested for positive or negative signs.
            return InterleaveSpecialChar("^", p);
        }

        private static string GetTreeViewSubscriptString(string p)
        {
            // Produces the qualifier strings that GetQualifier returns in tree-view mode for
            // capacitive and inductive qualifiers.
            return InterleaveSpecialChar("_", p);
        }

        /// <summary>
        /// Puts the marker before every character. For example, "^" with "ab" gives "^a^b". This is
        /// how the tree view marks super- and subscript per character. Empty input gives "".
        /// </summary>
        private static string InterleaveSpecialChar(string specialChar, string stringToInterleave)
        {
            StringBuilder result = new StringBuilder();
            foreach (Char c in stringToInterleave)
            {
                result.Append(specialChar);
                result.Append(c);
            }

            return result.ToString();
        }

        /// <summary>
        /// All icon caches are filled by LoadIcons; a missing resource is stored as a null entry,
        /// not skipped.
        /// </summary>
        private static Dictionary<DataNodeType, Bitmap> _smallIconsByNodeType;
        /// <summary>
        /// Quantity icons are keyed by the base quantity type, with qualifier and sign stripped. A
        /// lookup must strip its key the same way, as GetGroupIcon and GetSmallIconIpByQuantity do.
        /// </summary>
        private static Dictionary<QuantityType, Bitmap> _smallIconsIpByQuantity;
        private static Dictionary<QuantityType, Bitmap> _smallIconsWfByQuantity;
        /// <summary>
        /// Four entries each, indexed directly by phase number.
        /// </summary>
        private static Bitmap[] _smallIconsByPhaseNo;
        private static Bitmap[] _smallHarmIconsByPhaseNo;
        private static Bitmap[] _smallPowerHarmIconsByPhaseNo;
        /// <summary>
        /// The single icon that GetSmallIconIpByPhase returns whenever the phase type is Totals,
        /// whatever phase number is given.
        /// </summary>
        private static Bitmap _smallTotalsIcon;
        private static Dictionary<DataNodeType, Bitmap> largeIcons;
        private static string _templateGroupByQuantityWaveform;
        private static string _templateGroupByQuantityLogging;
        private static string _templateInrushStartMarkerText;
        private static string _templateFlaggedRecText;
        private static string _templateTriggerMarkerText;
        private static string _templateMarkerText;
        private static string _templateVoltageQualitySignalingDescription;
        private static string _templateVoltageQualityDescription;
        private static string _templateVoltageQualityEventsDescription;
        private static string _shouldFileBeSavedTemplate;
        private static string _templateClampDescription;
        private static string _templateClampSecondary5ADescription;
        private static string _chartToolTipIntervalTypeTemplate;
        private static string _chartToolTipTimeWaveformTemplate;
        private static string _chartToolTipTimeTemplate;
        private static string _chartToolTipQuantityTemplate;
        private static string _chartToolTipWfQuantityTemplate;
        private static string _undoTemplate;
        private static string redoTemplate;
        private static string templateReportFigureCaption;
        private static string templateEventDescription;
        private static string _templateSignallingEventDescription;
        private static string _templateSnapshotDuration;
        private static string _templateLoggingDuration;
        private static string _percentOfNominal;
        /// <summary>
        /// Remote-configuration error prefix, trimmed and followed by exactly one space.
        /// ErrorFollowing exposes it.
        /// </summary>
        private static string _errorFollowing;
        private static string _templateFlaggedDateTime;
        private static string _templateDateTime;
        private static string _templateDoubleMarkerText;

        private static void LoadIcons()
        {
            // Each Load recreates the dictionaries. ResourceManager.GetObject without a culture
            // argument resolves against the thread's UI culture, not CurrentCulture.
            _smallIconsByNodeType = new Dictionary<DataNodeType, Bitmap>();
            // Every enum value gets an entry, even one with no icon resource, so indexer lookups
            // for valid values never throw KeyNotFoundException.
            foreach (DataNodeType dataNodeType in Enum.GetValues(typeof (DataNodeType)))
            {
                string resName = "Icon" + EnumHelper<DataNodeType>.ToString(dataNodeType) + "Small";
                // GetObject returns null for a missing name, and casting null to Bitmap succeeds,
                // so a gap becomes a null entry. A resource of another type would throw
                // InvalidCastException here and abort Load.
                _smallIconsByNodeType.Add(dataNodeType, (Bitmap)Rm.GetObject(resName));
            }

            largeIcons = new Dictionary<DataNodeType, Bitmap>();
            foreach (DataNodeType dataNodeType in Enum.GetValues(typeof (DataNodeType)))
            {
                string resName = "Icon" + EnumHelper<DataNodeType>.ToString(dataNodeType) + "Large";
                largeIcons.Add(dataNodeType, (Bitmap)Rm.GetObject(resName));
            }

            _smallIconsIpByQuantity = new Dictionary<QuantityType, Bitmap>();
            foreach (QuantityType quantityType in Enum.GetValues(typeof (QuantityType)))
            {
                // Several quantity types map to the same base type, so only the first occurrence
                // adds an entry; Add would throw on a duplicate.
                QuantityType type = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType);
                if (!_smallIconsIpByQuantity.ContainsKey(type))
                {
                    // The key is "IconQuantity", the EnumHelper text of the base type, then
                    // "IpSmall". The waveform loop below uses "WfSmall" instead.
                    string resName = "IconQuantity" + EnumHelper<QuantityType>.ToString(type) + "IpSmall";
                    _smallIconsIpByQuantity.Add(type, (Bitmap) Rm.GetObject(resName));
                }
            }

            _smallIconsWfByQuantity = new Dictionary<QuantityType, Bitmap>();
            foreach (QuantityType quantityType in Enum.GetValues(typeof (QuantityType)))
            {
                QuantityType type = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType);
                if (!_smallIconsWfByQuantity.ContainsKey(type))
                {
                    string resName = "IconQuantity" + EnumHelper<QuantityType>.ToString(type) + "WfSmall";
                    _smallIconsWfByQuantity.Add(type, (Bitmap)Rm.GetObject(resName));
                }
            }

            // Index 0 to 3 is the phase number, with 0 as neutral; callers passing other numbers
            // get IndexOutOfRangeException.
            _smallIconsByPhaseNo = new Bitmap[4];
            for (int i = 0; i < 4; i++)
            {
                // Keys run from "IconPhase0Small" to "IconPhase3Small". The harmonic and
                // power-harmonic arrays below follow the same scheme with their own prefixes.
                string resName = "IconPhase" + i + "Small";
                _smallIconsByPhaseNo[i] = (Bitmap) Rm.GetObject(resName);
            }

            _smallHarmIconsByPhaseNo = new Bitmap[4];
            for (int i = 0; i < 4; i++)
            {
                string resName = "IconHarmPhase" + i + "Small";
                _smallHarmIconsByPhaseNo[i] = (Bitmap)Rm.GetObject(resName);
            }

            _smallPowerHarmIconsByPhaseNo = new Bitmap[4];
            for (int i = 0; i < 4; i++)
            {
                string resName = "IconPowerHarmPhase" + i + "Small";
                _smallPowerHarmIconsByPhaseNo[i] = (Bitmap)Rm.GetObject(resName);
            }

            _smallTotalsIcon = (Bitmap) Rm.GetObject("IconTotalsSmall");
        }

        /// <summary>
        /// Every template is formatted with the current culture, so decimal separators and date
        /// patterns follow the user setting.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            // String.Format throws FormatException when a template uses an index at or beyond the
            // argument count, or has unbalanced braces. Every caller must cover its template's
            // highest index, while surplus arguments are ignored.
            return String.Format(CurrentCulture, format, args);
        }

        public static string GetInvariantString(string neutralString)
        {
            // A missing key yields "" instead of null, so callers can concatenate safely.
            return Rm.GetString(neutralString, CultureInfo.InvariantCulture) ?? "";
        }

        public static string GetString(string neutralString)
        {
            // ResourceManager falls back through parent cultures to the neutral resources. A key
            // missing from all of them gives null, turned into "" here, and most Get methods below
            // pass that on as empty text.
            return Rm.GetString(neutralString, CurrentCulture) ?? "";
        }

        public static string GetDefaultTreeNameFormat()
        {
            return _defaultRecordNameFormat;
        }

        public static string GetDefaultTreeNameFormatPV()
        {
            return _defaultRecordNameFormatPv;
        }

        /// <summary>
        /// System records get the tag as a prefix; other records return the plain description.
        /// </summary>
        public static string GetRecordDescription(PQRecordProperties pqRecordProperties)
        {
            // Delegates to the three-part overload first, so the transient and table rules there
            // also apply to system records.
            var text = GetRecordDescription(pqRecordProperties.MainType, pqRecordProperties.SubType,
                pqRecordProperties.RecordComplexity);

            if (pqRecordProperties.IsRecordSystem)
            {
                // Tag, one space, then the description.
                return Properties.Resources.SystemRecordTag + " " + text;
            }

            return text;
        }

        public static string SystemRecordTag
        {
            get { return Properties.Resources.SystemRecordTag; }
        }

        public static string GetWiringConfiguration(WiringConfiguration wiringConfiguration)
        {
            // Like most lookups below, the key is a fixed prefix followed by the EnumHelper text
            // of the value. A value with no matching resource shows as "", not as an error.
            return GetString("WiringConfiguration" + EnumHelper<WiringConfiguration>.ToString(wiringConfiguration));
        }

        public static string GetPhaseWiring(PhaseWiring phaseWiring)
        {
            return GetString("PhaseWiring" + EnumHelper<PhaseWiring>.ToString(phaseWiring));
        }

        public static string GetRecordSyncType(RecordSyncType recordSyncType)
        {
            return GetString("RecordSyncType" + EnumHelper<RecordSyncType>.ToString(recordSyncType));
        }

        public static string GetRecordMainType(RecordMainType mainType)
        {
            return GetString("RecordMainType" + EnumHelper<RecordMainType>.ToString(mainType));
        }

        public static string GetRecordSubType(RecordSubType subType)
        {
            return GetString("RecordSubType" + EnumHelper<RecordSubType>.ToString(subType));
        }

        public static string GetRecordComplexity(RecordComplexity recComplexity)
        {
            return GetString("RecordComplexity" + EnumHelper<RecordComplexity>.ToString(recComplexity));
        }

        public static string GetRecordStartCause(RecordStartCause recordStartCause)
        {
            string enumString = EnumHelper<RecordStartCause>.ToString(recordStartCause);
            return GetString("RecordStartCause" + enumString);
        }

        /// <summary>
        /// Flags enum: the "A, B" text from ToString is split and each name is localised
        /// separately. The trailing ", " is then removed.
        /// </summary>
        public static string GetRecordStopCause(RecordStopCause recordStopCause)
        {
            // The EnumHelper text is split on commas. Each part is trimmed and prefixed with
            // "RecordStopCause" to form its own key, so every flag needs its own resource.
            var causes = EnumHelper<RecordStopCause>.ToString(recordStopCause).Split(',');

            var sb = new StringBuilder();
            foreach (var cause in causes)
            {
                sb.Append(GetString("RecordStopCause" + cause.Trim()));
                sb.Append(", ");
            }

            // Exact equality, so the extra Undefined text is added only when EndTimeEstimated is
            // the sole flag set.
            if (recordStopCause == RecordStopCause.RecordEndTimeEstimated)
            {
                sb.Append(GetString("RecordStopCauseUndefined"));
                sb.Append(", ");
            }

            if (sb.Length >= 2)
            {
                // Removes the ", " left by the last appended part, so the result ends with a cause
                // name.
                sb.Length -= 2;
            }

            return sb.ToString();
        }

        public static string GetUnitName(Unit unit)
        {
            // UnitSymbol keys form a separate resource family from the Unit keys that GetUnit
            // reads. The two can hold different text for the same unit.
            return GetString("UnitSymbol" + EnumHelper<Unit>.ToString(unit));
        }

        public static string GetUnitPrefixName(UnitPrefix unitPrefix)
        {
            return GetString("UnitPrefixSymbol" + EnumHelper<UnitPrefix>.ToString(unitPrefix));
        }
        
        /// <summary>
        /// Transient subtype overrides every main type. Table records show only the main type.
        /// Other records use the three-part name, passing the subtype first.
        /// </summary>
        public static string GetRecordDescription(RecordMainType mainType, RecordSubType subType,
            RecordComplexity recComplexity)
        {
            // Main type and subtype names are looked up first. The transient branch then ignores
            // both and returns a fixed resource text.
            string recTypeSubtype = GetRecordMainType(mainType);
            string recSubtype = GetRecordSubType(subType);
            if (subType == RecordSubType.Transient)
            {
                return Properties.Resources.RecordSubTypeTransientDescription;
            }

            switch (mainType)
            {
                case RecordMainType.WaveformSnapshotSignaling:
                    // Only two arguments are passed: the subtype fills {0} and the main type {1}.
                    // Trim removes the leading space an empty subtype leaves.
                    return Format(templateRecordDefaultNameFormat, recSubtype, recTypeSubtype).Trim();
                case RecordMainType.VoltageEventTable:
                case RecordMainType.AlarmTable:
                case RecordMainType.EventsDataTable:
                case RecordMainType.AlarmsDataTable:
                    // Table-type records return the main type name alone, with no subtype or
                    // complexity text.
                    return recTypeSubtype;
                default:
                    // The IP template is built from the same resource as the default name format,
                    // so both paths produce identical text; a record without a subtype gives none.
                    return Format(templateRecordDefaultIpNameFormat, recSubtype,
                        recTypeSubtype, GetRecordComplexity(recComplexity)).Trim();
            }
        }

        public static string ApplicationFileTypeDescription
        {
            get {
                // The description depends on VendorInfo.AppNameShort and is built again on every
                // read.
                return Properties.Resources.ApplicationFileTypeDescription.FormatWith(VendorInfo.AppNameShort);
            }
        }

        public static string ApplicationFileTypeExtension
        {
            get { return Properties.Resources.ApplicationFileTypeExtension; }
        }

        public static string ApplicationFileTypeExtensionWildcard
        {
            // The "*." prefix is added here, so the resource holds the extension without a dot.
            get { return "*." + Properties.Resources.ApplicationFileTypeExtension; }
        }

        public static string PowerViewFilesExtensionFilters
        {
            get
            {
                // The file-dialog filter alternates description and pattern separated by "|":
                // application files, XML, then all files.
                return ApplicationFileTypeDescription + " (" + ApplicationFileTypeExtensionWildcard + ")" + "|"
                       + ApplicationFileTypeExtensionWildcard + "|" + Properties.Resources.XmlFiles + " (*.xml)|*.xml|" + Properties.Resources.AllFiles + " (*.*)|*.*";
            }
        }

        public static string AndAlsoAllFilesExtensionFilters
        {
            // Starts with "|" so it can be appended to an existing filter string, adding an
            // all-files entry at the end.
            get { return "|" + Properties.Resources.AllFiles + " (*.*)|*.*"; }
        }

        public static string BinaryFilesExtensionFilters
        {
            // Each filter below is a single description and pattern pair produced by
            // GetDialogBoxFilterString.
            get { return GetDialogBoxFilterString(Properties.Resources.BinaryFiles,"bin"); }
        }

        public static string ExcelFilesExtensionFilters
        {
            get { return GetDialogBoxFilterString(Properties.Resources.ExcelFiles,"xlsx"); }
        }

        public static string CsvFilesExtensionFilters
        {
            get { return GetDialogBoxFilterString(Properties.Resources.CsvFiles,"csv"); }
        }

        public static string RemoteConfigExtensionFilters
        {
            get { return GetDialogBoxFilterString(Properties.Resources.RemConfFileDescription, Properties.Resources.RemConfFileExtension); }
        }

        public static string VoltScannerConfigExtensionFilters
        {
            get { return GetDialogBoxFilterString(Properties.Resources.VoltScannerConfigFileDescription, Properties.Resources.VoltScannerConfigFileExtension); }
        }

        public static string GetDialogBoxFilterString(string description, string extension)
        {
            // Gives "Desc (*.ext)|*.ext". The extension is passed without a dot.
            return description + " (*." + extension + ")" + "|" + "*." + extension;

        }

        public static string TabDelimitedExtensionFilters
        {
            // Plain-text filter with a fixed "*.txt" pattern; only the description is localised.
            get { return Properties.Resources.TextFiles + " (*.txt)|*.txt"; }
        }

        /// <summary>
        /// With a prefix the text is prefix plus unit, for example "k" and "V" making "kV".
        /// </summary>
        public static string GetUnit(Unit unit, UnitPrefix unitPrefix = UnitPrefix.None)
        {
            // Without a prefix the key is "Unit" plus the unit text. Otherwise the "UnitPrefix"
            // text is looked up and put directly in front of the unit text, with no space.
            if (unitPrefix == UnitPrefix.None)
            {
                return GetString("Unit" + EnumHelper<Unit>.ToString(unit));
            }

            return GetString("UnitPrefix" + EnumHelper<UnitPrefix>.ToString(unitPrefix)) +
                   GetString("Unit" + EnumHelper<Unit>.ToString(unit));
        }

        public static string GetUnit(UnitInfo unitInfo)
        {
            return GetUnit(unitInfo.Unit, unitInfo.UnitPrefix);
        }

        public static string GetIntervalTypeLong(IntervalType intervalType)
        {
            // Long interval text uses the key suffix "Long". Chart tooltips use it as a format
            // string, so it may carry a {0} for the harmonic number.
            return GetString("IntervalType" + EnumHelper<IntervalType>.ToString(intervalType) + "Long");
            
        }

        public static string GetIntervalTypeParentheses(IntervalType intervalType)
        {
            // Wraps the short interval text in parentheses. GetSymbolPhaseUnitInterval appends the
            // result as the interval suffix.
            return "(" + GetIntervalType(intervalType) + ")";
        }

        public static string GetIntervalType(IntervalType intervalType)
        {
            return GetString("IntervalType" + EnumHelper<IntervalType>.ToString(intervalType));
        }

        public static string GetBasicIntervalType(BasicIntervalType intervalType)
        {
            return GetString("BasicIntervalType" + EnumHelper<BasicIntervalType>.ToString(intervalType));
        }

        public static string GetIntervalTypeUnit(IPQMeasurementInfo pQCommonQuantityData)
        {
            // Interval text, a space, then the unit in square brackets.
            return GetIntervalType(pQCommonQuantityData.IntervalType) + " [" + GetUnit(pQCommonQuantityData) + "]";
        }

        public static string GetQuantityType(ISupportQuantityInfo pqCommonQuantityData)
        {
            // Quantity names come from QType keys, while symbols come from QTypeSymbol keys read
            // by GetSymbolOnly.
            return GetString("QType" + EnumHelper<QuantityType>.ToString(pqCommonQuantityData.QuantityInfo.QuantityType));
        }

        public static string GetQuantityType(QuantityType quantityType)
        {
            return GetString("QType" + EnumHelper<QuantityType>.ToString(quantityType));
        }

        /// <summary>
        /// A unitless quantity gets no empty brackets.
        /// </summary>
        public static string GetQuantityTypeUnit(QuantityType quantityType, Unit unit)
        {
            return GetQuantityTypeUnit(quantityType, unit, UnitPrefix.None);
        }

        public static string GetQuantityTypeUnit(QuantityType quantityType, Unit unit, UnitPrefix unitPrefix)
        {
            if (unit == Unit.None)
            {
                return GetQuantityType(quantityType);
            }

            // Quantity name, a space, then the unit with any prefix in square brackets.
            return GetQuantityType(quantityType) + " [" + GetUnit(unit, unitPrefix) + "]";
        }

        public static string GetQuantityCategory(QuantityCategory quantityCategory)
        {
            return GetString("QCategory" + EnumHelper<QuantityCategory>.ToString(quantityCategory));
        }

        public static string GetRepresentation(Representation representation)
        {
            return GetString("Representation" + EnumHelper<Representation>.ToString(representation));
        }

        public static string GetSymbolOnly(QuantityType quantityType)
        {
            return GetSymbolOnly(quantityType, DisplayFormatting.PlainText);
        }

        public static string TryGetTotalsSymbolOnly(QuantityType quantityType)
        {
            // A dedicated totals symbol wins when its resource exists. An empty result falls back
            // to the plain symbol.
            string symbolSpecialTotal = GetSymbolSpecialTotalOnly(quantityType, DisplayFormatting.PlainText);
            return string.IsNullOrEmpty(symbolSpecialTotal) ? GetSymbolOnly(quantityType,DisplayFormatting.PlainText) : symbolSpecialTotal;
        }

        /// <summary>
        /// The format argument is ignored; the symbol is the same for every display mode.
        /// </summary>
        public static string GetSymbolOnly(QuantityType quantityType, DisplayFormatting format)
        {
            return GetString("QTypeSymbol" + EnumHelper<QuantityType>.ToString(quantityType));
        }

        /// <summary>
        /// Returns "" when no "...Total" resource exists; TryGetTotalsSymbolOnly relies on that to
        /// fall back.
        /// </summary>
        public static string GetSymbolSpecialTotalOnly(QuantityType quantityType, DisplayFormatting format)
        {
            return GetString("QTypeSymbol" + EnumHelper<QuantityType>.ToString(quantityType)+"Total");
        }

        public static string GetSymbolOnly(QuantityInfo quantityInfo, DisplayFormatting format = DisplayFormatting.PlainText)
        {
            return GetSymbolOnly(quantityInfo.QuantityType, format);
        }

        public static string GetSignalingSymbolPhaseShort(QuantityInfo quantityInfo)
        {
            // Arguments are (symbol, phase text, signaling index), the order of the short
            // signalling template.
            return Format(_templateSignalingSymbolPhaseShort,
                    GetSymbolOnly(quantityInfo.QuantityType),
                    GetPhase(quantityInfo),
                    quantityInfo.AdditionalInfo.Coalesce(i => i.SignalingIndex)
                );
        }

        public static string GetSymbolPhase(IPQMeasurementInfo measurement, DisplayFormatting format = DisplayFormatting.PlainText)
        {
            // Multi-harmonic analysis entries cover many orders, so they show only the symbol,
            // never a phase or order.
            if (measurement.QuantityInfo.QuantityType == QuantityType.MultipleHarmonicsAnalysis || measurement.QuantityInfo.QuantityType == QuantityType.MultipleInterHarmonicsAnalysis)
            {
                return GetSymbolOnly(measurement.QuantityInfo);
            }

            // No channel is passed, so GetSymbolPhaseNonHarmonic never picks its interval-based
            // frequency labels on this route.
            return GetSymbolPhase(measurement.QuantityInfo, format, null);
        }

        public static string GetSymbolPhase(QuantityInfo quantityInfo)
        {
            // Plain-text form with no channel, so frequency never gets the interval-based labels.
            return GetSymbolPhase(quantityInfo, DisplayFormatting.PlainText, null);
        }

        /// <summary>
        /// The checks run in order: multi analysis, harmonic, interharmonic, signalling, then
        /// plain. A harmonic list snapshot uses the list template instead of a single order.
        /// </summary>
        public static string GetSymbolPhase(QuantityInfo quantityInfo, DisplayFormatting format, PQChannel channel)
        {
            // Same early exit as the measurement overload, so callers reaching this overload
            // directly also get the bare symbol for multi-harmonic analysis.
            if (quantityInfo.QuantityType == QuantityType.MultipleHarmonicsAnalysis || quantityInfo.QuantityType == QuantityType.MultipleInterHarmonicsAnalysis)
            {
                return GetSymbolOnly(quantityInfo);
            }

            if (quantityInfo.IsHarmonic)
            {
                // List snapshots are tested before the single-order form, and interharmonics below
                // follow the same pattern.
                if (quantityInfo.IsHarmonicsListSnapshot)
                {
                    return GetSymbolPhaseHarmonicList(quantityInfo, format);
                }
                // Phase type, phase number and harmonic order all come from quantityInfo.
                return GetSymbolPhaseHarmonic(quantityInfo, quantityInfo.PhaseType, quantityInfo.PhaseNumber, quantityInfo.HarmonicNumber, format);
            }

            if (quantityInfo.IsInterharmonic)
            {
                if (quantityInfo.IsHarmonicsListSnapshot)
                {
                    return GetSymbolPhaseInterHarmonicList(quantityInfo, format);
                }
                return GetSymbolPhaseInterHarmonic(quantityInfo, quantityInfo.PhaseType, quantityInfo.PhaseNumber, quantityInfo.HarmonicNumber, format);
            }

            if (quantityInfo.QuantityType == QuantityType.SignallingLevel ||
                quantityInfo.QuantityType == QuantityType.SignallingLevelArithmetical)
            {
                // Both signalling level kinds show the signalling frequency. The over-limit
                // counter below shows the signalling index instead.
                return GetSignalingSymbolPhase(quantityInfo);
            }

            if (quantityInfo.QuantityType == QuantityType.Signaling3sOverLimitCounter)
            {
                return GetSignalingSymbolPhaseShort(quantityInfo);
            }

            // Only this fallback forwards the channel, which GetSymbolPhaseNonHarmonic needs to
            // label frequency by interval.
            return GetSymbolPhaseNonHarmonic(quantityInfo.QuantityType, quantityInfo.PhaseType, quantityInfo.PhaseNumber, format, channel);
        }

        private static string GetSignalingSymbolPhase(QuantityInfo quantityInfo)
        {
            // Phase text from GetPhase, for example the TemplatePhase resource filled with a
            // number, or the neutral or totals text.
            string phase = GetPhase(quantityInfo);

            // Phase labels written with L are shown with U for signalling, for example "L1"
            // becomes "U1".
            return Format(_templateSignalingSymbolPhase, 
                GetSymbolOnly(quantityInfo.QuantityType),
                phase.Replace('L','U'),
                GetValueWithUnit(quantityInfo.AdditionalInfo.Coalesce(i => i.SignalingFrequency), Unit.Hertz)
                );
        }

        private static string GetSymbolPhaseHarmonicList(QuantityInfo quantityInfo, DisplayFormatting format)
        {
            // The inner symbol-phase text is built as for a non-harmonic quantity and then wrapped
            // by the list template.
            return Format(_templateSymbolPhaseHarmonicList, GetSymbolPhaseNonHarmonic(quantityInfo,format));
        }

        private static string GetSymbolPhaseInterHarmonicList(QuantityInfo quantityInfo, DisplayFormatting format)
        {
            return Format(_templateSymbolPhaseInterHarmonicList, GetSymbolPhaseNonHarmonic(quantityInfo, format));
        }

        static string GetSymbolPhaseNonHarmonic(QuantityInfo quantityInfo, DisplayFormatting format)
        {
            // Reuses quantityInfo's phase type and number and passes no channel.
            return GetSymbolPhaseNonHarmonic(quantityInfo.QuantityType, quantityInfo.PhaseType, quantityInfo.PhaseNumber, format, null);
        }

        public static string GetSymbolPhaseNonHarmonic(QuantityType quantityType, PhaseType phaseType, int phaseNo = 0, DisplayFormatting format = DisplayFormatting.PlainText, PQChannel channel = null)
        {
            switch (quantityType)
            {
                // Single-valued quantities have no phase, so they are shown with the bare symbol.
                case QuantityType.FrequencyValue:
                case QuantityType.FrequencyCounter:
                case QuantityType.WaveformMarker:
                case QuantityType.PowerFactorInverter:
                case QuantityType.EFactorValue:
                    return GetSymbolOnly(quantityType, format);
            }

            // Frequency is treated like a totals value whatever phase it carries.
            if (phaseType == PhaseType.Totals || quantityType == QuantityType.Frequency)
            {
                // The category is computed up front but only read by the category test that
                // follows the dedicated-total check.
                QuantityCategory quantityCategory = PQConversion.GetQuantityCategory(quantityType);
                // Frequency from this instrument family is labelled by its interval. Frequency
                // records get the plain label; otherwise intervals under 10 s get the 200 ms label
                // and longer ones the 10 s label.
                if (channel != null && quantityType == QuantityType.Frequency)
                {
                    // The null-conditional operator only guards ParentRecord; a missing deeper
                    // object still throws.
                    bool isSmall2300 = channel.ParentRecord?.ParentPQDataSingleRecord.PQRecordProperties
                                           .ActualInstrumentUsed.Family == Family.Ares2300;
                    // Reached only with a channel whose record belongs to that instrument family.
                    // Other families, and a null channel, continue to the totals checks below.
                    if (isSmall2300)
                    {
                        double freqAssociatedIntervalDuration = channel.ParentRecord.ParentPQDataSingleRecord
                            .PQRecordProperties.ActualSettingsUsed.IntervalDuration;
                        if (channel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.MainType ==
                            RecordMainType.Frequency)
                        {
                            // Frequency records use the plain "Freq" text, whatever interval
                            // duration they were recorded with.
                            return GetString("Freq");
                        }

                        // For example, an interval duration of 1 gives "Freq200ms" and 600 gives
                        // "Freq10s".
                        return GetString(freqAssociatedIntervalDuration < 10 ? "Freq200ms" : "Freq10s");
                    }
                }

                // These base quantities have a dedicated "Total" symbol resource. The lookup uses
                // the base type, and the qualifier and sign are taken from the full type.
                if (PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.ActivePower ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.ReactivePower ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ReactivePowerHarmonics ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ApparentPowerVectorial ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ApparentPowerVectorialHarmonics ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ReactivePowerHarmonicsCapacitive ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ReactivePowerHarmonicsInductive ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ReactivePowerHarmonicsScalar ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ActivePowerHarmonicFundamental ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ActiveEnergyInverter ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.InstantaneousPowerHarmonics ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ActiveEnergyHarmonics ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ApparentPowerArithmetical ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.PowerFactor ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.Voltage ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.Current ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ActivePowerHarmonics ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ActivePowerHarmonicsFundamental ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ActiveEnergyArithmetical ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.EFactor ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.InstantaneousPowerHarmonicsFundamental ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.InstantaneousPowerHarmonicsFundamental ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.UNominal ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.UThree ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.Unbalance ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.InterHarmonicsReactivePowerScalar ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.InterHarmonicsReactivePowerCapacit ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.InterHarmonicsReactivePowerInduct ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ReactiveEnergyInverter ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.Flicker ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.Flicker ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.RvcPlt ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.Thd ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) == QuantityType.THC ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ApparentPowerHarmonicScalar ||
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType) ==
                    QuantityType.ApparentPowerHarmonicFundamental)
                {
                    // The symbol comes from the "...Total" resource of the base type. If that
                    // resource is missing, GetSymbolSpecialTotalOnly gives "" and only qualifier
                    // and sign remain, so a quantity added to this list also needs that resource.
                    return Format(_templateSymbolTotals,
                        GetSymbolSpecialTotalOnly(
                            PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType),
                            format),
                        GetQualifier(PQConversion.GetQualifier(quantityType), format),
                        GetQuantitySign(PQConversion.GetQuantitySign(quantityType),
                            format)
                    );
                }

                // Other power, energy and harmonic totals use the normal symbol in the totals
                // template; everything else uses the phase template with an empty phase.
                if (quantityCategory == QuantityCategory.Power ||
                    quantityCategory == QuantityCategory.Energy ||
                    quantityCategory == QuantityCategory.PowerW ||
                    quantityCategory == QuantityCategory.Harmonics ||
                    quantityCategory == QuantityCategory.HarmonicSymmetricalComponents)
                {
                    // Uses the ordinary symbol in the totals template. Qualifier and sign still
                    // come from the full quantity type.
                    return Format(_templateSymbolTotals,
                        GetSymbolOnly(quantityType, format),
                        GetQualifier(PQConversion.GetQualifier(quantityType), format),
                        GetQuantitySign(PQConversion.GetQuantitySign(quantityType),
                            format)
                    );
                }

                // The phase slot gets "", so how the result is spaced depends on where the
                // resource puts the phase item.
                return Format(_templateSymbolAndPhase,
                    GetSymbolOnly(quantityType, format),
                    "",
                    GetQualifier(PQConversion.GetQualifier(quantityType), format),
                    GetQuantitySign(PQConversion.GetQuantitySign(quantityType), format)
                );
            }


            // Aggregate energy counters have no phase, so only the symbol is shown.
            switch (quantityType)
            {
                case QuantityType.ActiveEnergyMinusAll:
                case QuantityType.ActiveEnergyAll:
                case QuantityType.ReactiveEnergyAll:
                case QuantityType.GenericEnergy:
                    return GetSymbolOnly(quantityType, format);
            }
            
            // Phase number 0 is the neutral or inverter channel, which has its own templates.
            if (phaseNo == 0)
            {
                // The neutral template is the default. Its phase text is GetPhaseNumber with
                // number 0, which is "0" for Phase, Phase1 and Neutral types and "01" for Line.
                string template = _templateSymbolAndPhaseNeutral;
                if (PQConversion.IsInverterMeasurement(quantityType))
                {
                    template = _templateSymbolAndPhaseInverter;
                }

                return Format(template,
                    GetSymbolOnly(quantityType, format),
                    GetPhaseNumber(phaseType, phaseNo),
                    GetQualifier(PQConversion.GetQualifier(quantityType), format),
                    GetQuantitySign(PQConversion.GetQuantitySign(quantityType), format)
                );
            }

            // The sign is suppressed for waveform samples, since Unknown renders as "".
            if (quantityType == QuantityType.WaveformValueAc || quantityType == QuantityType.WaveformValueDc)
            {
                // The qualifier is kept and only the sign slot is forced empty.
                return Format(_templateSymbolAndPhase,
                    GetSymbolOnly(quantityType, format),
                    GetPhaseNumber(phaseType, phaseNo),
                    GetQualifier(PQConversion.GetQualifier(quantityType), format),
                    GetQuantitySign(QuantitySign.Unknown, format)
                );
            }

            // General case: symbol, phase number from GetPhaseNumber, then qualifier and sign
            // derived from the full quantity type.
            return Format(_templateSymbolAndPhase,
                GetSymbolOnly(quantityType, format),
                GetPhaseNumber(phaseType, phaseNo),
                GetQualifier(PQConversion.GetQualifier(quantityType), format),
                GetQuantitySign(PQConversion.GetQuantitySign(quantityType), format)
            );
        }

        public static string GetSymbolVector(QuantityType quantityType)
        {
            // Vector symbol from a QTypeVector key with empty phase and qualifier slots; only the
            // sign is kept.
            return Format(_templateSymbolAndPhase,
                GetString("QTypeVector" + EnumHelper<QuantityType>.ToString(quantityType)),
                "",
                "",
                GetQuantitySign(PQConversion.GetQuantitySign(quantityType))
            );
        }

        public static string GetQuantitySign(ISupportQuantityInfo qInfo)
        {
            // Reads the sign from the quantity info and always renders it as plain text.
            return GetQuantitySign(qInfo.QuantityInfo.QuantitySign, DisplayFormatting.PlainText);
        }

        /// <summary>
        /// Unknown and Count render as nothing. Plain text uses the resource; tree-view text uses
        /// the precomputed superscript form and nothing for other signs.
        /// </summary>
        public static string GetQuantitySign(QuantitySign quantitySign,
            DisplayFormatting format = DisplayFormatting.PlainText)
        {
            if (quantitySign == QuantitySign.Unknown || quantitySign == QuantitySign.Count)
            {
                return "";
            }

            // Flag test, so combined formats still take the tree-view path when TreeViewNodeText
            // is set.
            if ((format & DisplayFormatting.TreeViewNodeText) == DisplayFormatting.PlainText)
            {
                // Plain-text signs come from QSign keys, so each sign value needs its own
                // resource.
                return GetString("QSign" + EnumHelper<QuantitySign>.ToString(quantitySign));
            }

            //Treeview formatting requested
            switch (quantitySign)
            {
                case QuantitySign.Positive:
                    return _treeViewSignPositive;
                case QuantitySign.Negative:
                    return _treeViewSignNegative;
            }

            // Tree-view output only has superscript forms for positive and negative, so other
            // signs give "".
            return String.Empty;
        }

        public static string GetQualifier(ISupportQuantityInfo qInfo)
        {
            return GetQualifier(qInfo.QuantityInfo.Qualifier, DisplayFormatting.PlainText);
        }

        public static string GetQualifier(Qualifier qualifier, DisplayFormatting format = DisplayFormatting.PlainText)
        {
            // Qualifiers follow the same rules as signs. Count and Unknown give "", plain text
            // reads a Qualifier key, and tree-view text exists only for capacitive and inductive.
            if ((qualifier == Qualifier.Count || qualifier == Qualifier.Unknown))
            {
                return "";
            }

            if ((format & DisplayFormatting.TreeViewNodeText) == DisplayFormatting.PlainText)
            {
                return GetString("Qualifier" + EnumHelper<Qualifier>.ToString(qualifier));
            }

            //Treeview formatting requested
            switch (qualifier)
            {
                case Qualifier.Capacitive:
                    return _treeViewQualifierCapacitive;
                case Qualifier.Inductive:
                    return _treeViewQualifierInductive;
            }

            return String.Empty;
        }

        /// <summary>
        /// The format argument is not passed on; the inner symbol always uses plain text.
        /// </summary>
        public static string GetSymbolPhaseHarmonic(QuantityInfo quantityType, PhaseType phaseType, int phaseNo, int harmNo, DisplayFormatting format)
        {
            // Phase type and number come from the parameters, not from quantityInfo. The order is
            // converted with int.ToString before formatting.
            return Format(_templateSymbolPhaseHarmonic, GetSymbolPhaseNonHarmonic(quantityType.QuantityType, phaseType, phaseNo), harmNo.ToString());
        }

        public static string GetSymbolPhaseInterHarmonic(QuantityInfo quantityType, PhaseType phaseType, int phaseNo, int harmNo, DisplayFormatting format)
        {
            return Format(_templateSymbolPhaseInterHarmonic, GetSymbolPhaseNonHarmonic(quantityType.QuantityType, phaseType, phaseNo), harmNo.ToString());
        }

        public static string GetHarmonicNumber(int harmNo)
        {
            // Formats the order with CurrentCulture through the harmonic number template.
            return Format(_templateHarmonicNumber, harmNo);
        }

        /// <summary>
        /// Line-to-line labels pair a phase with the next one and wrap 3 to 1. For example, 1 gives
        /// "12" and 3 gives "31". Neutral shows just the number; other types give "".
        /// </summary>
        public static string GetPhaseNumber(PhaseType phaseType, int phaseNo)
        {
            switch (phaseType)
            {
                case PhaseType.Phase:
                case PhaseType.Phase1:
                case PhaseType.Neutral:
                    // Phase, Phase1 and Neutral show the bare number, such as "2".
                    return phaseNo.ToString();
                case PhaseType.Line:
                    int nextPhase = phaseNo + 1;
                    // Wraps only at 4. Phase 0 gives "01", and numbers above 3 just join two
                    // numbers, such as "45" for 4.
                    if (nextPhase == 4)
                    {
                        nextPhase = 1;
                    }
                    return phaseNo.ToString() + nextPhase;
            }

            return "";
        }

        public static string GetSymbolPhaseUnit(ISupportQuantityUnit iSupportQuantityUnit)
        {
            // Multi-analysis entries return their quantity name alone, without unit or interval
            // text.
            if (iSupportQuantityUnit.QuantityInfo.QuantityType == QuantityType.MultipleHarmonicsAnalysis)
            {
                return GetString("QTypeMultipleHarmonicsAnalysis");
            }

            if (iSupportQuantityUnit.QuantityInfo.QuantityType == QuantityType.MultipleInterHarmonicsAnalysis)
                return GetString("QTypeMultipleInterHarmonicsAnalysis");

            // Symbol with phase, the unit text, and an empty interval slot.
            return  Format(_templateSymbolUnitInterval, GetSymbolPhase((iSupportQuantityUnit.QuantityInfo)), GetUnit(iSupportQuantityUnit.UnitInfo),"");
        }

        /// <summary>
        /// Declared as an extension method, so it can be called on any ISupportQuantityUnit value.
        /// Unlike GetSymbolPhaseUnit, it leaves out the phase.
        /// </summary>
        public static string GetSymbolUnit(this ISupportQuantityUnit iSupportQuantityUnit)
        {
            if (iSupportQuantityUnit.QuantityInfo.QuantityType == QuantityType.MultipleHarmonicsAnalysis)
            {
                return GetString("QTypeMultipleHarmonicsAnalysis");
            }

            if (iSupportQuantityUnit.QuantityInfo.QuantityType == QuantityType.MultipleInterHarmonicsAnalysis)
                return GetString("QTypeMultipleInterHarmonicsAnalysis");

            return Format(_templateSymbolUnitInterval, GetSymbolOnly(iSupportQuantityUnit.QuantityInfo), GetUnit(iSupportQuantityUnit.UnitInfo),"");
        }


        public static string GetSymbolPhaseUnit(QuantityInfo quantityType, Unit unit, UnitPrefix unitPrefix)
        {
            // Forces the Totals phase type and phase 0, so the symbol is always built the totals
            // way, whatever phase quantityInfo holds.
            return Format(_templateSymbolUnitInterval, GetSymbolPhaseNonHarmonic(quantityType.QuantityType, PhaseType.Totals, 0), GetUnit(unit, unitPrefix),"");
        }

        /// <summary>
        /// Spot values get no interval suffix; others get a suffix such as "(Avg)".
        /// </summary>
        public static string GetSymbolPhaseUnitInterval(IPQMeasurementInfo pqCommonQuantityData, DisplayFormatting format = DisplayFormatting.PlainText)
        {
            string intType;
            // An Undefined interval type gives an empty suffix slot instead of "()".
            if(pqCommonQuantityData.IntervalType != IntervalType.Undefined)
            {
                intType = GetIntervalTypeParentheses(pqCommonQuantityData.IntervalType);
            }
            else
            {
                intType = "";
            }

            // The symbol-phase text honours the format flag, unlike GetSymbolPhaseUnit, which
            // always uses plain text.
            return Format(_templateSymbolUnitInterval, GetSymbolPhase(pqCommonQuantityData, format), GetUnit(pqCommonQuantityData), intType);
        }
        
        /// <summary>
        /// System records get no detail text. Duration comes from sample count for inrush, from the
        /// timestamps for snapshots, and from the interval count when the stop time is unset or
        /// earlier than the start.
        /// </summary>
        public static string GetRecordDetails(PQRecordProperties pqRecordProperties, bool isCurrentlyRunning = false)
        {
            string recDetail = "";
            if (!pqRecordProperties.IsRecordSystem)
            {
                TimeSpan duration;
                if(pqRecordProperties.IsRecordInrush)
                {
                    // Samples times interval duration in seconds. For example, 2000 samples at
                    // 0.01 s is 20 s.
                    duration = TimeSpan.FromSeconds(pqRecordProperties.OriginalInrushNumberOfSamples*pqRecordProperties.ActualSettingsUsed.IntervalDuration);
                }
                else if(pqRecordProperties.IsRecordWaveformSnapshot ||
                    pqRecordProperties.IsRecordTriggered ||
                    pqRecordProperties.IsRecordTransient 
                    )
                {
                    // Stop minus start is used as is. A stop time before the start gives a
                    // negative TimeSpan, which GetDuration turns into "".
                    duration = pqRecordProperties.ActualStopTime.Subtract(pqRecordProperties.ActualStartTime);
                }
                else if(IsEndTimeValid(pqRecordProperties.ActualStopTime, pqRecordProperties.ActualStartTime))
                {
                    duration = pqRecordProperties.ActualStopTime.Subtract(pqRecordProperties.ActualStartTime);
                }
                else
                {
                    // For example, 144 intervals of 600 s give 86400 s, which GetDuration shows as
                    // one day with zero hours, minutes and seconds.
                    duration = TimeSpan.FromSeconds(pqRecordProperties.NumberOfIntervals * pqRecordProperties.ActualSettingsUsed.IntervalDuration);
                }



                // The duration text includes milliseconds when the span has any.
                string durationStr = GetDuration(duration);
                // Flag test, so the note appears whenever EndTimeEstimated is among the stop
                // causes.
                if ((pqRecordProperties.StopCause & RecordStopCause.RecordEndTimeEstimated) > 0)
                {
                    durationStr += " " + GetString("EndTimeEstimated");
                }

                // The start time fills {0} and is formatted by the date pattern in the details
                // template. The duration text fills {1}.
                recDetail = Format(_templateRecordDetailsFormat,
                    pqRecordProperties.ActualStartTime,
                    durationStr
                    );
            }

            // A running record replaces the whole description, discarding the details computed
            // above.
            if (isCurrentlyRunning)
            {
                return GetString("RunningRecord");
            }

            // The details begin with ", ", so they read as a continuation of the description.
            return GetRecordDescription(pqRecordProperties) + recDetail;
        }

        /// <summary>
        /// Equal start and stop times count as valid and give a zero duration, which GetDuration
        /// shows as the not-available text.
        /// </summary>
        private static bool IsEndTimeValid(DateTime end, DateTime start)
        {
            // A default DateTime means the stop time was never set.
            return end >= start && end != default(DateTime);
        }

        public static string GetUnit(IPQMeasurementInfo pqCommonQuantityData)
        {
            return GetUnit(pqCommonQuantityData.UnitInfo);
        }

        public static string GetGroupCriteriaType(GroupCriteria groupCriteria)
        {
            return GetString("GroupBy" + EnumHelper<GroupCriteria>.ToString(groupCriteria));
        }

        public static string ApplicationFullName
        {
            get { return VendorInfo.AppNameLong; }
        }


        public static string ApplicationVendorName
        {
            get { return VendorInfo.CompanyShort; }
        }

        public static string ApplicationShortName
        {
            get { return VendorInfo.AppNameShort; }
        }
        public static string ApplicationShortVersion
        {
            get { return _shortVersion; }
        }

        public static string ApplicationFullVersion
        {
            get { return _fullVersionInfo; }
        }

        public static string BuildNo
        {
            get { return _buildNo; }
        }

        private static void SetApplicationFullVersion(string version)
        {
            _shortVersion = Properties.Resources.VersionShort + version;
            // Adds the bitness text, then ", " and the culture name, for example " (64-bit),
            // de-DE". WoW64 is only checked when the process is not 64-bit.
            _fullVersionInfo = _shortVersion + (Elsalix.PowerView.Common.Utility.IsApp64Bit ? " (64-bit)" : (Elsalix.PowerView.Common.Utility.IsWoW64 ? " (32-bit/64WoW)" : " (32-bit)")) + ", " + CurrentLocale;
            var verTokens = version.Split('.');
            _buildNo = verTokens[verTokens.Length - 1];

            if (!SvnBuild.IsOfficial)
            {
                // When SvnBuild.IsOfficial is false, the working-copy path is appended in
                // parentheses after the full version text.
                _fullVersionInfo = _fullVersionInfo + " Unnofficial (" + SvnBuild.WorkingCopyProjectPath + ")";
            }
        }

        public static string GetApplicationNameAndFullVersion()
        {
            // Application name, a space, then the full version text with bitness and culture.
            return ApplicationFullName + " " + _fullVersionInfo;
        }

        public static string InvalidPQDataFile(string fileName, string version)
        {
            return Format(invalidPQDataFileTemplate, fileName, version);
        }

        public static string InvalidPQDataFileSuccess()
        {
            // LOG_FILE becomes index 0 and is filled with the current log file name. The rest of
            // the resource is used unchanged.
            return Format(Properties.Resources.ErrorInvalidPQDataSuccessText.Replace("LOG_FILE", "0"), Log.LogFileName);
        }

        /// <summary>
        /// NaN and infinities show the empty-entry text. The ActiveEnergyAll value is shown as a
        /// magnitude. Other values keep about five significant digits.
        /// </summary>
        public static string GetRmsTableEntry(QuantityInfo qInfo, double val, int phaseNo)
        {
            if (val.IsFinite())
            {
                if(qInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.ActiveEnergyAll)
                {
                    val = Math.Abs(val);
                }
                // Line-phase rows get a prefix only when the presentation option is on. The label
                // always uses the line-voltage symbol resource, whatever the quantity is.
                if (PresentationOptions.DisplayRmsLineValuesWithPhaseNumber &&
                    qInfo.PhaseType == PhaseType.Line)
                {
                    // For phase 3 the next phase wraps to 1, so a value of 400.123 prints as "(",
                    // the symbol, "31) 400.12 ", then the qualifier text.
                    int nextPhase = phaseNo + 1;
                    if (nextPhase == 4)
                    {
                        nextPhase = 1;
                    }
                    // {2}{3}{4} produce a line label such as "U12", using the same wrap rule as
                    // GetPhaseNumber.
                    return Format("({2}{3}{4}) {0:#,##0.00} {1}", val, GetQualifier(qInfo.Qualifier, DisplayFormatting.PlainText),  Properties.Resources.QTypeSymbolLineVoltage, phaseNo, nextPhase);
                }
                // Energies always get two decimals followed by the qualifier text, with
                // CurrentCulture separators.
                if (qInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.ActiveEnergy || qInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.ReactiveEnergy || qInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.ApparentEnergyVectorial)
                {
                    return Format("{0:#,##0.00} {1}", val, GetQualifier(qInfo.Qualifier, DisplayFormatting.PlainText));
                }
                if(qInfo.QuantityType == QuantityType.Frequency)
                {
                    // Frequency always gets three decimals and ignores the current culture.
                    return val.ToString("#,##0.000");
                }
                else
                {
                    // The number of decimals is 5 minus the digits of the rounded integer part,
                    // with at least one. For example, 3.14159 gives 4 decimals ("3.1416") and
                    // 230.456 gives 2 ("230.46"). A negative sign counts as a digit.
                    int length = 5 - ((int)Math.Round(val, 0, MidpointRounding.AwayFromZero)).ToString().Length;
                    // Values with five or more integer digits keep one decimal. For example,
                    // 12345.6 gives length 0, which is raised to 1, and prints "12,345.6" where
                    // "," groups thousands.
                    if(length <= 0)
                    {
                        length = 1;
                    }

                    // The built pattern, such as "#,##0.0000", is applied with the thread culture,
                    // because no provider is passed.
                    string format = new String('0', length);
                    return val.ToString("#,##0." + format);
                }
            }

            //For double.nan and +- inf
            return EmptyRmsTableEntry;
        }

        public static string GetRmsTableEntry(ISupportQuantityUnitValue singleRmsValue, int phaseNo)
        {
            return GetRmsTableEntry(singleRmsValue.QuantityInfo, singleRmsValue.Value, phaseNo);
        }

        public static string EmptyRmsTableEntry
        {
            get { return Properties.Resources.EmptyRmsTableEntry; }
        }

        /// <summary>
        /// The date-time properties below expose pattern strings, not formatted text, so callers
        /// pass them to DateTime.ToString.
        /// </summary>
        public static string LongDateTimeWithMs
        {
            get { return _longDateTimeWithMs; }
        }

        public static string LongDateTimeWithoutMs
        {
            get { return _longDateTimeWithoutMs; }
        }

        public static string LongTimeWithMs
        {
            get { return _longTimePatternWithMs; }
        }

        public static string LongTimeWithoutMs
        {
            get { return _longTimePatternWithoutMs; }
        }

        public static string LongDateOnly
        {
            get { return _datePattern; }
        }
        
        /// <summary>
        /// Dates at or before the Unix epoch floor, or at MaxValue, are treated as unset.
        /// </summary>
        public static string GetLongDateTimeWithMs(DateTime dateTime)
        {
            if(dateTime <= UnixTime.MinUnixDateTime || dateTime == DateTime.MaxValue)
            {
                return GetString("Unspecified");
            }
            // Formatted with CurrentCulture, so month and day names follow the cached culture.
            return dateTime.ToString(LongDateTimeWithMs, CurrentCulture);
        }
        public static string GetLongDateTimeWithoutMs(DateTime dateTime)
        {
            if(dateTime <= UnixTime.MinUnixDateTime || dateTime == DateTime.MaxValue)
            {
                return GetString("Unspecified");
            }
            // Uses the thread culture, not CurrentCulture, unlike the variant with milliseconds.
            return dateTime.ToString(LongDateTimeWithoutMs);
        }

        public static string NotApplicable
        {
            get { return Properties.Resources.NotApplicable; }
        }

        public static string NotAvailable
        {
            get { return Properties.Resources.NotAvailable; }
        }

        public static string GetPhase(int p)
        {
            if (p == 0)
            {
                // Phase 0 uses the neutral text. Every other number, including negatives, is put
                // into the TemplatePhase resource.
                return Properties.Resources.TemplatePhaseNeutral;
            }
            return Format(Properties.Resources.TemplatePhase, p);
        }

        /// <summary>
        /// -1 means any phase and 10 marks the inverter. Totals take precedence over the phase
        /// number except for -1.
        /// </summary>
        public static string GetPhase(PhaseType phaseType, int no)
        {
            if (no == -1)
            {
                return Properties.Resources.Any;
            }
            if (phaseType == PhaseType.Totals)
            {
                return Properties.Resources.TotalsShort;
            }
            if (no == 0)
            {
                return Properties.Resources.TemplatePhaseNeutral;
            }

            if (no == 10)
            {
                // Number 10 is tested after Totals and neutral, so it only applies when the phase
                // type is not Totals.
                return Properties.Resources.TemplatePhaseInverter;
            }

            // For example, a Line phase 3 passes "31" into TemplatePhase, while phase types other
            // than phase, neutral or line give an empty number.
            return Format(Properties.Resources.TemplatePhase, GetPhaseNumber(phaseType, no));
        }

        public static string GetPhase(ISupportQuantityInfo meas)
        {
            return GetPhase(meas.QuantityInfo.PhaseType, meas.QuantityInfo.PhaseNumber);
        }

        public static string GetPhase(IQuantityInfo qInfo)
        {
            return GetPhase(qInfo.PhaseType, qInfo.PhaseNumber);
        }

        public static string GetIpTimeDataTemplate()
        {
            return _ipTimeDataTemplate;
        }
        
        public static string GetEventType(EventType eventType)
        {
            return GetString("EventType" + EnumHelper<EventType>.ToString(eventType));
        }

        public static string GetEventTypeShort(EventType eventType)
        {
            return GetString("EventTypeBrief" + EnumHelper<EventType>.ToString(eventType));
        }

        public static string GetAlarmType(AlarmType alarmType)
        {
            return GetString("AlarmType" + EnumHelper<AlarmType>.ToString(alarmType));
        }

        public static string EventDidNotEnd
        {
            get { return Properties.Resources.EventDidNotEnd; }
        }

        private static string _templateEventGroupDescription = null;

        public static string GetEventGroupDescription(PQEvent eventGroup)
        {
            string eventDesc = "";

            // System groups and unknown groups get a single fixed name and no phase or duration,
            // and they are checked in that order.
            if (eventGroup.IsEventTypeSystem)
            {
                eventDesc = GetEventType(EventType.SystemGroup);
            }
            else if (eventGroup.IsEventTypeUnknownGroup)
            {
                eventDesc = GetEventType(EventType.Unknown);
            }
            else
            {
                // Other groups list every event type they carry, separated by ", ".
                eventDesc = GetEventTypeList(eventGroup.Type);

                // Phase and duration are appended only when there are sub-events. Passing NaN to
                // the localised event is the caller's choice of unspecified value.
                if (eventGroup.SubEvents.Count > 0)
                {
                    // The multiphase view supplies the phase text and the duration for the whole
                    // group.
                    var le = new LocalizedPQMultiphaseEvent(eventGroup, double.NaN);
                    eventDesc = eventDesc + " (" + le.Phase + ")";
                    string dur = GetDuration(le.Duration);
                    eventDesc = eventDesc + " - " + dur;
                }
            }

            // The "- " prefix goes into {1}, so the text after the start time reads "- types
            // (phase) - duration".
            return Format(_templateEventGroupDescription, eventGroup.StartTime, "- " + eventDesc);
        }

        /// <summary>
        /// Lists each non-zero flag contained in the value, in enum declaration order. Values are
        /// converted through UInt32, so negative members or members above UInt32 make Convert
        /// throw.
        /// </summary>
        public static string GetLocalizedEnumList<T>(T enumValue, Func<T,string> projection) where T : struct, IConvertible
        {
            var result = new StringBuilder();
            // Example: with members A=1, B=2 and AB=3, a value of 3 lists A, B and AB, because a
            // composite member also matches when all its bits are set.
            var value = (int)Convert.ToUInt32(enumValue);
            foreach (T et in Enum.GetValues(typeof(T)))
            {
                var memberValue = (int)Convert.ToUInt32(et);
                if (memberValue != 0 && (value & memberValue) == memberValue)
                {
                    result.Append(projection(et));
                    result.Append(", ");
                }
            }
            // Drops the trailing ", ". A value that matches no member gives "".
            if (result.Length > 2)
            {
                result.Length -= 2;
            }

            return result.ToString();
        }

        public static string GetEventTypeList(EventType eventType)
        {
            var result = new StringBuilder();
            // Alarm, Unknown and SystemGroup members are skipped. Unlike GetLocalizedEnumList, a
            // member counts when (eventType & et) exceeds Unknown, rather than when all of et's
            // bits are set.
            foreach (EventType et in Enum.GetValues(typeof (EventType)))
            {
                //if not alarm, unknown or system group type
                if((et & (EventType.Alarm | EventType.Unknown | EventType.SystemGroup)) == EventType.Unknown && (eventType & et)>EventType.Unknown)
                {
                    result.Append(GetEventType(et));
                    result.Append(", ");
                }
            }

            if (result.Length > 2)
            {
                result.Length -= 2;
            }

            return result.ToString();
        }

        public static string GetEventGroupTypeList(PQEvent eventGroup)
        {
            // Same precedence as GetEventGroupDescription (system, then unknown, then the type
            // list) but without phase or duration.
            if (eventGroup.IsEventTypeSystem)
            {
                return GetEventType(EventType.SystemGroup);
            }
            if (eventGroup.IsEventTypeUnknownGroup)
            {
                return GetEventType(EventType.Unknown);
            }

            return GetEventTypeList(eventGroup.Type);
        }

        public static string SiteUnknown
        {
            get { return Properties.Resources.SiteUnknown; }
        }
        public static string SubSiteUnknown
        {
            get { return Properties.Resources.SubSiteUnknown; }
        }

        public static string GetFriendlyInstrumentName(PQInstrument pqDataInstrument)
        {
            // Returns the instrument name unchanged, with no lookup or formatting.
            return pqDataInstrument.Name;
        }

        public static string GetUtcTimeAxisName()
        {
            return Properties.Resources.UTCTime;
        }

        public static Bitmap GetSmallNodeIcon(string resourceName)
        {
            // Looks the bitmap up by the exact resource name given. A missing name returns null.
            return (Bitmap) Rm.GetObject(resourceName);
        }

        public static Bitmap GetSmallNodeIcon(DataNodeType dataNodeType)
        {
            // Indexer lookups cannot fail for a defined enum value because LoadIcons adds every
            // value; a null entry falls back to the waveform icon.
            Bitmap image = _smallIconsByNodeType[dataNodeType];
            // A null entry from LoadIcons falls through to the waveform icon.
            if(image != null)
            {
                return image;
            }

            return Properties.Resources.IconWaveformDataSmall;
        }

        public static Bitmap GetSmallNodeIcon(DataNode dataNode)
        {
            Bitmap image = null;
            switch (dataNode.DataNodeType)
            {
                case DataNodeType.PowerGroup:
                    // Power-group nodes get the motor or generator icon from the recording
                    // instrument's family, so ActualData must be a PQChannel or the cast throws.
                    EnergyDirection energyDir = new EnergyDirectionProvider(((PQChannel) dataNode.ActualData).ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed.Family).GetEnergyDirection(dataNode.QuantityType);
                    // Motor gets the motor icon. Every other direction, including unknown ones,
                    // gets the generator icon.
                    if (energyDir == EnergyDirection.Motor)
                    {
                        image = Properties.Resources.IconQuantityMotorIpSmall;
                    }
                    else
                    {
                        image = Properties.Resources.IconQuantityGeneratorIpSmall;
                    }
                    break;
                case DataNodeType.Group:
                    // A group without a model gets no icon here and falls back to the waveform
                    // icon below.
                    if (dataNode.Model != null)
                    {
                        image = GetGroupIcon(dataNode.Model.GroupCriteria, dataNode.QuantityType,
                            dataNode.PhaseType,
                            dataNode.PhaseNo);
                    }
                    break;
                default:
                    // Other node types use the small icon cache, which has an entry for each
                    // defined value.
                    image = _smallIconsByNodeType[dataNode.DataNodeType];
                    break;
            }
            
            if (image != null)
            {
                return image;
            }

            return Properties.Resources.IconWaveformDataSmall;
        }

        public static Bitmap GetGroupIcon(GroupCriteria groupCriteria, QuantityType quantityType, PhaseType phaseType, int phaseNo)
        {
            Bitmap image = null;
            quantityType = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType);
            if (groupCriteria == GroupCriteria.Quantity)
            {
                // The key exists for any defined QuantityType, because LoadIcons keyed this
                // dictionary by the same base-type conversion. The stored bitmap may still be
                // null.
                image = _smallIconsIpByQuantity[quantityType];
            }
            else if (groupCriteria == GroupCriteria.Phase)
            {
                if (phaseType == PhaseType.Neutral)
                {
                    // Indexes the four-entry array directly; a phase number outside 0..3 throws.
                    image = _smallIconsByPhaseNo[phaseNo];
                }
                else
                {
                    // Non-neutral phase groups get the generic waveform icon, not a phase icon.
                    image = Properties.Resources.IconWaveformDataSmall;
                }
            }
            
            // Other criteria and null entries end at the unknown-quantity icon, unlike
            // GetSmallNodeIcon, which falls back to the waveform icon.
            if (image != null)
            {
                return image;
            }

            return Properties.Resources.IconQuantityUnknown;
        }

        public static Bitmap IconUnknown
        {
            get { return Properties.Resources.IconQuantityUnknown; }
        }

        public static Bitmap GetSmallIconIpByDirection(EnergyDirection energyDirection)
        {
            switch (energyDirection)
            {
                case EnergyDirection.Motor:
                    return Properties.Resources.IconQuantityMotorIpSmall;
                case EnergyDirection.Generator:
                    return Properties.Resources.IconQuantityGeneratorIpSmall;
                default:
                    // Directions other than motor and generator get the generic group icon.
                    return Properties.Resources.IconGroupSmall;
            }
        }

        public static Bitmap GetSmallIconIpPowerEnergy()
        {
            return Properties.Resources.IconQuantityActivePowerIpSmall;
        }

        public static Bitmap GetSmallIconBatteryInformation()
        {
            return Properties.Resources.IconQuantityBatteryInformationIpSmall;
        }

        public static Bitmap GetSmallIconInverter()
        {
            return Properties.Resources.IconQuantityInverterIpSmall;
        }

        public static Bitmap GetSmallIconUnknown()
        {
            return Properties.Resources.IconQuantityUnknown;
        }

        public static Bitmap GetSmallIconIpByPhase(int phaseNumber)
        {
            return _smallIconsByPhaseNo[phaseNumber];
        }

        public static Bitmap GetSmallIconHarmByPhase(int phaseNumber)
        {
            return _smallHarmIconsByPhaseNo[phaseNumber];
        }

        public static Bitmap GetSmallIconPowerHarmByPhase(int phaseNumber)
        {
            return _smallPowerHarmIconsByPhaseNo[phaseNumber];
        }

        internal static Bitmap GetSmallIconIpByPhase(PhaseType phaseType, int p)
        {
            if (phaseType == PhaseType.Totals)
            {
                // Totals use the single totals icon. Any other phase type indexes the phase array
                // by number.
                return _smallTotalsIcon;
            }
            else
            {
                return GetSmallIconIpByPhase(p);
            }
        }

        public static Bitmap GetSmallIconIpHarmonics()
        {
            // Both harmonics getters return the same resource, for logging and waveform data
            // alike.
            return Properties.Resources.IconHarmonicsDataSmall;
        }

        public static Bitmap GetSmallIconWfHarmonics()
        {
            return Properties.Resources.IconHarmonicsDataSmall;
        }

        public static Bitmap GetSmallIconViewSnapshots()
        {
            return Properties.Resources.IconViewSnapshotSmall;
        }

        public static Bitmap GetSmallIconIpByQuantity(QuantityType quantity)
        {
            // Same base-type lookup as GetGroupIcon but with no unknown-icon fallback, so a null
            // entry comes back as null.
            return _smallIconsIpByQuantity[PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity)];
        }

        public static string GetWaveformGroupName(QuantityType quantityType)
        {
            // Waveform and logging group names produce the same text, the name of the base
            // quantity type.
            return GetQuantityType(PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType));
        }

        public static string GetLoggingGroupName(QuantityType quantityType)
        {
            return GetQuantityType(PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantityType));
        }

        private static string GetInrushStartMarkerText(DateTime dateTime)
        {
            // Formats the time through the inrush start template, with its millisecond date
            // pattern.
            return Format(_templateInrushStartMarkerText, dateTime);
        }

        private static string GetFlaggedRecText(DateTime dateTime, PQEvent evt)
        {
            return Format(_templateFlaggedRecText, dateTime, evt.Description);
        }

        private static string GetWfTriggerMarkerText(DateTime dateTime)
        {
            return Format(_templateTriggerMarkerText, dateTime);
        }

        public static string GetTransientMarkerText(DateTime dateTime)
        {
            // Transient marker text and GetMarkerDateText share one template, which has seven
            // fractional digits.
            return Format(_templateMarkerText, dateTime);
        }

        public static string GetMarkerText(double dateTime)
        {
            // The double goes into a template taken verbatim from the resources, so its formatting
            // is entirely up to that resource.
            return Format(_templateDoubleMarkerText, dateTime);
        }

        public static string GetMarkerDateText(DateTime dateTime)
        {
            return Format(_templateMarkerText, dateTime);
        }

        public static string GetGroupName(GroupCriteria groupBy, DataNodeType parentNodeType, QuantityType quantityType, PhaseType phaseType, int phaseNo)
        {
            // Phase grouping wins when both the phase and quantity flags are set.
            if ((groupBy & GroupCriteria.Phase) > GroupCriteria.None)
            {
                return GetPhaseDescription(phaseType, phaseNo);
            }

            if ((groupBy & GroupCriteria.Quantity) > GroupCriteria.None)
            {
                // Record-type parents use the logging group name and everything else the waveform
                // group name. Both give the base quantity name.
                switch (parentNodeType)
                {
                    case DataNodeType.RecordGeneral:
                    case DataNodeType.RecordIp:
                    case DataNodeType.RecordInrush:
                    case DataNodeType.RecordVoltageQuality:
                    case DataNodeType.RecordInrushXt:
                        return GetLoggingGroupName(quantityType);
                    default:
                        return GetWaveformGroupName(quantityType);
                }
            }

            // With neither the phase flag nor the quantity flag set, the unknown group text is
            // returned.
            return Properties.Resources.UnknownGroupName;
        }

        public static string GetEnergyDirection(EnergyDirection energyDirection)
        {
            return GetString("EnergyDirection" + EnumHelper<EnergyDirection>.ToString(energyDirection));
        }

        public static string GetPhaseDescription(PhaseType phaseType, int phaseNo)
        {
            // A phase number of -1 means any phase, and it wins over every phase type.
            if (phaseNo == -1) return Properties.Resources.Any;


            switch (phaseType)
            {
                case PhaseType.Totals:
                    return Properties.Resources.TotalsDescription;
                case PhaseType.Phase:
                case PhaseType.Neutral:
                    // A phase or neutral with a positive number is a numbered phase; 0 or below is neutral.
                    if (phaseNo > 0)
                    {
                        // {PHASE_NO} is rewritten to {0} and filled with the number, for example
                        // 2.
                        return Format(Properties.Resources.PhaseDescription.Replace("{PHASE_NO}", "{0}"), phaseNo);
                    }
                    else
                    {
                        // Format runs with no arguments, so doubled braces in the resource
                        // collapse to single ones, and a numbered placeholder would throw
                        // FormatException.
                        return Format(Properties.Resources.PhaseNeutralDescription);
                    }
                case PhaseType.Line:
                    // Line labels pass the pair from GetPhaseNumber, for example "12" for phase 1.
                    return Format(Properties.Resources.LineDescription.Replace("{PHASE_NO}", "{0}"),
                        GetPhaseNumber(phaseType, phaseNo));
                default:
                    return string.Empty;
            }
        }

        public static string GetPhaseDescription(ISupportQuantityUnit pqCommonActual)
        {
            if (PQConversion.IsInverterMeasurement(pqCommonActual.QuantityInfo.QuantityType))
            {
                // Inverter measurements have no phase description. GetChartTooltip relies on the
                // resulting "" to drop the phase slot.
                return "";
            }

            return GetPhaseDescription(pqCommonActual.QuantityInfo.PhaseType, pqCommonActual.QuantityInfo.PhaseNumber);
        }
        /// <summary>
        /// The values are tested with HasFlag, which checks bits, so a combined value of 3 would
        /// request both behaviours.
        /// </summary>
        public enum EN50160ToolTipHarmonicInfo
        {
            None = 0,
            DisplayWorstCaseNoteBeforeTooltip = 1,
            DisplayWithQuantity = 2
        }

        public static string GetEn50160Tooltip(PQCriteriaResult analysis, EN50160ToolTipHarmonicInfo harmonicNumberInfo)
        {
            PQCriteria pqCriteria = analysis.PQCriteria;

            // A criterion without a quantity gives an empty tooltip.
            if (pqCriteria.QuantityInfo.QuantityType == QuantityType.None)
            {
                return String.Empty;
            }

            // The status text is upper-cased with the thread culture, because string.ToUpper
            // without arguments uses it.
            string status = analysis.Passed ? Properties.Resources.En50160Passed.ToUpper() : Properties.Resources.En50160Failed.ToUpper();
            // A positive reference turns percentage thresholds into absolute values. For example,
            // a 10 % threshold on a 230 reference gives 23. Without a reference the thresholds are
            // already absolute.
            double minError = (pqCriteria.ReferenceValue > 0) ? pqCriteria.MinThreshold * pqCriteria.ReferenceValue / 100 : pqCriteria.MinThreshold;
            double maxError = (pqCriteria.ReferenceValue > 0) ? pqCriteria.MaxThreshold * pqCriteria.ReferenceValue / 100 : pqCriteria.MaxThreshold;

            string unit = GetUnit(
                pqCriteria.UnitInfo.Unit,
                pqCriteria.UnitInfo.UnitPrefix);

            string templateEn50160Description = null;
            string quantityName3 = null;
            
            string worstCaseHarmonicNote = string.Empty;
            if (pqCriteria.QuantityInfo.QuantityType == QuantityType.Events)
            {
                // Events use the events template, with the event type name in the quantity slot.
                templateEn50160Description = _templateVoltageQualityEventsDescription;
                quantityName3 = GetEventType(pqCriteria.EventType);
            }
            else if (pqCriteria.QuantityInfo.QuantityType == QuantityType.SignallingLevel || pqCriteria.QuantityInfo.QuantityType == QuantityType.SignallingLevelArithmetical)
            {
                // Signalling tooltips use their own template. The limit is scaled from a fraction
                // to a percent, so 0.05 shows as 5.
                var frequency = pqCriteria.QuantityInfo.AdditionalInfo.SignalingFrequency;

                // Returns early with five arguments, so the shared ten-argument call and the
                // worst-case note below are skipped.
                return Format(_templateVoltageQualitySignalingDescription,
                    pqCriteria.PercentOfIntervalsToConsider,
                    status,
                    analysis.MaxPositiveError,
                    frequency,
                    EN50160DefaultCriteriaProvider.GetPercentLimitForSignalingFrequency(frequency) * 100
                    );
            }
            else
            {
                templateEn50160Description = _templateVoltageQualityDescription;
                if (pqCriteria.QuantityInfo.QuantityType == QuantityType.MultipleHarmonicsAnalysis || pqCriteria.QuantityInfo.QuantityType == QuantityType.Harmonic)
                {
                    // Harmonics and their multi-analysis form show the harmonic quantity name plus
                    // the order text, for example the name followed by the template filled with 5.
                    quantityName3 = GetQuantityType(QuantityType.Harmonic) + " " + GetHarmonicNumber(pqCriteria.QuantityInfo.HarmonicNumber);
                }
                else if (pqCriteria.QuantityInfo.QuantityType == QuantityType.MultipleInterHarmonicsAnalysis || pqCriteria.QuantityInfo.QuantityType == QuantityType.InterHarmonic)
                {
                    quantityName3 = GetQuantityType(QuantityType.InterHarmonic) + " " + GetHarmonicNumber(pqCriteria.QuantityInfo.HarmonicNumber);
                }
                else
                {
                    quantityName3 = GetQuantityType(pqCriteria.QuantityInfo.QuantityType);
                }

                // The worst-case note applies only to multi-harmonic analyses and only when some
                // error was found.
                if (harmonicNumberInfo.HasFlag(EN50160ToolTipHarmonicInfo.DisplayWorstCaseNoteBeforeTooltip) && analysis.MaxRelativeError > 0)
                {
                    if (pqCriteria.QuantityInfo.QuantityType == QuantityType.MultipleHarmonicsAnalysis)
                    {
                        // {HARMNO} is replaced by the order directly, not by an index. The
                        // trailing newline puts the note on its own line above the tooltip.
                        worstCaseHarmonicNote = GetString("TemplateVoltageQualityHarmonicWorstCase").Replace("{HARMNO}", pqCriteria.QuantityInfo.HarmonicNumber.ToString()) + "\n";
                    }
                    else if (pqCriteria.QuantityInfo.QuantityType == QuantityType.MultipleInterHarmonicsAnalysis)
                    {
                        worstCaseHarmonicNote = GetString("TemplateVoltageQualityInterHarmonicWorstCase").Replace("{HARMNO}", pqCriteria.QuantityInfo.HarmonicNumber.ToString()) + "\n";
                    }
                }
            }
            
            // Arguments follow the index order set in LoadTemplates. The largest negative error
            // fills the MIN_ABS_VALUE slot and the largest positive error the MAX_ABS_VALUE slot.
            var versionInfo = Format(templateEn50160Description, pqCriteria.PercentOfIntervalsToConsider,
                analysis.MaxNegativeError,
                analysis.MaxPositiveError,
                unit,
                pqCriteria.ReferenceValue,
                analysis.MaxRelativeError,
                minError,
                maxError,
                quantityName3,
                status
                );

            // The note, if any, comes before the tooltip text.
            return worstCaseHarmonicNote + versionInfo;
        }

        public static string ActualTimeRemaining
        {
            // A trailing space is added so callers can append the time directly.
            get { return Properties.Resources.ActualTimeRemaining + " "; }
        }

        /// <summary>
        /// The largest unit of at least one wins. Days, hours and seconds use fractional totals;
        /// the minutes case shows whole minutes and seconds.
        /// </summary>
        public static string GetApproximateDuration(TimeSpan actualTimeRemaining)
        {
            if (actualTimeRemaining.TotalDays >= 1)
            {
                // For example, 36 hours give TotalDays 1.5, so the days template is used with 1.5.
                return Format(Properties.Resources.ApproxDurationDays, actualTimeRemaining.TotalDays);
            }
            if (actualTimeRemaining.TotalHours >= 1)
            {
                return Format(Properties.Resources.ApproxDurationHours, actualTimeRemaining.TotalHours);
            }
            if (actualTimeRemaining.TotalMinutes >= 1)
            {
                // For example, 90 seconds give 1 minute and 30 seconds as separate whole numbers.
                return Format(Properties.Resources.ApproxDurationMinutesSeconds, actualTimeRemaining.Minutes,
                    actualTimeRemaining.Seconds);
            }
            if (actualTimeRemaining.TotalSeconds >= 1)
            {
                return Format(Properties.Resources.ApproxDurationSeconds, actualTimeRemaining.TotalSeconds);
            }


            // Spans under one second end here, and so do zero and negative spans.
            return Properties.Resources.ApproxDurationLessThanSecond;
        }

       
        /// <summary>
        /// Zero duration shows "not available". Larger units are shown only when the total reaches
        /// them, and each uses its component, so 1 day 0 h still prints "0 h".
        /// </summary>
        private static string GetDuration(TimeSpan actualTimeRemaining, bool showMs)
        {
            if(actualTimeRemaining.TotalSeconds == 0)
            {
                return NotAvailable;
            }

            var sb = new StringBuilder();

            // For example, 1 day 2 h 3 min 4.005 s prints the day, hour, minute and second texts
            // with 1, 2, 3 and 4, then 5 ms.
            if (actualTimeRemaining.TotalDays >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationDays, actualTimeRemaining.Days));
                sb.Append(" ");
            }

            if (actualTimeRemaining.TotalHours >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationHours, actualTimeRemaining.Hours));
                sb.Append(" ");
            }

            if (actualTimeRemaining.TotalMinutes >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationMinutesMed, actualTimeRemaining.Minutes));
                sb.Append(" ");
            }

            // Below one second no seconds text appears, so 0.4 s shows only the milliseconds part.
            // A negative span produces no part and returns "".
            if (actualTimeRemaining.TotalSeconds >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationSeconds, actualTimeRemaining.Seconds));
                sb.Append(" ");
            }

            if (showMs && actualTimeRemaining.Milliseconds >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationMilliseconds, actualTimeRemaining.Milliseconds));
            }

            return sb.ToString().Trim();
        }

        public static string GetDurationFull(TimeSpan actualTimeRemaining)
        {
            // Unlike GetDuration there is no zero check, so a zero span returns "".
            var sb = new StringBuilder();

            if (actualTimeRemaining.TotalDays >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationDays, actualTimeRemaining.Days));
                sb.Append(" ");
            }

            if (actualTimeRemaining.TotalHours >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationHours, actualTimeRemaining.Hours));
                sb.Append(" ");
            }

            if (actualTimeRemaining.TotalMinutes >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationMinutesMed, actualTimeRemaining.Minutes));
                sb.Append(" ");
            }

            if (actualTimeRemaining.TotalSeconds >= 1)
            {
                sb.Append(Format(Properties.Resources.ExactDurationSeconds, actualTimeRemaining.Seconds));
                sb.Append(" ");
            }

            // One millisecond is 10000 ticks; leftover ticks add fractional milliseconds. For
            // example, 1.2345 ms shows as 1.2345.
            if(actualTimeRemaining.Ticks%TimeSpan.TicksPerSecond != 0)
            {
                // Runs whenever there is any part below a second. For 2.5 s this gives 500.
                double actualMs = actualTimeRemaining.Milliseconds + (actualTimeRemaining.Ticks%10000)/10000.0;
                sb.Append(Format(Properties.Resources.ExactDurationMillisecondsWithMicroseconds, actualMs));
            }
            

            return sb.ToString().Trim();
        }


        /// <summary>
        /// Zero components are skipped unless they sit between two non-zero ones, so 1 h 0 min 5 s
        /// still shows the 0 min.
        /// </summary>
        public static string GetDurationSemiShort(TimeSpan time)
        {
            // The flags test the TimeSpan components, not the totals, so each part is judged on
            // its own.
            var hasMs = time.Milliseconds > 0;
            var hasSec = time.Seconds > 0;
            var hasMin = time.Minutes > 0;
            var hasHour = time.Hours > 0;
            var hasDay = time.Days > 0;

            var sb = new StringBuilder();

            if (hasDay)
            {
                sb.Append(Format(Properties.Resources.ExactDurationDays, time.Days));
                sb.Append(" ");
            }

            // Hours appear when non-zero or when they sit between days and minutes. For 1 day 0 h
            // 5 min the "0 h" is kept.
            if (hasHour ||( hasDay && hasMin))
            {
                sb.Append(Format(Properties.Resources.ExactDurationHours, time.Hours));
                sb.Append(" ");
            }

            if (hasMin || (hasSec && hasHour))
            {
                sb.Append(Format(Properties.Resources.ExactDurationMinutesMed, time.Minutes));
                sb.Append(" ");
            }

            // Seconds bridge minutes and milliseconds the same way, so 2 min 0 s 300 ms keeps the
            // "0 s".
            if (hasSec || (hasMin &&hasMs))
            {
                sb.Append(Format(Properties.Resources.ExactDurationSecondsMed, time.Seconds));
                sb.Append(" ");
            }

            if (hasMs)
            {
                // Milliseconds use the millisecond unit text from GetUnit instead of a duration
                // resource.
                sb.Append(Format("{0} {1}", time.Milliseconds, GetUnit(Unit.Seconds, UnitPrefix.Milli)));
            }

            return sb.ToString().Trim();
        }
        /// <summary>
        /// Same inclusion rules as GetDurationSemiShort. Only the seconds text comes from
        /// ExactDurationSeconds instead of the medium resource.
        /// </summary>
        public static string GetDurationShort(TimeSpan time)
        {
            var hasMs = time.Milliseconds > 0;
            var hasSec = time.Seconds > 0;
            var hasMin = time.Minutes > 0;
            var hasHour = time.Hours > 0;
            var hasDay = time.Days > 0;

            var sb = new StringBuilder();

            if (hasDay)
            {
                sb.Append(Format(Properties.Resources.ExactDurationDays, time.Days));
                sb.Append(" ");
            }

            if (hasHour || (hasDay && hasMin))
            {
                sb.Append(Format(Properties.Resources.ExactDurationHours, time.Hours));
                sb.Append(" ");
            }

            if (hasMin || (hasSec && hasHour))
            {
                sb.Append(Format(Properties.Resources.ExactDurationMinutesMed, time.Minutes));
                sb.Append(" ");
            }

            if (hasSec || (hasMin && hasMs))
            {
                sb.Append(Format(Properties.Resources.ExactDurationSeconds, time.Seconds));
                sb.Append(" ");
            }

            if (hasMs)
            {
                sb.Append(Format("{0} {1}", time.Milliseconds, GetUnit(Unit.Seconds, UnitPrefix.Milli)));
            }

            return sb.ToString().Trim();
        }

        public static string GetDuration(TimeSpan actualTimeRemaining)
        {
            // The public form always includes milliseconds.
            return GetDuration(actualTimeRemaining, true);
        }

        /// <summary>
        /// Hours are folded into minutes and days are dropped. For example, 1 h 5 min 3 s gives 65
        /// min 3 s.
        /// </summary>
        public static string GetDurationLong(TimeSpan actualTimeRemaining)
        {
            if(actualTimeRemaining.TotalSeconds == 0)
            {
                return NotAvailable;
            }

            var sb = new StringBuilder();

            // A duration under one second but above zero yields "".
            bool hasSec = (actualTimeRemaining.Seconds > 0);
            bool hasMin = (actualTimeRemaining.Minutes > 0);
            bool hasHrs = (actualTimeRemaining.Hours > 0);

            // Days are ignored, so 1 day and 5 s gives only the seconds text.
            if(hasMin || hasHrs)
            {
                int totalMin = actualTimeRemaining.Minutes + actualTimeRemaining.Hours*60;
                sb.Append(Format(Properties.Resources.ExactDurationMinutesLong, totalMin));
                sb.Append(" ");
            }

            if (hasSec)
            {
                sb.Append(Format(Properties.Resources.ExactDurationSecondsLong, actualTimeRemaining.Seconds));
                sb.Append(" ");
            }

            return sb.ToString().Trim();
        }

        public static string GetValueWithUnit(double value, Unit unit = Unit.None)
        {
            if(unit == Unit.None)
            {
                // Two decimals with CurrentCulture separators: 1234.5 shows "1,234.50" under en-US
                // and "1.234,50" under de-DE.
                return Format("{0:#,##0.00}", value);
            }
            return Format("{0:#,##0.00} {1}", value, GetUnit(unit, UnitPrefix.None));
        }

        public static string GetURangeWithLL(PhaseWiring wiring)
        {
            // These are the same wirings that GetRanges treats as line-to-line.
            if(wiring == PhaseWiring.ThreeWire || wiring == PhaseWiring.TwoWire || wiring == PhaseWiring.DC)
            {
                return GetString("VoltagePhaseLL");
            }

            return GetString("VoltagePhaseLN");
        }

        public static string GetValueWithUnitNoZeros(double value, Unit unit)
        {
            if (unit == Unit.None)
            {
                // The "#" pattern prints zero as "" and drops trailing decimal zeros.
                return Format("{0:#,###.##}", value);
            }
            // For example, 1234.5 shows "1,234.5" under en-US, and the unit follows after a space.
            return Format("{0:#,###.##} {1}", value, GetUnit(unit, UnitPrefix.None));
        }

        public static string GetValueWithUnitScaled(double value, Unit unit)
        {
            // Chooses a prefix such as k or M so the scaled value reads naturally; no prefix
            // leaves the value unchanged.
            UnitPrefixInfo uPrefInfo = new UnitPrefixInfo(value, 2, true);
            if(uPrefInfo.UnitPrefix == UnitPrefix.None)
            {
                return GetValueWithUnit(value, unit);
            }

            // The value is multiplied by the chosen ratio and shown with the prefixed unit.
            return GetValueWithUnit(value*uPrefInfo.Ratio, new UnitInfo(unit, uPrefInfo.UnitPrefix));
        }

        public static string GetValueWithUnit(double value, UnitInfo unit)
        {
            if (unit.Unit == Unit.None)
            {
                return Format("{0:#,##0.00}", value);
            }

            return Format("{0:#,##0.00} {1}", value, GetUnit(unit));
        }

        public static string GetValueWithUnitTruncate(double value, UnitInfo unit)
        {
            // Truncates toward zero to two decimals instead of rounding. For example, 1.239 shows
            // 1.23 and -1.239 shows -1.23.
            double truncVal = Math.Truncate(value*100)/100.0;

            if (unit.Unit == Unit.None)
            {
                return Format("{0:#,##0.00}", truncVal);
            }

            return Format("{0:#,##0.00} {1}", truncVal, GetUnit(unit));
        }

        public static string ApplicationVendorWebPage
        {
            get { return VendorInfo.CompanyUrl; }
        }

        public static string GetDayName(DayOfWeek dayOfWeek)
        {
            // The key is the DayOfWeek name from Enum.ToString, such as "Monday".
            return GetString(dayOfWeek.ToString());
        }

        public static string GetWebSupportText(string siteName)
        {
            // Only the literal "{SITE_NAME}" is replaced, and the text is not passed through
            // Format.
            return Properties.Resources.WebSupportInfo.Replace("{SITE_NAME}", siteName);
        }

        public static LocalizedErrorInfo GetCommErrorInfo(Exception ex)
        {
            string description;
            string troubleshooting;

            // ArgumentOutOfRangeException derives from ArgumentException, so the type tests are
            // redundant but harmless.
            if (ex is IOException || ex is ArgumentException || ex is ArgumentOutOfRangeException)
            {
                // IO and argument failures are reported as a port that was not found.
                description = Properties.Resources.CommErrorPortNotFoundDescription;
                troubleshooting = Properties.Resources.CommErrorPortNotFoundTroubleshooting;
            }
            else if (ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                // InvalidOperationException also matches derived types such as
                // ObjectDisposedException, so a disposed port lands here too.
                description = Properties.Resources.CommErrorPortOpenOrAccessDeniedDescription;
                troubleshooting = Properties.Resources.CommErrorPortOpenOrAccessDeniedTroubleshooting;
            }
            else
            {
                description = Properties.Resources.CommErrorUnknownDescription;
                troubleshooting = Properties.Resources.CommErrorUnknownTroubleshooting;
            }


            // The exception message becomes the additional information.
            return new LocalizedErrorInfo(description, troubleshooting, ex.Message);
        }

        public static LocalizedErrorInfo CommErrorInstrumentProviderInitError
        {
            get
            {
                // A new error object is created on each read.
                return new LocalizedErrorInfo(Properties.Resources.CommErrorInstrumentProviderInitErrorDescription,
                    Properties.Resources.ErrorDetailsUnknown,
                    Properties.Resources.CommErrorUnknownTroubleshooting);
            }
        }

        public static LocalizedErrorInfo CommErrorConnectionError
        {
            get
            {
                return new LocalizedErrorInfo(Properties.Resources.CommErrorConnectionErrorDescription,
                    Properties.Resources.ErrorDetailsUnknown,
                    Properties.Resources.CommErrorUnknownTroubleshooting);
            }
        }

        public static string ErrorDetailsUnknown
        {
            get { return Properties.Resources.ErrorDetailsUnknown; }
        }

        public static string InstrumentBusyMessage
        {
            get { return Properties.Resources.ParsingErrorInstrumentBusyMessage; }
        }

        public static string InstrumentBusyTitle
        {
            get { return Properties.Resources.ParsingErrorInstrumentBusyDescription; }
        }

        public static string AdditionalInfo
        {
            get { return Properties.Resources.AdditionalInfo; }
        }

        public static string InstrumentDoesNotSupportOnlineViewMessage
        {
            get
            {
                return Properties.Resources.InstrumentDoesNotSupportOnlineViewMessage;
            }
        }

        public static string InstrumentDoesNotSupportOnlineViewTitle
        {
            get
            {
                return Properties.Resources.InstrumentDoesNotSupportOnlineViewTitle;
            }
        }

        public static LocalizedErrorInfo GetParserErrorInfo(string errorType, string additionalInfo, string instrumentFirmwareNumber)
        {

            string description, troubleshooting;
            // errorType is matched exactly and case-sensitively. Several cases format the
            // InstrumentNotSupportedDescription resource with the firmware number as their
            // troubleshooting text.
            switch (errorType)
            {
                case "Timeout":
                    description = Properties.Resources.ParsingErrorTimeoutDescription;
                    troubleshooting = Properties.Resources.ParsingErrorTimeoutTroubleshooting.FormatWith(VendorInfo.AppNameShort);
                    break;
                case "PortBusy":
                case "ExpectedDataNotReceived":
                    description = Properties.Resources.ParsingErrorPortBusyDescription;
                    troubleshooting = Properties.Resources.ParsingErrorPortBusyTroubleshooting;
                    break;
                case "InstrumentBusy":
                    description = Properties.Resources.ParsingErrorInstrumentBusyDescription;
                    troubleshooting = Properties.Resources.ParsingErrorInstrumentBusyTroubleshooting;
                    break;
                case "InstrumentNotSupported":
                    description = Properties.Resources.ParsingErrorInstrumentNotSupportedDescription;
                    troubleshooting = Format(Properties.Resources.ParsingErrorInstrumentNotSupportedDescription, instrumentFirmwareNumber);
                    break;
                case "LinkNotEstablished":
                    description = Properties.Resources.ParsingErrorLinkNotEstablishedDescription;
                    troubleshooting = Properties.Resources.ParsingErrorLinkNotEstablishedTroubleshooting;
                    break;
                case "CrcFailed":
                    description = Properties.Resources.ParsingErrorCrcFailedDescription;
                    troubleshooting = Properties.Resources.ParsingErrorCrcFailedTroubleshooting;
                    break;
                case "InstrumentEmpty":
                    description = Properties.Resources.ParsingErrorInstrumentEmptyDescription;
                    troubleshooting = Properties.Resources.ParsingErrorInstrumentEmptyTroubleshooting;
                    break;
                case "InstrumentErr":
                    description = Properties.Resources.ParsingErrorInstrumentErrDescription;
                    troubleshooting = Format(Properties.Resources.ParsingErrorInstrumentNotSupportedDescription, instrumentFirmwareNumber);
                    break;
                case "DeserializationFailed":
                    description = Properties.Resources.ParsingErrorDeserializationFailedDescription;
                    troubleshooting = Format(Properties.Resources.ParsingErrorInstrumentNotSupportedDescription, instrumentFirmwareNumber);
                    break;
                case "InvalidDataLength":
                    description = Properties.Resources.ParsingErrorInvalidDataLengthDescription;
                    troubleshooting = Format(Properties.Resources.ParsingErrorInstrumentNotSupportedDescription, instrumentFirmwareNumber);
                    break;
                case "UnsupportedRecordType":
                    description = Properties.Resources.ParsingErrorUnsupportedRecordTypeDescription;
                    troubleshooting = Format(Properties.Resources.ParsingErrorInstrumentNotSupportedDescription, instrumentFirmwareNumber);
                    break;
                case "TransientRecordActive":
                    // The transient, SD card error and SD card reset cases reuse the busy or empty
                    // descriptions, each with its own troubleshooting text.
                    description = Properties.Resources.ParsingErrorInstrumentBusyDescription;
                    troubleshooting = Properties.Resources.ParsingErrorTransientRecordActiveDescription;
                    break;
                case "SDCardError":
                    description = Properties.Resources.ParsingErrorInstrumentEmptyDescription;
                    troubleshooting = Properties.Resources.ParsingErrorSDCardErrorDescription;
                    break;
                case "SDCardReset":
                    description = Properties.Resources.ParsingErrorInstrumentEmptyDescription;
                    troubleshooting = Properties.Resources.ParsingErrorSDCardResetDescription;
                    break;
                default:
                    // Unlisted error types look up resources by convention and fall back to the
                    // generic unknown texts when no resource exists.
                    var resourceKey = "ParsingError" + errorType + "Description";
                    var resourceKey2 = "ParsingError" + errorType + "Troubleshooting";
                    description = GetString(resourceKey);
                    troubleshooting = GetString(resourceKey2);
                    if (string.IsNullOrEmpty(description))
                    {
                        description = Properties.Resources.ParsingErrorUnknownDescription;
                    }
                    if (string.IsNullOrEmpty(troubleshooting))
                    {
                        troubleshooting = Properties.Resources.ParsingErrorUnknownTroubleshooting;
                    }
                    break;
            }
            // additionalInfo is passed through unchanged.
            return new LocalizedErrorInfo(description, troubleshooting, additionalInfo);
        }

        internal static string GetPhaseTreeName(int phaseNumber)
        {
            // Gives the same text as GetPhase for that number.
            return GetPhase(phaseNumber);
        }

        public static string CheckIfFileShouldBeSaved(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                // A null or empty name is replaced by the new-document text.
                fileName = GetString("NewDocument");
            }

            return Format(_shouldFileBeSavedTemplate, fileName);
        }

        public static string GetEventPhaseShort(EventType eventType, int phaseNo)
        {
            var ev = GetEventTypeShort(eventType);
            // Phase 0 and negative numbers show only the short event type.
            if (phaseNo > 0)
            {

                return ev + " " + GetPhase(phaseNo);
            }

            return ev;
        }

        public static string XAxisHarmonics
        {
            get { return Properties.Resources.XAxisHarmonics; }
        }

        public static string XAxisWaveform
        {
            get { return Properties.Resources.XAxisWaveformUnit; }
        }

        public static string XAxisTrend
        {
            get { return Properties.Resources.XAxisTrend; }
        }

        public static string XAxisEN50160
        {
            get { return Properties.Resources.XAxisEN50160; }
        }

        public static string GetGroupName(string groupName)
        {
            // The key is "NodeGroup" followed by the group name string as given.
            return GetString("NodeGroup" + groupName);
        }

        public static string GetClampData(PQClampData clampData)
        {
            if (clampData == null)
            {
                return "";
            }

            // A 5 A secondary is described by its primary current; other clamps are shown with a
            // scaled primary and a multiplier.
            if (clampData.Secondary == 5)
            {
                // A 5 A secondary shows the unscaled base primary with the fixed ampere text.
                return Format(_templateClampSecondary5ADescription,
                    GetClampType(clampData.ClampType),
                    clampData.BasePrimary,
                    clampData.SensitivityRangeInPercent);
            }

            var up = new UnitPrefixInfo(clampData.BasePrimary, 2, true);
            // Other clamps scale the base primary by the chosen prefix ratio and pass the prefixed
            // ampere unit with it.
            double val = clampData.BasePrimary*up.Ratio;
            UnitPrefix unitPrefix = up.UnitPrefix;

            return Format(_templateClampDescription,
                GetClampType(clampData.ClampType),
                clampData.PrimaryMultiplier,
                val,
                GetUnit(Unit.Amps, unitPrefix),
                clampData.SensitivityRangeInPercent);
        }

        private static string GetClampType(ClampType clampType)
        {
            return GetString("ClampType" + EnumHelper<ClampType>.ToString(clampType));
        }

        /// <summary>
        /// Converts radians to degrees in -180..180. For example, 3π/2 gives 270, which becomes
        /// -90. Inputs beyond one extra turn are not fully wrapped.
        /// </summary>
        public static double GetVectorAbs(double angle)
        {
            double degrees = angle*180/Math.PI;
            if (degrees > 180)
            {
                degrees = degrees - 360;
            }
            else
            {
                if (degrees < -180)
                {
                    degrees = degrees + 360;
                }
            }

            return degrees;
        }

        public static string GetVectorAbsAndAngle(double absolute, double angle, Elsalix.PowerView.PQ.UnitInfo unit) 
        {
            var degrees = GetVectorAbs(angle);

            // For an absolute value of 230 and an angle of π/2 this gives the value with two
            // decimals and its unit, then " (90.0°)".
            return GetValueWithUnit(absolute, unit) + Format(" ({0:0.0}°)", degrees);
        }


        public static string GetConnectionType(Elsalix.PowerView.Connections.ConnectionType connectionType)
        {
            return GetString("ConnectionType" + EnumHelper<ConnectionType>.ToString(connectionType));
        }

        public static string GetRangeError(PQCriteriaResult en50160)
        {
            if(en50160.QuantityInfo.QuantityType == QuantityType.Events)
            {
                // Event criteria show only the largest error.
                return GetMaximumErrorOnly(en50160);
            }


            double maxRelativeError = en50160.MaxRelativeError;
            // The relative error decides whether anything is shown: NaN or infinity gives the
            // empty-entry text, even though the bounds use the positive and negative errors.
            if (double.IsNaN(maxRelativeError) || double.IsInfinity(maxRelativeError))
            {
                return EmptyRmsTableEntry;
            }

            // Errors are offsets from the reference, so adding the reference yields absolute
            // bounds.
            var max = en50160.MaxPositiveError + en50160.PQCriteria.ReferenceValue;
            // For a reference of 230, a positive error of 5 and a negative error of -7, this gives
            // 223 and 235, each shown with two decimals and the unit.
            var min = en50160.MaxNegativeError + en50160.PQCriteria.ReferenceValue;

            string minStr;
            string maxStr;
            // This comparison is always true because EventsAll returned earlier.
            if (en50160.QuantityInfo.QuantityType != QuantityType.Events)
            {
                minStr = GetValueWithUnit(min, en50160.UnitInfo);
                maxStr = GetValueWithUnit(max, en50160.UnitInfo);
            }
            else
            {
                minStr = min.ToString("0");
                maxStr = max.ToString("0");
            }

            // Lower bound first, then " ... ", then the upper bound.
            return minStr + " ... " + maxStr;
        }
        public static string GetMaximumErrorOnly(PQCriteriaResult en50160)
        {
            double maxRelativeError = en50160.MaxRelativeError;
            if (double.IsNaN(maxRelativeError) || double.IsInfinity(maxRelativeError))
            {
                return EmptyRmsTableEntry;
            }

            // Picks the error of larger magnitude and keeps its sign.
            double resultTol = en50160.MaxPositiveError;
            // For a positive error of 3 and a negative error of -5, the magnitude 5 exceeds 3, so
            // -5 is shown.
            if (Math.Abs(en50160.MaxNegativeError) > resultTol)
            {
                resultTol = en50160.MaxNegativeError;
            }

            if(en50160.QuantityInfo.QuantityType != QuantityType.Events)
            {
                return GetValueWithUnit(resultTol, en50160.UnitInfo);
            }

            // Event counts are rounded to whole numbers with the thread culture; for example, 4.6
            // shows "5".
            return resultTol.ToString("0");
        }

        public static string GetChartTooltip(MultipleIntervals sameAxisMultipleIntervals, TimeMeasurement timeData, int point)
        {
            // Uses the multi-line layout by default.
            return GetChartTooltip(sameAxisMultipleIntervals, timeData, point, true);
        }

        public static string GetHarmonicChartTooltip(MultipleIntervals sameAxisMultipleIntervals, IList timeData, int point)
        {
            // Only one interval's value is shown, together with that measurement's interval text.
            ValueMeasurement singleMeasurement = sameAxisMultipleIntervals.GetAnyInterval();

            var sb = new StringBuilder();

            int hno;
            // Numeric x labels are shown as a harmonic order; anything else is shown as text.
            if (int.TryParse(timeData[point].ToString(), out hno))
            {
                // A parsable label fills the harmonic number template; for example, "5" gives that
                // template filled with 5.
                sb.AppendLine(Format(_templateHarmonicNumber, hno));
            }
            else
            {
                sb = new StringBuilder();
                sb.AppendLine(timeData[point].ToString());
            }

            // The formatter's precision is chosen from the minimum and maximum across all
            // intervals on the axis.
            FloatingPointFormatter formatter = new RangeBasedFloatingPoint(
                sameAxisMultipleIntervals.MinValue, sameAxisMultipleIntervals.MaxValue);

            double val = singleMeasurement.AsSafeArray[point];

            // The long interval text is itself used as a format string with the harmonic number as
            // {0}, so literal braces in that resource would throw.
            sb.Append(Format(_chartToolTipIntervalTypeTemplate,
                Format(GetIntervalTypeLong(singleMeasurement.IntervalType),
                singleMeasurement.QuantityInfo.HarmonicNumber),
                formatter.GetTableFormattedString(val),
                GetUnit(singleMeasurement.UnitInfo)));

            sb.AppendLine();

            return sb.ToString();
        }

        public static string GetChartTooltip(MultipleIntervals sameAxisMultipleIntervals, TimeMeasurement timeData, int point, bool multiline)
        {
            ValueMeasurement singleMeasurement = sameAxisMultipleIntervals.GetAnyInterval();

            StringBuilder sb = new StringBuilder();

            // Symbol and phase are taken from one interval and used for the whole tooltip.
            string symbol = GetSymbolPhase(singleMeasurement);
            string phase = GetPhaseDescription(singleMeasurement);

            string quantity = _chartToolTipQuantityTemplate;

            // Drops the phase placeholder and its space when there is no phase text. This only
            // works if the template contains the literal "{3} {4}".
            if(phase == "")
            {
                quantity = quantity.Replace("{3} {4}", "{4}");
            }

            // The site and record slots get "", so only symbol, phase and quantity name appear.
            sb.AppendLine(Format(quantity, "", "",symbol, phase, GetQuantityType(singleMeasurement)));
            // The second line is the time at this point, from GetChartToolTipTimeInterval.
            sb.AppendLine(GetChartToolTipTimeInterval(timeData, point));

            var all = sameAxisMultipleIntervals.GetAllIntervals();

            FloatingPointFormatter formatter = new RangeBasedFloatingPoint(
                sameAxisMultipleIntervals.MinValue, sameAxisMultipleIntervals.MaxValue);

            for(int i = 0; i < all.Count; i++)
            {
                ValueMeasurement childMeasurement = all[i];
                // Each interval is read at the same point index.
                double val = childMeasurement.AsSafeArray[point];

                // Values that overflow float are shown as NaN rather than infinity.
                if (float.IsInfinity((float) val))
                {
                    val = double.NaN;
                }

                // Every interval line uses the harmonic number of the representative measurement.
                sb.Append(Format(_chartToolTipIntervalTypeTemplate,
                    Format(GetIntervalTypeLong(childMeasurement.IntervalType),
                    singleMeasurement.QuantityInfo.HarmonicNumber),
                    formatter.GetTableFormattedString(val),
                    GetUnit(childMeasurement.UnitInfo)));
                // Separators go only between entries, either a newline or " / ".
                if(i != all.Count - 1)
                {
                    if (multiline)
                    {
                        sb.AppendLine();
                    }
                    else
                    {
                        sb.Append(" / ");
                    }
                }
            }

            // Single-line output still ends with a newline when any interval exists.
            if (!multiline && all.Count > 0)
            {
                sb.AppendLine();
            }

            return sb.ToString();
        }

        

        public static string GetChartTooltip(ValueMeasurement singleMeasurement, TimeMeasurement timeData, int point)
        {
            FloatingPointFormatter formatter = new RangeBasedFloatingPoint(
                singleMeasurement.Min, singleMeasurement.Max);

            StringBuilder sb = new StringBuilder();

            // Value precision comes from the measurement's own minimum and maximum.
            sb.AppendLine(Format(_chartToolTipWfQuantityTemplate,
                GetSymbolPhase(singleMeasurement),
                formatter.GetTableFormattedString(singleMeasurement.DefaultData[point]),
                GetUnit(singleMeasurement)
            ));
            sb.AppendLine(GetChartToolTipTimeInterval(timeData, point));

            return sb.ToString();
        }

        public static string GetVfdTooltip(SameAxisMultipleIntervals sameAxisMultipleIntervals, double[] data, int point)
        {
            RangeBasedFloatingPoint formatter = new RangeBasedFloatingPoint(sameAxisMultipleIntervals.MinValue, sameAxisMultipleIntervals.MaxValue);

            ValueMeasurement singleMeasurement = sameAxisMultipleIntervals.GetAnyInterval();

            string quantity = _chartToolTipWfQuantityTemplate;

            StringBuilder all = new StringBuilder();
            foreach (ValueMeasurement interval in sameAxisMultipleIntervals.GetAllIntervals())
            {
                double val = interval.AsSafeArray[point];

                if (float.IsInfinity((float) val))
                {
                    val = double.NaN;
                }

                // Each interval is formatted with the unit of the representative measurement, and
                // nothing separates the entries beyond what the template contains.
                all.Append(Format(quantity,
                    GetSymbolPhase(interval),
                    formatter.GetTableFormattedString(val),
                    GetUnit(singleMeasurement)
                    ));
            }

            // Adds a newline, then a frequency line read from the data array at the same point, in
            // hertz.
            all.Append("\n");
            all.Append(Format(quantity,
                GetSymbolOnly(QuantityType.Frequency),
                formatter.GetTableFormattedString(data[point]),
                GetUnit(Unit.Hertz, UnitPrefix.None)
                ));


            return all.ToString();
        }


        public static string GetInrushTooltip(MultipleIntervals sameAxisMultipleIntervals, DateTime[] time, int point,
            DateTime inrushTriggerPoint, double intervalDurationMs)
        {
            ValueMeasurement singleMeasurement = sameAxisMultipleIntervals.GetAnyInterval();

            StringBuilder sb = new StringBuilder();
            // Unlike GetChartTooltip, this fills the site and record slots with the measurement's
            // names.
            sb.AppendLine(Format(_chartToolTipQuantityTemplate,
                singleMeasurement.SiteName,
                singleMeasurement.RecordName,
                GetSymbolPhase(singleMeasurement),
                GetPhaseDescription(singleMeasurement),
                GetQuantityType(singleMeasurement)
                ));

            // The value is in milliseconds even though the name suggests microseconds.
            double offsetInMicroSec = (time[point] - inrushTriggerPoint).TotalMilliseconds;

            // The time goes in as text from GetLongDateTimeWithMs, and the offset from the trigger
            // goes in with the millisecond unit text.
            sb.AppendLine(GetWaveformTimeOffset(GetLongDateTimeWithMs(time[point]),
                offsetInMicroSec,
                GetUnit(new UnitInfo(Unit.Seconds, UnitPrefix.Milli)))
                );

            double val = singleMeasurement.DefaultData[point];

            // The value with two decimals and its unit is placed in the TooltipValue resource.
            sb.AppendLine(Format(Properties.Resources.TooltipValue,
            GetValueWithUnit(val,singleMeasurement.UnitInfo))
            );

            return sb.ToString();
        }

        public static string GetChartToolTipTimeInterval(TimeMeasurement pqXAxisData, int point)
        {
            // Axes that display fractions use the offset form.
            if (pqXAxisData.ShouldDisplayFractions)
            {
                return GetChartToolTipTimeOffset(pqXAxisData, point);
            }

            // Without time data, only the point index is shown.
            if (pqXAxisData.AsSafeArray != null)
            {
                DateTime[] xTimes = pqXAxisData.AsSafeArray;
                // Points past the end are clamped to the last sample.
                if (point >= xTimes.Length)
                {
                    // An empty array clamps point to -1, and the index below then throws
                    // IndexOutOfRangeException.
                    point = xTimes.Length - 1;
                }

                // Arguments are (time, unit text, point index).
                return Format(_chartToolTipTimeTemplate,
                    xTimes[point],
                    GetUnit(pqXAxisData.UnitInfo),
                    point
                    );
            }

            return "X = " + point;
        }

        public static string GetChartToolTipTimeOffset(TimeMeasurement pqXAxisData, int point)
        {
            double[] videoOffsetsFractions = pqXAxisData.AsIntervalsInFractions;
            if (point >= videoOffsetsFractions.Length)
            {
                point = videoOffsetsFractions.Length - 1;
            }

            // The DateTime at the point fills {0}, the fraction {1} and the unit {2}; the sign
            // slot gets "".
            return Format(_chartToolTipTimeWaveformTemplate,
                pqXAxisData.AsSafeArray[point],
                videoOffsetsFractions[point],
                GetUnit(pqXAxisData.UnitInfo.Unit, pqXAxisData.UnitInfo.UnitPrefix),
                "");
        }

        private static string GetWaveformTimeOffset(string time, double offsetMs, string unit)
        {
            // Only a non-negative offset gets an explicit "+"; negative numbers carry their own
            // sign.
            string sign = (offsetMs >= 0) ? "+" : "";

            // Here {0} receives a string, and a string ignores any format specifier in its item,
            // so the caller's own formatting of the time stands.
            return Format(_chartToolTipTimeWaveformTemplate,
                time,
                offsetMs,
                unit,
                sign);
        }

        internal static Bitmap GetSmallIconByQuantity(QuantityType quantityType)
        {
            return GetSmallIconIpByQuantity(quantityType);
        }

        public static string ExportTableMeasurements
        {
            get { return Properties.Resources.ExportTableMeasurements; }
        }

        /// <summary>
        /// Returns null for an empty list. At most three names are shown, followed by the etc text.
        /// </summary>
        public static string GetHiddenNodesWarning(List<IDataNodeView> hiddenNodes)
        {
            if (hiddenNodes.Count == 0)
            {
                // An empty list gives null instead of text.
                return null;
            }

            var maxDisplayed = hiddenNodes.Count;
            var shouldAppendDots = false;
            if (maxDisplayed > 3)
            {
                maxDisplayed = 3;
                shouldAppendDots = true;
            }

            var available = new StringBuilder();
            for (var i = 0; i < maxDisplayed; i++)
            {
                available.Append(hiddenNodes[i].Text);
                available.Append(", ");
            }

            if (shouldAppendDots)
            {
                // With more than three nodes, the ", " after the third name stays before the etc
                // text.
                available.Append(Properties.Resources.Etc);
            }
            else if (available.Length > 2)
            {
                available.Length -= 2;
            }

            // For nodes a to e, the text inserted is "a, b, c, " followed by the etc resource,
            // placed in {0} of HiddenNodesWarning.
            return Format(Properties.Resources.HiddenNodesWarning, available.ToString());
        }

        public static string GetUndoText(string commandText)
        {
            return Format(_undoTemplate, commandText);
        }

        public static string GetRedoText(string commandText)
        {
            return Format(redoTemplate, commandText);
        }

        public static string GetReportName(int reportNumber)
        {
            // Report 3 gives the tab text followed by " (3)".
            return GetString("ReportTabName") + Format(" ({0})", reportNumber);
        }

        public static string GetMultipleEventDescription(PQEvent[] events)
        {
            if (events.Length == 0)
            {
                return "";
            }

            if (events.Length == 1)
            {
                // A single event gets the full description instead of the list.
                return GetEventDescription(events[0]);
            }

            var sb = new StringBuilder();
            // StringBuilder.AppendFormat without a provider uses the thread culture, not
            // CurrentCulture.
            sb.AppendFormat(GetString("NumberOfEvents"), events.Length);
            sb.AppendLine();
            var maxEvents = events.Length;
            // At most five events are listed, followed by "..." if there are more.
            if(maxEvents > 5)
            {
                maxEvents = 5;
            }
            for (int i = 0; i < maxEvents; i++)
            {
                var pqEvent = events[i];
                // Each line passes phase, event type and start time in the order the
                // QuickEventInfo resource expects.
                sb.AppendFormat(GetString("QuickEventInfo"), GetPhase(pqEvent.PhaseNo), GetEventType(pqEvent.Type), GetLongDateTimeWithMs(pqEvent.StartTime));
                sb.AppendLine();
            }
            if(maxEvents < events.Length)
            {
                sb.AppendLine("...");
            }

            return sb.ToString();
        }

        public static string GetReportAutomaticallyGenerated()
        {
            // Stamped with the local DateTime.Now, formatted by the template's own item.
            return Format(Properties.Resources.TemplateReportAutoGenerated, GetApplicationNameAndFullVersion(), DateTime.Now);
        }


        public static string GetEventDescription(PQEvent pqEvent)
        {
            var le = new LocalizedPQEvent(pqEvent);

            // Boundary start or end times come out as the unspecified text, through
            // GetLongDateTimeWithMs.
            string startTime = GetLongDateTimeWithMs(le.StartTime);
            string endTime = GetLongDateTimeWithMs(le.EndTime);

            string duration = "";
            // Boundary timestamps mean an unset time, so no duration is computed.
            if (le.EndTime == UnixTime.MinUnixDateTime || le.EndTime == DateTime.MinValue ||
                le.EndTime == DateTime.MaxValue || le.StartTime == DateTime.MinValue || le.StartTime == DateTime.MaxValue)
            {
                duration = Properties.Resources.Unspecified;
            }
            else
            {
                duration = GetDuration(le.Duration);
            }

            // The value with unit is built from the raw event, not from the localized view.
            return Format(templateEventDescription,
                           le.Phase,
                           le.EventType,
                           startTime,
                           endTime,
                           duration,
                           GetValueWithUnit(pqEvent.RecordedValue, new UnitInfo(pqEvent.Unit,pqEvent.UnitPrefix))
                           );
        }


        public static string GetSignallingEventDescription(PQSignallingEvent pqEvent)
        {
            var le = new LocalizedPQSignallingEvent(pqEvent);

            // Only the start time is shown. The end time is only used to decide whether a duration
            // can be computed.
            string startTime = GetLongDateTimeWithMs(le.StartTime);


            string duration = "";
            if (le.EndTime == UnixTime.MinUnixDateTime || le.EndTime == DateTime.MinValue ||
                le.EndTime == DateTime.MaxValue || le.StartTime == DateTime.MinValue || le.StartTime == DateTime.MaxValue)
            {
                duration = Properties.Resources.Unspecified;
            }
            else
            {
                duration = GetDuration(le.Duration);
            }

            return Format(_templateSignallingEventDescription,
                           startTime,
                           duration,
                           GetValueWithUnit(pqEvent.RecordedValue, new UnitInfo(pqEvent.Unit, pqEvent.UnitPrefix))
                           );
        }


        public static string GetInstrumentModelVersion(PQInstrument pqInstDef)
        {
            // Instrument name, " v", then the extended firmware version.
            return GetFriendlyInstrumentName(pqInstDef) + " v" + pqInstDef.FirmwareVersionExtended;
        }

        public static string GetAndFormat(string resource, params object[] parameters)
        {
            string str = GetString(resource);

            // A malformed translated template is logged and shown raw with a marker, rather than
            // throwing.
            try
            {
                return Format(str, parameters);
            }
            catch (Exception ex)
            {
                Log.WriteException(typeof(Localization), ex);
                // The marker goes in front of the unformatted resource text, so the failure is
                // visible to the user.
                return "(format_error)" + str;
            }
        }

        public static string GetSocketConnectionStatusTitle(bool connected)
        {
            // The key is "SocketActive" or "SocketStandby".
            return GetString("Socket" + (connected ? "Active" : "Standby"));
        }

        public static string GetInstrumentHwFw(PQInstrument pqInst)
        {
            return GetAndFormat("InstrumentHardwareFirmware",
                pqInst.HardwareVersionExtended,
                pqInst.FirmwareVersionExtended);
        }

        public static string GetDurationSnapshot(double lengthInMs, double numberOfSamples)
        {
            
            // The length uses the millisecond unit with two decimals. The sample count is a double
            // formatted by the template.
            return Format(_templateSnapshotDuration,
                GetValueWithUnit(lengthInMs,new UnitInfo(Unit.Seconds,UnitPrefix.Milli)),
                numberOfSamples
                );
        }

        public static string GetDurationLogging(TimeSpan duration, ulong numberOfIntervals, TimeSpan singleIntervalDuration)
        {
            // Both the total duration and the single-interval duration go through GetDuration with
            // milliseconds.
            return Format(_templateLoggingDuration,
                GetDuration(duration),
                numberOfIntervals,
                GetDuration(singleIntervalDuration)
            );
        }

        /// <summary>
        /// An empty sequence shows "not available". The list is sorted by phase before the labels
        /// are joined.
        /// </summary>
        internal static string GetCommaSeparatedQuantities(IEnumerable<QuantityInfo> list)
        {
            if(!list.Any())
            {
                return Properties.Resources.NotAvailable;
            }

            // Sorting a copy leaves the caller's sequence untouched.
            var sorted = new List<QuantityInfo>(list);

            sorted.Sort(CompareByPhase.Comparer);

            // The method group binds to the GetSymbolPhase overload taking a QuantityInfo, which
            // gives plain-text labels with no channel.
            return string.Join(", ",sorted.ConvertAll(GetSymbolPhase).ToArray());
        }

        public static string GetTriggerDirection(TriggerDirection triggerDirection)
        {
            return GetString("InrushTriggerDirection" + EnumHelper<TriggerDirection>.ToString(triggerDirection));
        }

        public static string GetTriggerLevel(double level, QuantityType quantityType)
        {
            return Format(_percentOfNominal, level, GetQuantityType((quantityType)));
        }

        public static string GetInstrumentIsConnected(PQInstrument pqInstDef)
        {
            var name = GetFriendlyInstrumentName(pqInstDef);
            return Format(Properties.Resources.InstrumentIsConnected,name);
        }

        public static string GetDownloadedBytes(string downloaded, string total, float progress)
        {
            return Format(Properties.Resources.TemplateDownloadedBytes, downloaded, total, progress);
        }

        public static string GetDownloadSpeed(string speed)
        {
            // The speed text and the seconds unit are both placed in the download-speed resource.
            return Format(Properties.Resources.TemplateDownloadSpeed, speed, GetUnit(Unit.Seconds, UnitPrefix.None));
        }

        public static string GetServerResponse(string resultType)
        {
            return GetString("ServerStatus" + resultType);
        }

        public static string NotImplemented
        {
            get { return GetString("NotImplemented"); }
        }

        public static string MyDocs
        {
            get { return Properties.Resources.MyDocs; }
        }

        
        public static Image GetSmallRecordTypeIcon(PQRecordProperties pQRecordProperties)
        {
            return GetSmallNodeIcon(GetDataNodeType(pQRecordProperties));
        }

        public static DataNodeType GetDataNodeType(PQRecordProperties pQRecordProperties)
        {
            // Snapshot and trending records are split by inrush subtype, while the voltage-quality
            // family maps to one node type.
            switch (pQRecordProperties.MainType)
            {
                case RecordMainType.WaveformSnapshot:
                case RecordMainType.Trending:
                    if(pQRecordProperties.SubType == RecordSubType.Inrush)
                    {
                        return DataNodeType.RecordInrush;
                    }
                    if(pQRecordProperties.SubType == RecordSubType.InrushXt)
                    {
                        return DataNodeType.RecordInrushXt;
                    }
                    return DataNodeType.RecordIp;
                case RecordMainType.VoltageEventTable:
                case RecordMainType.AlarmTable:
                case RecordMainType.VoltageQuality:
                case RecordMainType.VoltageQualitySignaling:
                    return DataNodeType.RecordVoltageQuality;
                case RecordMainType.WaveformSnapshotSignaling:
                case RecordMainType.Transient:
                    // Fast waveform is checked before transient, so a record flagged as both gets
                    // the long waveform type.
                    if (pQRecordProperties.IsRecordFastWaveform)
                    {
                        return DataNodeType.RecordLongWaveform;
                    }
                    if(pQRecordProperties.IsRecordTransient)
                    {
                        return DataNodeType.RecordTransient;
                    }
                    return DataNodeType.RecordWaveform;
                case RecordMainType.EventsDataTable:
                    return DataNodeType.RecordEventTable;
                case RecordMainType.AlarmsDataTable:
                    return DataNodeType.RecordAlarmTable;
                case RecordMainType.Emeter:
                    return DataNodeType.RecordEmeter;
                default:
                    // Main types not listed fall back to the general record type.
                    return DataNodeType.RecordGeneral;
            }

            
        }

        public static string GetHarmonicRangeType(HarmonicRangeType range)
        {
            return GetString("HarmonicRangeType" + EnumHelper<HarmonicRangeType>.ToString(range));
        }

        /// <summary>
        /// The trimmed tag is appended only once.
        /// </summary>
        public static string PartialRecordName(string s)
        {
            // An ordinal containment test on the trimmed-record text, so the tag is not appended a
            // second time.
            if (!s.Contains(GetString("TrimmedRecord")))
            {
                return s + " " + GetString("TrimmedRecord");
            }

            return s;
        }

        /// <summary>
        /// Appends a space and the averaged-record text, with the semi-short duration as {0}.
        /// </summary>
        public static string AveragedRecordName(string s, TimeSpan timeSpan)
        {
            // Uses the thread culture rather than CurrentCulture.
            return s + " " + string.Format(GetString("AveragedRecord"), GetDurationSemiShort(timeSpan));
        }

        public static string GetProxyType(ProxyType proxyType)
        {
            // Uses Enum.ToString instead of EnumHelper, so the key holds the enum member name.
            return GetString("ProxyType" + proxyType.ToString());
        }

        public static string ErrorFollowing
        {
            get { return _errorFollowing; }
        }

        public static string DescribePhaseWiring(PhaseWiring phaseWiring)
        {
            return GetString("DescribePhaseWiring" + phaseWiring.ToString());
        }

        public static string GetPQStandard(PQStandard pqStandard)
        {
            return GetString("PQStandard" + EnumHelper<PQStandard>.ToString(pqStandard));
        }

        internal static string GetTriggerSource(TriggerSource value)
        {
            // Each contained flag is localised on its own, and the names are joined with ", ".
            return GetLocalizedEnumList(value, GetSingleTriggerSource);
        }

        private static string GetSingleTriggerSource(TriggerSource value)
        {
            return GetString("TriggerSource" + EnumHelper<TriggerSource>.ToString(value));
        }

        public static string GetPVTriggerSource(PVTriggerEnum value)
        {
            return GetString("PVTriggerSource" + EnumHelper<PVTriggerEnum>.ToString(value));
        }

        public static string GetStoreModeString(StoreModeEnum value)
        {
            return GetString("StoreMode" + EnumHelper<StoreModeEnum>.ToString(value));
        }

        public static string GetMeasurementMethodString(PowerMeasurementMethodEnum value)
        {
            return GetString("MeasurementMethod" + EnumHelper<PowerMeasurementMethodEnum>.ToString(value));
        }

        public static string GetRecordingStartTimeString(RecordingStartTime value)
        {
            return GetString("RecordingStartTime" + EnumHelper<RecordingStartTime>.ToString(value));
        }

        

        public static string GetTransientNGndString(TransientNGND value)
        {
            // The key is the EnumHelper text alone, with no prefix.
            return GetString(EnumHelper<TransientNGND>.ToString(value));
        }

        public static string GetMemoryStructureString(MemoryStructure value)
        {
            return GetString("MemoryStructure" + value.ToString());
        }

        public static string GetSlopeString<T>(T triggerSlope) where T : struct, IComparable, IConvertible, IFormattable
        {
            // Generic, so any slope enum can be passed; the key is "PVSlope" plus its EnumHelper
            // text.
            return GetString("PVSlope" + EnumHelper<T>.ToString(triggerSlope));
        }
        public static string GetImageFileDialogFiltersExtensions()
        {
            // Builds the dialog filter from an all-images pair, one pair per image type, and then
            // the all-files pair.
            return GetString("AllImageFiles") + " (*.gif,*.png,*.bmp,*.jpg)|*.gif;*.png;*.bmp;*.jpg" + "|" +
                GetString("BitmapFiles") + " (*.bmp)|*.bmp" +
                "|" + GetString("GifFiles") + " (*.gif)|*.gif" +
                "|" + GetString("JpegFiles") + " (*.jpg)|*.jpg" +
                "|" + GetString("PngFiles") + " (*.png)|*.png" +
                AndAlsoAllFilesExtensionFilters;
                
        }

        public static string GetProtocolName(string p)
        {
            // The key is "RemConfProtocol" plus the protocol string as given.
            return  GetString("RemConfProtocol" + p);
        }

        public static string GetDateTimeText(DateTime dateTime)
        {
            return Format(_templateDateTime, dateTime);
        }

        public static string GetFlagText(DateTime dateTime)
        {
            return Format(_templateFlaggedDateTime, dateTime);
        }

        public static string GetFlagText(DateTime current, PQEvent evt)
        {
            return GetFlaggedRecText(current, evt);
        }

        public static string GetMarkerText(PQRecordProperties recProps)
        {
            var time = recProps.InrushTriggerTime;
            // All three marker kinds use the record's inrush trigger time. Inrush is checked
            // before transient, and every other record gets the trigger marker text.
            if (recProps.IsRecordInrush)
            {
                return GetInrushStartMarkerText(time);
            }
            if(recProps.IsRecordTransient)
            {
                return GetTransientMarkerText(time);
            }
            
            return GetWfTriggerMarkerText(time);
        }

        internal static string GetVsTransientDuration(double angle, int count)
        {
            // A count of 3 and an angle of 45 give "3 x 45°", formatted with CurrentCulture.
            return Format("{0} x {1}°", count, angle);
        }

        /// <summary>
        /// Only neutral and single-line phases have a label; others throw.
        /// </summary>
        public static string GetLLLN(PhaseType phaseType)
        {
            switch (phaseType)
            {
                // Neutral and split single-phase read LNString, while line and three-phase read
                // LLString.
                case PhaseType.Neutral:
                case PhaseType.SingleSplit:
                    return GetString("LNString");
                case PhaseType.Line:
                case PhaseType.ThreePhase:
                    return GetString("LLString");
            }

            throw new ArgumentOutOfRangeException("phaseType");
        }
    }
}
