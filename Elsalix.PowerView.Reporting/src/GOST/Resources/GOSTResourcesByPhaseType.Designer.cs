using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Reporting.GOST.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class GOSTResourcesByPhaseType
    {
        private static ResourceManager _resourceManager;

        internal GOSTResourcesByPhaseType()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Reporting.GOST.Resources.GOSTResourcesByPhaseType", typeof(GOSTResourcesByPhaseType).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        internal static string T10Line => GetText(nameof(T10Line));
        internal static string T10Phase => GetText(nameof(T10Phase));
        internal static string T11Line => GetText(nameof(T11Line));
        internal static string T11Phase => GetText(nameof(T11Phase));
        internal static string T12Line => GetText(nameof(T12Line));
        internal static string T12Phase => GetText(nameof(T12Phase));
        internal static string T13Line => GetText(nameof(T13Line));
        internal static string T13Phase => GetText(nameof(T13Phase));
        internal static string T1Line => GetText(nameof(T1Line));
        internal static string T1Phase => GetText(nameof(T1Phase));
        internal static string T2Line => GetText(nameof(T2Line));
        internal static string T2Phase => GetText(nameof(T2Phase));
        internal static string T3Line => GetText(nameof(T3Line));
        internal static string T3Phase => GetText(nameof(T3Phase));
        internal static string T4Line => GetText(nameof(T4Line));
        internal static string T4Phase => GetText(nameof(T4Phase));
        internal static string T5Line => GetText(nameof(T5Line));
        internal static string T5Phase => GetText(nameof(T5Phase));
        internal static string T6Line => GetText(nameof(T6Line));
        internal static string T6Phase => GetText(nameof(T6Phase));
        internal static string T7Line => GetText(nameof(T7Line));
        internal static string T7Phase => GetText(nameof(T7Phase));
        internal static string T8Line => GetText(nameof(T8Line));
        internal static string T8Phase => GetText(nameof(T8Phase));
        internal static string T9Line => GetText(nameof(T9Line));
        internal static string T9Phase => GetText(nameof(T9Phase));

        private static string GetText(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }
    }
}
