namespace Elsalix.PowerView.Reporting.IEEE519.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class IEEE519Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IEEE519Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Elsalix.PowerView.Reporting.IEEE519.Resources.IEEE519Resources", typeof(IEEE519Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AddiEqui
        {
            get
            {
                return ResourceManager.GetString("AddiEqui", resourceCulture);
            }
        }

        internal static string Address
        {
            get
            {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }

        internal static string BusVolt
        {
            get
            {
                return ResourceManager.GetString("BusVolt", resourceCulture);
            }
        }

        internal static string BusVoltage
        {
            get
            {
                return ResourceManager.GetString("BusVoltage", resourceCulture);
            }
        }

        internal static string Client
        {
            get
            {
                return ResourceManager.GetString("Client", resourceCulture);
            }
        }

        internal static string ClientLogo
        {
            get
            {
                return ResourceManager.GetString("ClientLogo", resourceCulture);
            }
        }

        internal static string Company
        {
            get
            {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }

        internal static string Company1Phone
        {
            get
            {
                return ResourceManager.GetString("Company1Phone", resourceCulture);
            }
        }

        internal static string Company2Phone
        {
            get
            {
                return ResourceManager.GetString("Company2Phone", resourceCulture);
            }
        }

        internal static string CompanyLogo
        {
            get
            {
                return ResourceManager.GetString("CompanyLogo", resourceCulture);
            }
        }

        internal static string Connection
        {
            get
            {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }

        internal static string CurrClam
        {
            get
            {
                return ResourceManager.GetString("CurrClam", resourceCulture);
            }
        }

        internal static string CurrentHarmAndTdd95
        {
            get
            {
                return ResourceManager.GetString("CurrentHarmAndTdd95", resourceCulture);
            }
        }

        internal static string CurrentHarmAndTdd99
        {
            get
            {
                return ResourceManager.GetString("CurrentHarmAndTdd99", resourceCulture);
            }
        }

        internal static string CurrHarm
        {
            get
            {
                return ResourceManager.GetString("CurrHarm", resourceCulture);
            }
        }

        internal static string CurrHarmLimit
        {
            get
            {
                return ResourceManager.GetString("CurrHarmLimit", resourceCulture);
            }
        }

        internal static string CurrHarmMeasuredQuantity
        {
            get
            {
                return ResourceManager.GetString("CurrHarmMeasuredQuantity", resourceCulture);
            }
        }

        internal static string CurrHarmTddTitle
        {
            get
            {
                return ResourceManager.GetString("CurrHarmTddTitle", resourceCulture);
            }
        }

        internal static string CurrTDD
        {
            get
            {
                return ResourceManager.GetString("CurrTDD", resourceCulture);
            }
        }

        internal static string CurrTddLimit
        {
            get
            {
                return ResourceManager.GetString("CurrTddLimit", resourceCulture);
            }
        }

        internal static string Duration
        {
            get
            {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        internal static string EffeMeasPeri
        {
            get
            {
                return ResourceManager.GetString("EffeMeasPeri", resourceCulture);
            }
        }

        internal static string Email
        {
            get
            {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        internal static string Failed
        {
            get
            {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }

        internal static string FirmVers
        {
            get
            {
                return ResourceManager.GetString("FirmVers", resourceCulture);
            }
        }

        internal static string FlagData
        {
            get
            {
                return ResourceManager.GetString("FlagData", resourceCulture);
            }
        }

        internal static string Frequency
        {
            get
            {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }

        internal static string General
        {
            get
            {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }

        internal static string IEEE519CompSumm
        {
            get
            {
                return ResourceManager.GetString("IEEE519CompSumm", resourceCulture);
            }
        }

        internal static string IEEE519Limi
        {
            get
            {
                return ResourceManager.GetString("IEEE519Limi", resourceCulture);
            }
        }

        internal static string IEEE519Repo
        {
            get
            {
                return ResourceManager.GetString("IEEE519Repo", resourceCulture);
            }
        }

        internal static string IncFlagData
        {
            get
            {
                return ResourceManager.GetString("IncFlagData", resourceCulture);
            }
        }

        internal static string Include_in_report
        {
            get
            {
                return ResourceManager.GetString("Include_in_report", resourceCulture);
            }
        }

        internal static string IncludeInterrupt
        {
            get
            {
                return ResourceManager.GetString("IncludeInterrupt", resourceCulture);
            }
        }

        internal static string InstMode
        {
            get
            {
                return ResourceManager.GetString("InstMode", resourceCulture);
            }
        }

        internal static string InstName
        {
            get
            {
                return ResourceManager.GetString("InstName", resourceCulture);
            }
        }

        internal static string Instrument
        {
            get
            {
                return ResourceManager.GetString("Instrument", resourceCulture);
            }
        }

        internal static string Interval
        {
            get
            {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }

        internal static string IscDivIl
        {
            get
            {
                return ResourceManager.GetString("IscDivIl", resourceCulture);
            }
        }

        internal static string Manufacturer
        {
            get
            {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }

        internal static string MaxDemandLoadCurr
        {
            get
            {
                return ResourceManager.GetString("MaxDemandLoadCurr", resourceCulture);
            }
        }

        internal static string MaxiDemaLoadCurr
        {
            get
            {
                return ResourceManager.GetString("MaxiDemaLoadCurr", resourceCulture);
            }
        }

        internal static string MAxiShorCircCurr
        {
            get
            {
                return ResourceManager.GetString("MAxiShorCircCurr", resourceCulture);
            }
        }

        internal static string Measurement
        {
            get
            {
                return ResourceManager.GetString("Measurement", resourceCulture);
            }
        }

        internal static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string Objective
        {
            get
            {
                return ResourceManager.GetString("Objective", resourceCulture);
            }
        }

        internal static string OperName
        {
            get
            {
                return ResourceManager.GetString("OperName", resourceCulture);
            }
        }

        internal static string Pass
        {
            get
            {
                return ResourceManager.GetString("Pass", resourceCulture);
            }
        }

        internal static string Phone
        {
            get
            {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }

        internal static string SeriNumb
        {
            get
            {
                return ResourceManager.GetString("SeriNumb", resourceCulture);
            }
        }

        internal static string SiteDesc
        {
            get
            {
                return ResourceManager.GetString("SiteDesc", resourceCulture);
            }
        }

        internal static string StarTime
        {
            get
            {
                return ResourceManager.GetString("StarTime", resourceCulture);
            }
        }

        internal static string StopTime
        {
            get
            {
                return ResourceManager.GetString("StopTime", resourceCulture);
            }
        }

        internal static string TrafoCapac
        {
            get
            {
                return ResourceManager.GetString("TrafoCapac", resourceCulture);
            }
        }

        internal static string TrafoImpedancePerc
        {
            get
            {
                return ResourceManager.GetString("TrafoImpedancePerc", resourceCulture);
            }
        }

        internal static string TranCapa
        {
            get
            {
                return ResourceManager.GetString("TranCapa", resourceCulture);
            }
        }

        internal static string TranImpr
        {
            get
            {
                return ResourceManager.GetString("TranImpr", resourceCulture);
            }
        }

        internal static string TransformerData
        {
            get
            {
                return ResourceManager.GetString("TransformerData", resourceCulture);
            }
        }

        internal static string UBus
        {
            get
            {
                return ResourceManager.GetString("UBus", resourceCulture);
            }
        }

        internal static string VoltageHarmAndThd
        {
            get
            {
                return ResourceManager.GetString("VoltageHarmAndThd", resourceCulture);
            }
        }

        internal static string VoltHarm
        {
            get
            {
                return ResourceManager.GetString("VoltHarm", resourceCulture);
            }
        }

        internal static string VoltHarmLimit
        {
            get
            {
                return ResourceManager.GetString("VoltHarmLimit", resourceCulture);
            }
        }

        internal static string VoltHarmMeasuredQuantity
        {
            get
            {
                return ResourceManager.GetString("VoltHarmMeasuredQuantity", resourceCulture);
            }
        }

        internal static string VoltHarmThdTitle
        {
            get
            {
                return ResourceManager.GetString("VoltHarmThdTitle", resourceCulture);
            }
        }

        internal static string VoltTHD
        {
            get
            {
                return ResourceManager.GetString("VoltTHD", resourceCulture);
            }
        }

        internal static string VoltThdLimit
        {
            get
            {
                return ResourceManager.GetString("VoltThdLimit", resourceCulture);
            }
        }
    }
}
