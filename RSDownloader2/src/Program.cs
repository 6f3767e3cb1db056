using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Edapi.Downloading;
using Edapi.Downloading.Segmenting;
using Edapi.Managers;
using Edapi.Pluging;
using Edapi.Security;
using RSDownloader2.Config;
using RSDownloader2.Forms;
using RSDownloader2.Localization;
using RSDownloader2.Pluging;
using RSDownloader2.Rapidshare;
using RSDownloader2.Tracing;

namespace RSDownloader2
{
    /// <summary>
    /// Starts the downloader. It keeps its files beside itself: configuration.xml, queue.xml, log.txt,
    /// and the folders languages and plugins.
    /// </summary>
    public static class Program
    {
        #region Fields
        private static Configuration _currentConfiguration;
        private static StandardDownloadManager _downloadManager;
        private static RapidshareConnection _rapidshareConnection;
        #endregion Fields

        #region Properties
        /// <summary>
        /// The folder of the program, where it keeps its files.
        /// </summary>
        public static string AppFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
        public static string ConfigFile
        {
            get { return Path.Combine(AppFolder, "configuration.xml"); }
        }
        public static string QueueFile
        {
            get { return Path.Combine(AppFolder, "queue.xml"); }
        }
        public static Configuration CurrentConfiguration
        {
            get { return _currentConfiguration; }
            set { _currentConfiguration = value; }
        }
        public static StandardDownloadManager DownloadManager
        {
            get { return _downloadManager; }
            set { _downloadManager = value; }
        }
        public static RapidshareConnection RapidshareConnection
        {
            get { return _rapidshareConnection; }
            set { _rapidshareConnection = value; }
        }
        #endregion Properties

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Start();
            Application.Run(MakeMainWindow());
            Stop();
        }

        /// <summary>
        /// Makes the main window and puts it in the plug-in context's forms under its name.
        /// </summary>
        public static FrmMain MakeMainWindow()
        {
            FrmMain main = new FrmMain();
            PluginProcessor.Context.ApplicationForms.Add(main.Name, main);
            return main;
        }

        /// <summary>
        /// Sets the program going, up to the main window.
        /// </summary>
        public static void Start()
        {
            Trace.Listeners.Add(new TimeTrace(Path.Combine(AppFolder, "log.txt")));
            Trace.WriteLine("Starting.");
            // Enough connections for the most threads Settings allows (25), each in its segments, and
            // the login and a link check beside them; every request through a proxy counts against it.
            ServicePointManager.DefaultConnectionLimit = 25 * SegmentedDownload.SegmentCount + 2;
            CurrentConfiguration = Configuration.LoadConfiguration(ConfigFile);

            LocalizingForm.LocMan = new LocalizationManager();
            LocalizingForm.LocMan.LoadLanguage(Path.Combine("languages", CurrentConfiguration.Language));
            new KryptonManager(new System.ComponentModel.Container()).GlobalPalette = CurrentConfiguration.CurrentTheme.Palette;

            DownloadManager = new StandardDownloadManager(CurrentConfiguration.ThreadCount);
            if (!CurrentConfiguration.AutoLogin)
            {
                new FrmSettings(0).ShowDialog();
            }

            if (CurrentConfiguration.EnableProxy)
            {
                ProxyServerModifier proxy = new ProxyServerModifier(CurrentConfiguration.ProxyHost, CurrentConfiguration.ProxyPort,
                    CurrentConfiguration.ProxyUsername, CurrentConfiguration.ProxyPassword);
                AbstractDownload._requestModifiers.Add(proxy);
                TransferMatcher.Proxy = proxy.Proxy;
            }

            RapidshareConnection = new RapidshareConnection(AbstractDownload._requestModifiers);
            TransferFactory.Instance.Matchers.Add(RapidshareConnection.Matcher);
            RapidshareConnection.Login();

            PluginProcessor.Context = new RSDApplicationContext(DownloadManager, TransferFactory.Instance);
            CurrentConfiguration.EnabledPlugins = PluginProcessor.Instance.LoadPlugins(Path.Combine(AppFolder, "plugins"),
                CurrentConfiguration.EnabledPlugins);

            new StateSaver(QueueFile).GetLinks();
        }

        /// <summary>
        /// Saves the queue and the configuration.
        /// </summary>
        public static void Stop()
        {
            new StateSaver(QueueFile).SaveLinks();
            Configuration.SaveConfiguration(CurrentConfiguration, ConfigFile);
            Trace.WriteLine("Stopped.");
        }
    }
}
