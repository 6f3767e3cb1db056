/*
 * Runs the client with the example SegmentedPlugin.dll copied from the repository's build output
 * into the plugins folder under the app folder. It checks how plug-ins are found, enabled, loaded
 * and used. A plug-in counts as active when the shared TransferFactory returns a SegmentedDownload
 * for an .iso URL, which PicksSegmented checks. The folder is created again for each test and
 * deleted in Dispose before the base class clears plug-ins and extra matchers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Edapi.Downloading;
using Edapi.Downloading.Segmenting;
using Edapi.Pluging;
using RSDownloader2;
using RSDownloader2.Config;
using RSDownloader2.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client with the README's example plug-in in its plugins folder.
    /// </summary>
    public class PluginTests : ClientTests
    {
        private readonly string _plugins = Path.Combine(Program.AppFolder, "plugins");

        public PluginTests()
        {
            Directory.CreateDirectory(_plugins);
            // Overwrite is true, so a copy left from an earlier test does not make File.Copy
            // throw.
            File.Copy(Path.Combine(RepositoryRoot, "examples", "SegmentedPlugin", "bin", "Debug", "net48", "SegmentedPlugin.dll"),
                Path.Combine(_plugins, "SegmentedPlugin.dll"), true);
        }

        public override void Dispose()
        {
            Directory.Delete(_plugins, true);
            base.Dispose();
        }

        private bool PicksSegmented()
        {
            return TransferFactory.Instance.MakeTransfer(Folder, "http://host/disk.iso") is SegmentedDownload;
        }

        [Fact]
        public void NewPluginIsListedOffAndEnabledOrDisabledInSettings()
        {
            StartProgram(null);
            // A plug-in seen for the first time is recorded in the configuration as disabled, so
            // its matcher is not registered yet.
            Assert.False(Program.CurrentConfiguration.EnabledPlugins["SegmentedPlugin.dll"]);
            Assert.False(PicksSegmented());
            FrmSettings settings = new FrmSettings(4);
            settings.Show();
            ListView plugins = Field<ListView>(settings, "lstPlugins");
            // The list may fill only after messages are processed, so Pump runs the loop until the
            // single item appears.
            Pump(() => plugins.Items.Count == 1);
            ListViewItem item = plugins.Items[0];
            Assert.Equal(new[] { "Segmented .iso downloads", "1.0" }, new[] { item.SubItems[1].Text, item.SubItems[2].Text });
            Assert.False(item.Checked);

            plugins.Items[0].Checked = true;
            // Saving with the item checked registers the plug-in's matcher at once and writes the
            // enabled flag to the configuration file; unchecking and saving removes the matcher
            // again.
            ClickAnswering(Field<KryptonButton>(settings, "btnSave").PerformClick, null);
            Assert.True(PicksSegmented());
            Configuration saved = Configuration.LoadConfiguration(Program.ConfigFile);
            Assert.True(saved.EnabledPlugins["SegmentedPlugin.dll"]);
            plugins.Items[0].Checked = false;
            ClickAnswering(Field<KryptonButton>(settings, "btnSave").PerformClick, null);
            Assert.False(PicksSegmented());

            // Loading straight from the saved map, where the plug-in is still enabled, registers
            // the matcher without the settings form.
            PluginProcessor.Instance.LoadPlugins(_plugins, saved.EnabledPlugins);
            Assert.True(PicksSegmented());
            plugins.Items[0].Selected = true;
            Assert.Equal(new[] { "Segmented .iso downloads" },
                ClickAnswering(() => Call(settings, "LstPluginsMouseDoubleClick", plugins, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)), null));
        }

        [Fact]
        public void FileThatIsNoPluginIsLoggedAndSkipped()
        {
            // A text file with a .dll name cannot be loaded as an assembly.
            File.WriteAllText(Path.Combine(_plugins, "broken.dll"), "not an assembly");
            StartProgram(c => c.EnabledPlugins["SegmentedPlugin.dll"] = true);
            Assert.Equal("SegmentedPlugin.dll", PluginProcessor.Instance.Plugins.Single().FileName);
            Assert.True(PicksSegmented());
            // The broken file is still listed in the configuration, as disabled, and the load
            // error with its full path goes to log.txt.
            Assert.False(Program.CurrentConfiguration.EnabledPlugins["broken.dll"]);
            Assert.Contains("Error loading plugin assembly '" + Path.Combine(_plugins, "broken.dll"), File.ReadAllText(Path.Combine(Program.AppFolder, "log.txt")));
        }

        [Fact]
        public void ContextGivesVariablesQueuesAndForms()
        {
            StartProgram(c => { c.UserID = "alice"; c.Password = "secret"; c.ShutDownCommand = "poweroff"; });
            PluginContext context = PluginProcessor.Context;
            // Values come back in the order of the name array; names not set in setup give the
            // configuration's defaults, and Tag gives an empty string.
            Assert.Equal(new[] { "alice", "secret", "downloadlink", "accountid=", "poweroff", "-h now", "" },
                new[] { "UserID", "Password", "DownloadAvailableString", "LoginSuccesString", "ShutDownCommand", "ShutDownArgs", "Tag" }.Select(context.GetVar));

            context.SetVar("UserID", "bob");
            // SetVar writes through to the saved configuration file, not only to memory.
            Assert.Equal("bob", Configuration.LoadConfiguration(Program.ConfigFile).UserID);
            context.MatchAndQueue(Folder, "http://host/file.bin");
            // The new download may still be in AddQueue or already in Links, so both are searched;
            // exactly one HttpResumeableDownload must exist.
            Assert.IsType<HttpResumeableDownload>(Program.DownloadManager.AddQueue.Concat(Program.DownloadManager.Links).Single());
            FrmMain main = Program.MakeMainWindow();
            // An open form is found by the name FrmMain; an unknown name gives null.
            Assert.Same(main, context.GetForm("FrmMain"));
            Assert.Null(context.GetForm("FrmNothing"));
        }
    }
}
