using System.Linq;
using System.Text;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Localized error container.
    /// </summary>
    public class LocalizedErrorInfo
    {
        #region Properties
        /// <summary>
        /// Gets description of the error
        /// </summary>
        public string Description
        {
            get;
        }

        /// <summary>
        /// Gets troubleshooting message
        /// </summary>
        public string TroubleshootingMsg
        {
            get;
        }

        /// <summary>
        /// Gets additional info - for example identifier of setup
        /// </summary>
        public string AdditionalInfo
        {
            get;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedErrorInfo"/> class.
        /// </summary>
        /// <param name="description">Description of the error.</param>
        /// <param name="troubleshooting">Troubleshooting message.</param>
        /// <param name="additionalInfo">Additional info; for example, setup identifier.</param>
        public LocalizedErrorInfo(string description, string troubleshooting, string additionalInfo)
        {
            Description = description;
            TroubleshootingMsg = troubleshooting;
            AdditionalInfo = additionalInfo;
        }
        #endregion

        /// <summary>
        /// Converts the value of this instance to a string.
        /// </summary>
        /// <returns>Converted value as string.</returns>
        public override string ToString()
        {
            // Null parts are skipped, so an instance with all three parts null gives an empty
            // string; an empty string is still appended.
            StringBuilder sb = new StringBuilder();

            if (Description != null)
            {
                sb.Append(Description);
                // A line break is added after the description, so the next part starts on its own
                // line even when it is the last part.
                sb.Append("\n");
            }

            if (TroubleshootingMsg != null)
            {
                sb.Append(TroubleshootingMsg);
                sb.Append("\n");
            }

            // Additional info goes last with no trailing line break, prefixed by the localized
            // label, e.g. "label: setup 4".
            if (AdditionalInfo != null)
            {
                sb.Append(Localization.AdditionalInfo);
                sb.Append(": ");
                sb.Append(AdditionalInfo);
            }

            return sb.ToString();
        }
    }
}
