/*
 * Maps each conversion step value to a short, localized status text for display, looked up by
 * resource key.
 */
using System.Text;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    public static class StepInfo
    {
        public static string GetStepInfo(ConvertStepInfo step)
        {
            switch (step)
            {
                case ConvertStepInfo.CONVERT: return Localization.GetString("GetStepInfoCONVERTING");
                case ConvertStepInfo.ANALIZE: return Localization.GetString("GetStepInfoANALIZING");
                case ConvertStepInfo.NORMALIZE: return Localization.GetString("GetStepInfoNORMALIZING");
                case ConvertStepInfo.READ: return Localization.GetString("GetStepInfoREADING");
                case ConvertStepInfo.DOWNLOAD: return Localization.GetString("GetStepInfoDOWNLOADING");
                // The finished step reads the shared "Finished" key, unlike the other steps' keys,
                // which begin with GetStepInfo.
                case ConvertStepInfo.FINISH: return Localization.GetString("Finished");
                // Any step value not listed, including an integer cast to the enum, gets an empty
                // string instead of an exception.
                default: return "";
            }
        }
    }
}
