using System.Reflection;
using System.Resources;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting
{
    using System.Globalization;

    /// <summary>
    ///     ReportRes Manager for Reports - based on the ResourceManager.
    /// </summary>
    public abstract class GlobalizationManager : IStiGlobalizationManager, IStiGlobalizationManagerList
    {
        #region Fields (1) 

        private readonly ResourceManager _nativeManager;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        ///     Gets or sets the culture.
        /// </summary>
        /// <value>
        ///     The culture.
        /// </value>
        public CultureInfo Culture { get; set; }

        #endregion Properties 

        #region Public Methods (1) 

        /// <summary>
        /// Names of the text resources offered to the report engine.
        /// </summary>
        public abstract string[] GetTextGlobalizedNames();

        public abstract string[] GetImageGlobalizedNames();

        /// <summary>
        ///     Gets the localized string for the name being passed.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>The string for the name being passed.</returns>
        /// <example>You can pass the name of the object and gets the value depending on a current culture.</example>
        public string GetString(string name)
        {
            // Culture is read on every call, so changing it later affects later lookups. A null
            // Culture makes ResourceManager use the current UI culture, and an unknown name
            // returns null.
            return _nativeManager.GetString(name, Culture);
        }

        public object GetObject(string name)
        {
            return _nativeManager.GetObject(name, Culture);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="GlobalizationManager" /> class.
        /// </summary>
        /// <param name="basename">The basename.</param>
        /// <param name="culture">The culture.</param>
        public GlobalizationManager(string basename, CultureInfo culture)
        {
            // Resources are always looked up in the assembly that contains this class, even for
            // subclasses declared in other assemblies, so every basename must be embedded here.
            _nativeManager = new ResourceManager(basename, Assembly.GetExecutingAssembly());
            Culture = culture;
        }

        #endregion Public Methods 
    }
}
