/*
 * Drives the client's main, settings and add-links windows against a local test server, checking
 * what the lists show and what lands in the queue and configuration files. Each test starts the
 * program through the ClientTests helpers, usually with a configuration tweak and some queued
 * links. It then reaches private controls by name with Field and private handlers with Call. Pump
 * is handed a condition on the UI or the download manager before each check. Dialogs raised by a
 * click are handled through ClickAnswering, whose results the tests compare against expected
 * texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using ComponentFactory.Krypton.Toolkit;
using Edapi.Downloading;
using Edapi.Enums;
using RSDownloader2;
using RSDownloader2.Config;
using RSDownloader2.Controls;
using RSDownloader2.Forms;
using RSDownloader2.Rapidshare;
using RSDownloader2.Rapidshare.Enums;
using Xunit;

namespace Tests
{
    public class ClientJobTests : ClientTests
    {
        /// <summary>
        /// Tests call this only after StartProgram, so the new main window finds the program's
        /// queue and configuration already in place.
        /// </summary>
        private FrmMain ShowMain()
        {
            FrmMain main = new FrmMain();
            main.Show();
            return main;
        }

        [Fact]
        public void StartShowsTheSavedQueueAndLogs()
        {
            // The link is given to StartProgram rather than added through the window, so the row
            // must come from the saved queue.
            Serve("/start.bin", 5000);
            StartProgram(null, new RapidshareLink(Server.Url("/start.bin"), Folder));
            FrmMain main = ShowMain();

            DownloadListView list = Field<DownloadListView>(main, "lstDownloads");
            // SubItems[3] is the state column; the wait ends once the one row reads Finished.
            Pump(() => list.Items.Count == 1 && list.Items[0].SubItems[3].Text == "Finished");
            Assert.Equal("start.bin", list.Items[0].Text);
            Assert.Equal(list.FinishedColor, list.Items[0].BackColor);
            string log = File.ReadAllText(Path.Combine(Program.AppFolder, "log.txt"));
            // Multiline lets ^ match at any line start, so the Starting. entry may sit on any
            // line, after two space-free fields and a semicolon.
            Assert.Matches(new Regex(@"^\S+ \S+;Starting\.", RegexOptions.Multiline), log);
        }

        [Fact]
        public void QueueIsSavedAndMainWindowPausesStartsAndCancels()
        {
            // A chunk delay keeps the 150001-byte transfers running long enough for pause and
            // cancel to act mid-transfer.
            Server.ChunkDelay = 20;
            byte[] data = Serve("/big.bin", 150001);
            Serve("/other.bin", 150001);
            StartProgram(c => c.ThreadCount = 3, new RapidshareLink(Server.Url("/big.bin"), Folder),
                new RapidshareLink(Server.Url("/other.bin"), Folder), new RapidshareLink(Server.Url("/missing.bin"), Folder));
            // MaxTries is set to 0 before the window opens; the wait below accepts a Failed row,
            // which missing.bin, never served, can reach.
            AbstractDownload.MaxTries = 0;
            FrmMain main = ShowMain();
            DownloadListView list = Field<DownloadListView>(main, "lstDownloads");
            // Each row must pass 20000 bytes or have failed, so pause and cancel hit transfers
            // already in progress.
            Pump(() => list.Items.Count == 3 && list.Items.Cast<DownloadListViewItem>().All(i => i.Download.CurrentSize > 20000 || i.Download.CurrentState == DownloadState.Failed));
            DownloadListViewItem big = list.Items.Cast<DownloadListViewItem>().Single(i => i.Text == "big.bin");
            DownloadListViewItem other = list.Items.Cast<DownloadListViewItem>().Single(i => i.Text == "other.bin");

            // Selection decides which row each toolbar button acts on; one row is deselected
            // before the next is selected so each click touches a single row.
            big.Selected = true;
            Field<ToolStripButton>(main, "btnPause").PerformClick();
            Pump(() => big.SubItems[3].Text == "Paused" && big.BackColor == list.PauzedColor);
            big.Selected = false;
            other.Selected = true;
            Field<ToolStripButton>(main, "btnCancel").PerformClick();
            Pump(() => other.BackColor == list.StoppedColor && other.SubItems[3].Text == "Stopped");
            other.Selected = false;
            big.Selected = true;
            Field<ToolStripButton>(main, "btnStart").PerformClick();
            Pump(() => big.SubItems[3].Text == "Finished" && big.BackColor == list.FinishedColor);
            // After the resume the file on disk must match the served bytes exactly.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "big.bin")));
            Assert.Equal(list.FailedColor, list.Items.Cast<DownloadListViewItem>().Single(i => i.Text == "missing.bin").BackColor);

            // Once the window closes and the program stops, Single shows the queue file holds only
            // missing.bin: the finished big.bin and the stopped other.bin are not saved.
            main.Close();
            Program.Stop();
            using (FileStream stream = File.OpenRead(Program.QueueFile))
            {
                SerializableRapidshareLinkList saved = (SerializableRapidshareLinkList)new XmlSerializer(typeof(SerializableRapidshareLinkList)).Deserialize(stream);
                Assert.Equal(Server.Url("/missing.bin"), saved.Single().Url);
                Assert.Equal(Folder, saved.Single().Destination);
            }
        }

        [Fact]
        public void ThreeThreadsTransferAtOnce()
        {
            Server.ChunkDelay = 20;
            RapidshareLink[] links = new[] { "/a.bin", "/b.bin", "/c.bin" }.Select(path =>
            {
                Serve(path, 300000);
                return new RapidshareLink(Server.Url(path), Folder);
            }).ToArray();
            StartProgram(c => c.ThreadCount = 3, links);

            // All three must be Downloading with bytes received at the same moment, which needs
            // ThreadCount 3 to run them in parallel.
            Pump(() => Program.DownloadManager.Links.Count(d => d.CurrentState == DownloadState.Downloading && d.CurrentSize > 0) == 3);
        }

        [Fact]
        public void PauseLeavesAFinishedRowSoTheThreadLimitHolds()
        {
            Serve("/done.bin", 5000);
            StartProgram(c => c.ThreadCount = 1, new RapidshareLink(Server.Url("/done.bin"), Folder));
            FrmMain main = ShowMain();
            DownloadListView list = Field<DownloadListView>(main, "lstDownloads");
            Pump(() => list.Items.Count == 1 && list.Items[0].SubItems[3].Text == "Finished");

            // Pause then Start on the already finished row, then two more links are added while
            // ThreadCount is 1.
            list.Items[0].Selected = true;
            Field<ToolStripButton>(main, "btnPause").PerformClick();
            Field<ToolStripButton>(main, "btnStart").PerformClick();
            Server.ChunkDelay = 20;
            foreach (string path in new[] { "/x.bin", "/y.bin" })
            {
                Serve(path, 150001);
                RapidshareConnection.AddLink(new RapidshareLink(Server.Url(path), Folder));
            }
            // most records the largest number seen Downloading at once until all three links are
            // Finished, and must stay at the limit of 1.
            int most = 0;
            Pump(() =>
            {
                most = Math.Max(most, Program.DownloadManager.Links.Count(d => d.CurrentState == DownloadState.Downloading));
                return Program.DownloadManager.Links.Count(d => d.CurrentState == DownloadState.Finished) == 3;
            });
            Assert.Equal(1, most);
        }

        [Fact]
        public void SettingsOpenWithTheThemeInForceAndKeepIt()
        {
            // ThemeID 1 must appear selected in the styles combo as the theme named Blue.
            StartProgram(c => c.ThemeID = 1);
            FrmSettings settings = new FrmSettings(1);
            settings.Show();
            Pump(() => settings.Visible);
            KryptonComboBox themes = Field<KryptonComboBox>(settings, "cmbStyles");
            Assert.Equal("Blue", ((Theme)themes.SelectedValue).Name);

            // Saving with no dialog handler must keep ThemeID 1 in the file and leave the combo's
            // text unchanged.
            ClickAnswering(Field<KryptonButton>(settings, "btnSave").PerformClick, null);
            Assert.Equal(1, Configuration.LoadConfiguration(Program.ConfigFile).ThemeID);
            Assert.Equal("Blue", themes.Text);
        }

        [Fact]
        public void SettingsShowSaveAndApply()
        {
            // Writing Deutsch.xml into the languages folder adds a second language; the finally
            // block deletes it again.
            File.WriteAllText(Path.Combine(Program.AppFolder, "languages", "Deutsch.xml"),
                "<language><text key=\"FrmAddLinks__text\">Links hinzuf\u00fcgen</text></language>");
            try
            {
                StartProgram(c => { c.UserID = "alice"; c.ProxyHost = "127.0.0.1"; c.ProxyPort = 3128; });
                FrmSettings settings = new FrmSettings(1);
                settings.Show();
                Pump(() => settings.Visible);
                Assert.Equal("alice", Field<KryptonTextBox>(settings, "txtUserID").Text);
                Assert.Equal("3128", Field<KryptonTextBox>(settings, "txtProxyPort").Text);
                KryptonComboBox languages = Field<KryptonComboBox>(settings, "cmbLanguage");
                Assert.Equal(new[] { "Deutsch", "English" }, languages.Items.Cast<string>().OrderBy(l => l));

                KryptonTextBox threads = Field<KryptonTextBox>(settings, "nudThreads");
                // With 25 typed, the more button gives 1 and the fewer button gives 25 again, so
                // the count wraps between those ends.
                threads.Text = "25";
                ClickSpec(threads, Field<ButtonSpecAny>(settings, "btnMoreThreads"));
                Assert.Equal("1", threads.Text);
                ClickSpec(threads, Field<ButtonSpecAny>(settings, "btnFewerThreads"));
                Assert.Equal("25", threads.Text);
                languages.SelectedItem = "Deutsch";
                KryptonComboBox themes = Field<KryptonComboBox>(settings, "cmbStyles");
                // Choosing a theme recolours the open settings form from that theme's palette
                // before anything is saved.
                themes.SelectedIndex = 2;
                Assert.Equal(Program.CurrentConfiguration.Themes[2].Palette.BackColor, settings.BackColor);

                Assert.Contains("Save succeeded.", ClickAnswering(Field<KryptonButton>(settings, "btnSave").PerformClick, null));
                Configuration saved = Configuration.LoadConfiguration(Program.ConfigFile);
                // Language is stored as the file name Deutsch.xml, beside ThreadCount 25, ThemeID
                // 2 and the proxy host.
                Assert.Equal(new object[] { 25, "Deutsch.xml", 2, "127.0.0.1" }, new object[] { saved.ThreadCount, saved.Language, saved.ThemeID, saved.ProxyHost });
                // The download manager's thread limit takes the saved count without a restart.
                Assert.Equal(25, Program.DownloadManager.MaxThreads);
                FrmAddLinks addLinks = new FrmAddLinks();
                addLinks.Show();
                // A window opened after saving must show the German title from Deutsch.xml.
                Pump(() => addLinks.Text == "Links hinzuf\u00fcgen");
                Field<KryptonButton>(settings, "btnClose").PerformClick();
                Assert.False(settings.Visible);
            }
            finally
            {
                File.Delete(Path.Combine(Program.AppFolder, "languages", "Deutsch.xml"));
            }
        }

        [Fact]
        public void CategoryIsAddedGivenAPathAndRemoved()
        {
            StartProgram(null);
            FrmSettings settings = new FrmSettings(2);
            settings.Show();
            Pump(() => settings.Visible);
            KryptonComboBox paths = Field<KryptonComboBox>(settings, "cmbPaths");
            KryptonTextBox path = Field<KryptonTextBox>(settings, "txtPath");

            // The first dialog gets Music typed and its first button clicked, after which the new
            // category is the selected one.
            ClickAnswering(() => ClickSpec(paths, Field<ButtonSpecAny>(settings, "btnAddCategory")), dialog =>
            {
                dialog.Controls.OfType<KryptonTextBox>().Single().Text = "Music";
                dialog.Controls.OfType<KryptonButton>().First().PerformClick();
            });
            Assert.Equal("Music", ((PathFavorite)paths.SelectedValue).Title);
            path.Text = Folder;
            // TxtPathLeave is called directly; leaving the path box must store the path in the
            // config file.
            Call(settings, "TxtPathLeave", path, EventArgs.Empty);
            Assert.Equal(Folder, Configuration.LoadConfiguration(Program.ConfigFile).FavoritePaths.Single().Path);

            // The second dialog is answered with its last button, after which one favorite path is
            // still configured.
            ClickAnswering(() => ClickSpec(paths, Field<ButtonSpecAny>(settings, "btnAddCategory")), dialog =>
                dialog.Controls.OfType<KryptonButton>().Last().PerformClick());
            Assert.Single(Program.CurrentConfiguration.FavoritePaths);
            // Removing the selected category must leave the saved file with no favorite paths.
            ClickSpec(paths, Field<ButtonSpecAny>(settings, "btnRemoveCategory"));
            Assert.Empty(Configuration.LoadConfiguration(Program.ConfigFile).FavoritePaths);
        }

        [Fact]
        public void AddLinksGrabsRemovesAndQueuesToCategory()
        {
            PathFavorite music = new PathFavorite("Music", Folder);
            music.ItemColorHtml = "#FFA500";
            StartProgram(c => c.FavoritePaths.Add(music));
            FrmAddLinks addLinks = new FrmAddLinks();
            addLinks.Show();
            Pump(() => addLinks.Visible);
            ListView links = Field<ListView>(addLinks, "lstLinks");

            // The clipboard holds one rapidshare link and one other link; rapidshare-only grabbing
            // keeps just the first, grab-all takes both.
            Clipboard.SetText("get http://rapidshare.com/files/1/a.rar\nand http://example.com/b.zip");
            Field<ToolStripMenuItem>(addLinks, "rapidshareOnlyToolStripMenuItem").PerformClick();
            Assert.Equal(new[] { "http://rapidshare.com/files/1/a.rar" }, links.Items.Cast<RapidshareLinkListViewItem>().Select(i => i.Url));
            Field<ToolStripMenuItem>(addLinks, "grabAllLinks").PerformClick();
            Assert.Equal(2, links.Items.Count);
            // Ctrl+A selects every row and Delete removes them, leaving the list empty.
            Call(addLinks, "lstLinks_KeyDown", links, new KeyEventArgs(Keys.Control | Keys.A));
            Call(addLinks, "lstLinks_KeyDown", links, new KeyEventArgs(Keys.Delete));
            Assert.Empty(links.Items);
            string page = Path.Combine(Folder, "page.html");
            File.WriteAllText(page, "<a href=\"http://rapidshare.com/files/2/c.rar\">c</a> <a href=\"http://example.com/d.zip\">d</a>");
            // Loading the HTML page keeps only its rapidshare href.
            ClickAnswering(Field<ToolStripButton>(addLinks, "btnLoad").PerformClick, dialog => ChooseFile(dialog, page));
            Assert.Equal(new[] { "http://rapidshare.com/files/2/c.rar" }, links.Items.Cast<RapidshareLinkListViewItem>().Select(i => i.Url));

            KryptonButton download = Field<KryptonButton>(addLinks, "btnAdd");
            // Before the connection is CONNECTED the add is refused with Error; once connected, a
            // destination folder that does not exist gives Error!.
            Assert.Equal(new[] { "Error" }, ClickAnswering(download.PerformClick, null));
            Program.RapidshareConnection.State = RapidshareConnectionState.CONNECTED;
            KryptonTextBox destination = Field<KryptonTextBox>(addLinks, "txtDestination");
            destination.Text = Path.Combine(Folder, "nowhere");
            Assert.Equal(new[] { "Error!" }, ClickAnswering(download.PerformClick, null));
            ContextMenuStrip categories = Field<ContextMenuStrip>(addLinks, "ctmFavoritePaths");
            // Mono's own edit menu would show instead, and wait for a click.
            Assert.Null(typeof(Control).GetField("context_menu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(destination));
            // A raw window message sent through the private WndProc, with lParam packing x 5 in
            // the low 16 bits and y 5 in the high, must open the categories menu.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(destination,
                new object[] { Message.Create(destination.Handle, 0x0205, IntPtr.Zero, (IntPtr)(5 << 16 | 5)) });
            Pump(() => categories.Visible);
            // The first category item fills the destination box with that category's folder,
            // Folder here.
            categories.Items[0].PerformClick();
            Assert.Equal(Folder, destination.Text);
            download.PerformClick();

            // The download may still wait in AddQueue or already be in Links, so both are
            // searched; it must keep the category's colour.
            AbstractDownload queued = Program.DownloadManager.AddQueue.Concat(Program.DownloadManager.Links).Single();
            Assert.Equal("http://rapidshare.com/files/2/c.rar", queued.DownloadUrl);
            Assert.Equal("#FFA500", queued.ItemColorHtml);
        }
    }
}
