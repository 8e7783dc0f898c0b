using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Reporting.GOST.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class GostSpecificResources
    {
        private static ResourceManager _resourceManager;

        internal GostSpecificResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Reporting.GOST.Resources.GostSpecificResources", typeof(GostSpecificResources).Assembly));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        internal static string Conclusion_B1 => GetText(nameof(Conclusion_B1));
        internal static string Conclusion_B2 => GetText(nameof(Conclusion_B2));
        internal static string Head_B1 => GetText(nameof(Head_B1));
        internal static string Head_B2 => GetText(nameof(Head_B2));
        internal static string IdentificationData_B1 => GetText(nameof(IdentificationData_B1));
        internal static string IdentificationData_B2 => GetText(nameof(IdentificationData_B2));
        internal static string MeasPeri => GetText(nameof(MeasPeri));
        internal static string Protocol_B1_2 => GetText(nameof(Protocol_B1_2));
        internal static string Protocol_B2_2 => GetText(nameof(Protocol_B2_2));
        internal static string ProtocolDescription_B1_1 => GetText(nameof(ProtocolDescription_B1_1));
        internal static string ProtocolDescription_B1_2 => GetText(nameof(ProtocolDescription_B1_2));
        internal static string ProtocolDescription_B2_1 => GetText(nameof(ProtocolDescription_B2_1));
        internal static string ProtocolDescription_B2_2 => GetText(nameof(ProtocolDescription_B2_2));
        internal static string TestFrom => GetText(nameof(TestFrom));
        internal static string TestLab_B1 => GetText(nameof(TestLab_B1));
        internal static string TestLab_B2 => GetText(nameof(TestLab_B2));
        internal static string TestTo => GetText(nameof(TestTo));
        internal static string TimeInteForMaxi => GetText(nameof(TimeInteForMaxi));

        private static string GetText(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }
    }
}
