/*
 * Keeps one process-wide settings object of a derived type T, read from and written to an XML file
 * through a cached XmlSerializer. Load replaces Current with the file's contents, or with a fresh
 * default when the file is missing or unreadable. It writes the file back in those fallback cases
 * and when the stored Version differs. Save writes Current to the path recorded in its
 * SettingsFileName, so Load or an explicit path should come first.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{
    public abstract class SettingsHelper<T> where T : SettingsHelper<T>, new()
    {

        /// <summary>
        /// DefaultFileName is called before the derived constructor body runs, so its override must
        /// not rely on state set there.
        /// </summary>
        protected SettingsHelper()
        {
            SettingsFileName = DefaultFileName;
        }

        public abstract string Version { get; set; }
        public abstract string DefaultFileName { get; }

        [XmlIgnore]
        public string SettingsFileName { get; set; }
        public DateTime DateCreated { get; set; } = DateTime.Now;

        /// <summary>
        /// Each access builds a new instance, so callers get an independent object holding the
        /// derived defaults.
        /// </summary>
        public static T Default => new T();

        public static T Current { get; private set; } = new T();

        public static T Load()
        {
            Load(Default.DefaultFileName);
            return Current;
        }
        public static void Load(string configFileName)
        {
            var settings = Default;

            if (File.Exists(configFileName))
            {
                try
                {
                    var serializer = XmlSerializerCache<T>.GetInstance();
                    using (TextReader textReader = new StreamReader(configFileName))
                    {
                        settings = (T)serializer.Deserialize(textReader);
                        textReader.Close();
                        textReader.Dispose();

                        // On the first Load, Current is still the instance created at startup, so
                        // the stored version is compared with the default one. A mismatch keeps
                        // the loaded values but stamps the default version and rewrites the file.
                        if(settings.Version != Current.Version)
                        {
                            Current = settings;
                            Current.Version = Default.Version;
                            Save(configFileName);
                        } 
                        else
                        {
                            Log.WriteLine(typeof(T).Name, " Settings loaded successfully");
                            Current = settings;
                        }

                        Current.SettingsFileName = configFileName;
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including a malformed file or a failed save above, falls back
                    // to defaults and overwrites the file.
                    Log.WriteException(typeof(T).Name, e);
                    if (e.InnerException != null)
                    {
                        Log.WriteException(typeof(T).Name, " Inner exception: ", e.InnerException);
                    }
                    
                    Current = Default;
                    Current.SettingsFileName = configFileName;

                    Save(configFileName);                    
                }
            }
            else
            {
                Log.WriteLine(typeof(T).Name, " Settings file not found");
                Current = Default;

                Save(configFileName);
            }

            Current.SettingsFileName = configFileName;
        }

        public static void Save(string configFileName)
        {
            SaveSettings(Current, configFileName);
        }

        /// <summary>
        /// Writes the given instance, then records the path on Current rather than on that
        /// instance.
        /// </summary>
        public static void SaveSettings(T settings, string configFileName)
        {
            var xmlSerializer = XmlSerializerCache<T>.GetInstance();
            using (TextWriter textWriter = new StreamWriter(configFileName))
            {
                xmlSerializer.Serialize(textWriter, settings);
            }

            Current.SettingsFileName = configFileName;
            Log.WriteLine(typeof(T).Name, " New settings file created at " + configFileName);

        }

        public static void Save()
        {
            Save(Current.SettingsFileName);
        }

    }
}
