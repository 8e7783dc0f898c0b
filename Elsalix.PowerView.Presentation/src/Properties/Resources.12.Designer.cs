namespace Elsalix.PowerView.Presentation.Properties
{
    // The typed properties that the code reads and no other chunk of this designer declares.
    internal partial class Resources
    {
        internal static System.Drawing.Icon Elsalix_PowerView {
            get {
                object obj = ResourceManager.GetObject("Elsalix_PowerView", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string InstrumentUnknown {
            get {
                return ResourceManager.GetString("InstrumentUnknown", resourceCulture);
            }
        }

        internal static string LineDescription {
            get {
                return ResourceManager.GetString("LineDescription", resourceCulture);
            }
        }

        internal static string MessageFileShouldBeSaved {
            get {
                return ResourceManager.GetString("MessageFileShouldBeSaved", resourceCulture);
            }
        }

        internal static string MyDocs {
            get {
                return ResourceManager.GetString("MyDocs", resourceCulture);
            }
        }

        internal static string Never {
            get {
                return ResourceManager.GetString("Never", resourceCulture);
            }
        }

        internal static string RVCEvents {
            get {
                return ResourceManager.GetString("RVCEvents", resourceCulture);
            }
        }

        internal static string RemConfFileDescription {
            get {
                return ResourceManager.GetString("RemConfFileDescription", resourceCulture);
            }
        }

        internal static string RemConfFileExtension {
            get {
                return ResourceManager.GetString("RemConfFileExtension", resourceCulture);
            }
        }

        internal static string SignallingEventsGroup {
            get {
                return ResourceManager.GetString("SignallingEventsGroup", resourceCulture);
            }
        }

        internal static string SiteUnknown {
            get {
                return ResourceManager.GetString("SiteUnknown", resourceCulture);
            }
        }

        internal static string UTCTime {
            get {
                return ResourceManager.GetString("UTCTime", resourceCulture);
            }
        }

        internal static string UnknownGroupName {
            get {
                return ResourceManager.GetString("UnknownGroupName", resourceCulture);
            }
        }

        internal static string Unspecified {
            get {
                return ResourceManager.GetString("Unspecified", resourceCulture);
            }
        }

        internal static string VersionShort {
            get {
                return ResourceManager.GetString("VersionShort", resourceCulture);
            }
        }

        internal static string ViewNameProperties {
            get {
                return ResourceManager.GetString("ViewNameProperties", resourceCulture);
            }
        }

        internal static string VoltScannerConfigFileDescription {
            get {
                return ResourceManager.GetString("VoltScannerConfigFileDescription", resourceCulture);
            }
        }

        internal static string VoltScannerConfigFileExtension {
            get {
                return ResourceManager.GetString("VoltScannerConfigFileExtension", resourceCulture);
            }
        }

        internal static string VoltageEvents {
            get {
                return ResourceManager.GetString("VoltageEvents", resourceCulture);
            }
        }

        internal static string WebSupportInfo {
            get {
                return ResourceManager.GetString("WebSupportInfo", resourceCulture);
            }
        }

        internal static string XAxisEN50160 {
            get {
                return ResourceManager.GetString("XAxisEN50160", resourceCulture);
            }
        }

        internal static string XAxisHarmonics {
            get {
                return ResourceManager.GetString("XAxisHarmonics", resourceCulture);
            }
        }

        internal static string XAxisTrend {
            get {
                return ResourceManager.GetString("XAxisTrend", resourceCulture);
            }
        }

        internal static string XAxisWaveformUnit {
            get {
                return ResourceManager.GetString("XAxisWaveformUnit", resourceCulture);
            }
        }

        internal static string XmlFiles {
            get {
                return ResourceManager.GetString("XmlFiles", resourceCulture);
            }
        }
    }
}
