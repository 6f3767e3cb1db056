using System;
using System.Collections.Generic;

using Edapi;
using Edapi.Managers;
using Edapi.Downloading;
using Edapi.Pluging;

using RSDownloader2.Config;
using System.Diagnostics;

namespace RSDownloader2.Pluging
{
    /// <summary>
    /// Contains the application variables. These are vars unique to the downloader itself, like a password.
    /// The Tag variable will be provided by the PluginManager once a Domain is logged on to.
    /// </summary>
    public class RSDApplicationContext : PluginContext
    {
        #region Constructor

        /// <summary>
        /// Creates a new RSDApplicationContext instance.
        /// </summary>
        /// <param name="transferManager">An instance of the AbstractDownloadmanager.</param>
        /// <param name="transferFactory">An instace of the TransferManager</param>
        public RSDApplicationContext(AbstractDownloadManager transferManager, TransferFactory transferFactory)
        {
            // Both references are kept before LoadVariables runs, and the variables are read from
            // Program.CurrentConfiguration, so that configuration must already exist when a
            // context is created.
            TransferManagement = transferManager;
            TransferFactory = transferFactory;
            LoadVariables();
        }

        #endregion Constructor


        #region Methods

        /// <summary>
        /// Creates the application variables dictionary
        /// </summary>
        public void LoadVariables()
        {
            // A new dictionary is built on each call, so values set earlier through SetVar and not
            // yet saved are dropped. Add throws on a duplicate key, so each key may appear only
            // once.
            ApplicationVars = new Dictionary<string, string>();
            ApplicationVars.Add("DownloadAvailableString", Program.CurrentConfiguration.DownloadAvailableString);
            ApplicationVars.Add("LoginSuccesString", Program.CurrentConfiguration.LoginSuccesString);
            ApplicationVars.Add("Password", Program.CurrentConfiguration.Password);
            ApplicationVars.Add("ShutDownArgs", Program.CurrentConfiguration.ShutDownArgs);
            ApplicationVars.Add("ShutDownCommand", Program.CurrentConfiguration.ShutDownCommand);
            ApplicationVars.Add("UserID", Program.CurrentConfiguration.UserID);
            // A null Tag becomes an empty string, so plugins never read null for this key.
            ApplicationVars.Add("Tag", (Program.CurrentConfiguration.Tag == null) ? "" : Program.CurrentConfiguration.Tag.ToString());
        }

        /// <summary>
        /// Saves the application variables in the Program's CurrentConfiguration object.
        /// This doesn't really save the configuration object to file.
        /// </summary>
        public void SaveVariables()
        {
            // The keys are read with the indexer, so a key removed from the dictionary throws
            // KeyNotFoundException. It is caught below, and assignments made before the missing
            // key stay in the configuration.
            if (ApplicationVars != null)
            {
                try
                {
                    Program.CurrentConfiguration.DownloadAvailableString = ApplicationVars["DownloadAvailableString"];
                    Program.CurrentConfiguration.LoginSuccesString = ApplicationVars["LoginSuccesString"];
                    Program.CurrentConfiguration.Password = ApplicationVars["Password"];
                    Program.CurrentConfiguration.ShutDownArgs = ApplicationVars["ShutDownArgs"];
                    Program.CurrentConfiguration.ShutDownCommand = ApplicationVars["ShutDownCommand"];
                    Program.CurrentConfiguration.UserID = ApplicationVars["UserID"];
                    // Tag goes back as a string even if it was loaded from some other type through
                    // ToString.
                    Program.CurrentConfiguration.Tag = ApplicationVars["Tag"];
                }
                catch (Exception ex)
                {
                    Trace.Write("Error saving application variables... @" + ex);
                }
            }
        }
        #endregion Methods

        #region From PluginContext
        /// <summary>
        /// Gets the value associated with the key from the Dictionary<string,string> type ApplicationVars.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override string GetVar(string key)
        {
            string value = null;

            // A missing key leaves value null, so callers get null instead of an exception.
            ApplicationVars.TryGetValue(key, out value);

            return value;
        }


        /// <summary>
        /// Sets the value to the key from the Dictionary<string,string> type ApplicationVars. Saves
        /// the application variables and writes the configuration to file.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public override void SetVar(string key, string value)
        {
            // Any key is accepted here, but only the seven keys copied in SaveVariables reach the
            // configuration. Other keys stay in memory only.
            ApplicationVars[key] = value;
            SaveVariables();
            // Every call writes the configuration file, so setting several values in a row saves
            // the file once for each value.
            Configuration.SaveConfiguration(Program.CurrentConfiguration, Program.ConfigFile);
        }

        #endregion From PluginContext

    }
}
