/*
 * Holds the downloader's settings and reads and writes them as XML with DataContractSerializer.
 * Only [DataMember] properties are written. SaveConfiguration overwrites the file.
 * LoadConfiguration returns a fresh default instance when the file is missing or can't be read.
 * The theme list is static and shared by every instance and is never saved; ThemeID picks an entry
 * from it, and CurrentTheme falls back to the first entry for an out-of-range ID. PathFavorite is
 * a saved title, path and colour, and Theme pairs a name with a Krypton palette.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Drawing;
using ComponentFactory.Krypton.Toolkit;

namespace RSDownloader2.Config
{
    /// <summary>
    /// The settings of the downloader, kept as a plain XML file.
    /// </summary>
    [DataContract]
    public class Configuration
    {
        #region Fields
        /// <summary>
        /// Built once per process and shared by every Configuration. ThemeID indexes this order (0
        /// System, 1 Blue, 2 Silver), so reordering the entries changes which theme a saved ThemeID
        /// selects.
        /// </summary>
        private static readonly List<Theme> _themes = new List<Theme>
        {
            new Theme("System", new KryptonPalette(SystemColors.Control, SystemColors.ControlText)),
            new Theme("Blue", new KryptonPalette(Color.FromArgb(191, 219, 255), Color.FromArgb(21, 66, 139))),
            new Theme("Silver", new KryptonPalette(Color.FromArgb(208, 212, 221), Color.Black))
        };

        /// <summary>
        /// The initializers give a new Configuration its defaults. DataContractSerializer runs
        /// neither constructors nor field initializers when reading, so a member missing from a
        /// saved file comes back as null, 0 or false, not as these values.
        /// </summary>
        private string _destination = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        private string _userID = "";
        private string _password = "";
        private bool _autoLogin = false;
        /// <summary>
        /// Program.Start passes this count to the StandardDownloadManager constructor, so a change
        /// takes effect only at the next start.
        /// </summary>
        private int _threadCount = 2;
        private string _language = "English.xml";
        private int _themeID = 0;
        private bool _enableProxy = false;
        private string _proxyHost = "";
        private int _proxyPort = 8080;
        private string _proxyUsername = "";
        private string _proxyPassword = "";
        private List<PathFavorite> _favoritePaths = new List<PathFavorite>();
        /// <summary>
        /// Program.Start hands this map to the plug-in loader and stores the map it returns back
        /// here before saving.
        /// </summary>
        private Dictionary<string, bool> _enabledPlugins = new Dictionary<string, bool>();
        private string _downloadAvailableString = "downloadlink";
        /// <summary>
        /// Login counts as successful only if the answer contains this text as a substring and also
        /// has a cookie entry.
        /// </summary>
        private string _loginSuccesString = "accountid=";
        private string _shutDownCommand = "shutdown";
        private string _shutDownArgs = "-h now";
        private object _tag = null;
        #endregion Fields

        #region Properties
        [DataMember]
        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }
        [DataMember]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [DataMember]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        [DataMember]
        public bool AutoLogin
        {
            get { return _autoLogin; }
            set { _autoLogin = value; }
        }
        [DataMember]
        public int ThreadCount
        {
            get { return _threadCount; }
            set { _threadCount = value; }
        }
        /// <summary>
        /// The file name of the language in the languages folder.
        /// </summary>
        [DataMember]
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }
        /// <summary>
        /// The themes to choose from; they are not saved.
        /// </summary>
        public List<Theme> Themes
        {
            get { return _themes; }
        }
        /// <summary>
        /// The index of the chosen theme in Themes.
        /// </summary>
        [DataMember]
        public int ThemeID
        {
            get { return _themeID; }
            set { _themeID = value; }
        }
        public Theme CurrentTheme
        {
            // An ID outside the list falls back to index 0. With three themes, ThemeID 5 or -1
            // gives System, while 2 gives Silver.
            get { return _themes[(_themeID >= 0 && _themeID < _themes.Count) ? _themeID : 0]; }
        }
        [DataMember]
        public bool EnableProxy
        {
            get { return _enableProxy; }
            set { _enableProxy = value; }
        }
        [DataMember]
        public string ProxyHost
        {
            get { return _proxyHost; }
            set { _proxyHost = value; }
        }
        [DataMember]
        public int ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }
        [DataMember]
        public string ProxyUsername
        {
            get { return _proxyUsername; }
            set { _proxyUsername = value; }
        }
        [DataMember]
        public string ProxyPassword
        {
            get { return _proxyPassword; }
            set { _proxyPassword = value; }
        }
        [DataMember]
        public List<PathFavorite> FavoritePaths
        {
            get { return _favoritePaths; }
            set { _favoritePaths = value; }
        }
        /// <summary>
        /// Plug-in file names, and whether each is enabled.
        /// </summary>
        [DataMember]
        public Dictionary<string, bool> EnabledPlugins
        {
            get { return _enabledPlugins; }
            set { _enabledPlugins = value; }
        }
        /// <summary>
        /// Text that a link's page holds when its file can be downloaded.
        /// </summary>
        [DataMember]
        public string DownloadAvailableString
        {
            get { return _downloadAvailableString; }
            set { _downloadAvailableString = value; }
        }
        /// <summary>
        /// Text that the answer to a successful login holds.
        /// </summary>
        [DataMember]
        public string LoginSuccesString
        {
            get { return _loginSuccesString; }
            set { _loginSuccesString = value; }
        }
        [DataMember]
        public string ShutDownCommand
        {
            get { return _shutDownCommand; }
            set { _shutDownCommand = value; }
        }
        [DataMember]
        public string ShutDownArgs
        {
            get { return _shutDownArgs; }
            set { _shutDownArgs = value; }
        }
        /// <summary>
        /// Free value for the plug-ins.
        /// </summary>
        [DataMember]
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        #endregion Properties

        #region Methods
        public static void SaveConfiguration(Configuration configuration, string fileName)
        {
            // FileMode.Create makes the file or truncates an existing one before writing.
            // Exceptions are not caught here and reach the caller.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                // Writes only the [DataMember] properties. Themes and CurrentTheme are not
                // written; ThemeID alone records the choice.
                new DataContractSerializer(typeof(Configuration)).WriteObject(stream, configuration);
            }
        }

        /// <summary>
        /// Reads the configuration from the file; defaults when there is none or it can't be read.
        /// </summary>
        public static Configuration LoadConfiguration(string fileName)
        {
            try
            {
                // A missing file is not an error: it skips straight to the defaults without
                // writing a trace line.
                if (File.Exists(fileName))
                {
                    using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        // Returning inside the using block still closes the stream before the
                        // caller receives the object.
                        return (Configuration)new DataContractSerializer(typeof(Configuration)).ReadObject(stream);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as malformed XML or a file that can't be opened, is logged and
                // swallowed, so the caller gets defaults instead of an exception.
                Trace.WriteLine("Couldn't read the configuration, using defaults.@" + e);
            }
            return new Configuration();
        }
        #endregion Methods
    }

    /// <summary>
    /// A named download folder (a category), with the colour of the downloads queued to it.
    /// </summary>
    [DataContract]
    public class PathFavorite
    {
        private string _title;
        private string _path;
        /// <summary>
        /// Empty means no colour of its own. A download queued with an empty colour is drawn in the
        /// list's colour for its state.
        /// </summary>
        private string _itemColorHtml = "";

        /// <summary>
        /// Leaves Title and Path null until they are set.
        /// </summary>
        public PathFavorite()
        {
        }

        public PathFavorite(string title, string path)
        {
            _title = title;
            _path = path;
        }

        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        [DataMember]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        [DataMember]
        public string ItemColorHtml
        {
            get { return _itemColorHtml; }
            set { _itemColorHtml = value; }
        }
        /// <summary>
        /// The favourite itself, as the value of a bound combo box.
        /// </summary>
        public PathFavorite Me
        {
            get { return this; }
        }
    }

    /// <summary>
    /// A named palette for the forms.
    /// </summary>
    public class Theme
    {
        /// <summary>
        /// Both fields are set only in the constructor, so a Theme never changes after it is made.
        /// </summary>
        private readonly string _name;
        private readonly IPalette _palette;

        public Theme(string name, IPalette palette)
        {
            _name = name;
            _palette = palette;
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
        }
        public IPalette Palette
        {
            get { return _palette; }
        }
        public Theme Me
        {
            // Returns the theme itself, like PathFavorite.Me.
            get { return this; }
        }
    }
}
