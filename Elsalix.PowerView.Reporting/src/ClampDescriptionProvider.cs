using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.V3;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting
{
    public class ClampDescriptionProvider
    {
	    private readonly PQRecordProperties _properties;

	    public ClampDescriptionProvider(PQRecordProperties properties)
	    {
		    _properties = properties;
	    }

	    public string GetDescription()
	    {
		    string clampInfo = _properties.ActualInstrumentUsed.Family == Family.Pv
			    ? GetClampInfoPv(_properties.ActualSettingsUsed)
			    : GetClampInfoPQ(_properties.ActualSettingsUsed);

	        // Puts each closing "), " group on its own line: "A (x), B (y)" becomes "A (x)," then
	        // "B (y)".
	        clampInfo = clampInfo.Replace("), ", string.Format("),{0}", Environment.NewLine));

		    return clampInfo;
	    }

		private static string GetClampInfoPv(PQRecordSetting sett)
		{
			return new PowerMasterClampDataDescriptionProvider().GetDescription(sett.PowerMasterClampData[1]);
		}

		private static string GetClampInfoPQ(PQRecordSetting sett)
		{
			string xyzChannels = null;

			PQClampData clampData = null;
			// for LN and LL clamps, phase number is not important, we need chanel type (VRange is the same for 3 channels)
			int phase = 1;
			while (clampData == null && phase < 4) clampData = sett.GetClampDataByPhaseNumber(phase++);
			if (clampData != null)
			{
				xyzChannels = Localization.GetClampData(clampData);
			}

			// 4th clamp is for N conductor (for 3P4W systems)
			PQClampData cd4 = sett.GetClampDataByPhaseNumber(0);
			if (cd4 != null)
			{  // positionof N clamp is zero for 3P4W system
				if (xyzChannels != null)
					xyzChannels += Localization.GetClampData(cd4);
				else
					xyzChannels = Localization.GetClampData(cd4);
			}
			
			// When neither clamp is present, the localized "not available" text is shown.
			var clampInfoString = (xyzChannels ?? Localization.NotAvailable);

			return clampInfoString;
		}
    }
}
