/*
 * Runs the client against a python3 script from the repository that acts as the file host on a
 * free loopback port. The client's proxy settings point at that port, so its requests for the
 * host's URLs reach the script. Each test gets a new temp folder of hosted files and a new script
 * process, and Dispose kills the process before removing the folder. StartClient sets the account,
 * the proxy and a single download thread before StartProgram writes the configuration and starts
 * the client. The tests cover login, link checking, saving links, downloading with pause and
 * resume, and an upload taken from the saved queue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Edapi.Downloading;
using Edapi.Enums;
using Edapi.Security;
using RSDownloader2;
using RSDownloader2.Config;
using RSDownloader2.Controls;
using RSDownloader2.Forms;
using RSDownloader2.Rapidshare;
using RSDownloader2.Rapidshare.Enums;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client against the Rapidshare stand-in (stubs/Rapidshare), reached as its proxy.
    /// </summary>
    public class RapidshareTests : ClientTests
    {
        /// <summary>
        /// A GUID suffix keeps the folders of separate test instances apart.
        /// </summary>
        private readonly string _files = Path.Combine(Path.GetTempPath(), "rsd-host-" + Guid.NewGuid().ToString("N"));
        private readonly int _port;
        private readonly Process _standIn;

        public RapidshareTests()
        {
            Directory.CreateDirectory(_files);
            // Binding to port 0 lets the system pick a free port, which is read and released for
            // the script to use.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            _port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The script gets its port, the folder of hosted files and the account credentials
            // that StartClient uses; UseShellExecute is false so python3 is started directly.
            _standIn = Process.Start(new ProcessStartInfo("python3", string.Join(" ", Path.Combine(RepositoryRoot, "stubs", "Rapidshare", "rapidshare.py"),
                _port, _files, "alice", "secret", "400")) { UseShellExecute = false });
            // Polls until a TCP connection to the port succeeds, meaning the script is listening;
            // a refused connection throws SocketException and is tried again.
            WaitFor(() => { try { new TcpClient("127.0.0.1", _port).Close(); return true; } catch (SocketException) { return false; } });
        }

        public override void Dispose()
        {
            // Killed and awaited before the folder is deleted, so the script no longer uses its
            // files.
            _standIn.Kill();
            _standIn.WaitForExit();
            Directory.Delete(_files, true);
            base.Dispose();
        }

        private byte[] Host(string name, int size)
        {
            byte[] data = TestServer.MakeFile(size);
            File.WriteAllBytes(Path.Combine(_files, name), data);
            return data;
        }

        /// <summary>
        /// Only the password varies, so a test can start with a wrong one.
        /// </summary>
        private void StartClient(string password, params RapidshareLink[] queue)
        {
            StartProgram(c =>
            {
                c.UserID = "alice";
                c.Password = password;
                c.EnableProxy = true;
                c.ProxyHost = "127.0.0.1";
                c.ProxyPort = _port;
                // One thread, so downloads run one at a time, which
                // DownloadsWithCookieOneAtATimeAndResumes checks.
                c.ThreadCount = 1;
            }, queue);
        }

        [Fact]
        public void LoginWithTheRightAccountOnly()
        {
            StartClient("wrong");
            // A wrong password leaves the connection FAILED right after start.
            Assert.Equal(RapidshareConnectionState.FAILED, Program.RapidshareConnection.State);
            FrmAddLinks addLinks = new FrmAddLinks();
            addLinks.Show();
            // The private GrabLinks is reached through Call, which matches it by the argument
            // types string and bool.
            Call(addLinks, "GrabLinks", "http://rapidshare.com/files/1/a.rar", false);
            KryptonButton download = Field<KryptonButton>(addLinks, "btnAdd");
            // While not connected, Add shows a single dialog captioned Error.
            Assert.Equal(new[] { "Error" }, ClickAnswering(download.PerformClick, null));

            Program.CurrentConfiguration.Password = "secret";
            Program.RapidshareConnection.Login();
            Assert.Equal(RapidshareConnectionState.CONNECTED, Program.RapidshareConnection.State);
            // After connecting, exactly one HeaderModifier is in the shared modifier list.
            Assert.Single(AbstractDownload._requestModifiers.OfType<HeaderModifier>());
            // Now Add opens no dialog, and the link ends up in AddQueue or Links.
            Assert.Empty(ClickAnswering(download.PerformClick, null));
            Assert.Single(Program.DownloadManager.AddQueue.Concat(Program.DownloadManager.Links));
        }

        [Fact]
        public void CheckLinksMarksWorkingAndBrokenAndSaveLeavesBrokenOut()
        {
            // Only song.mp3 is hosted; gone.zip has no file, so it must check as broken.
            Host("song.mp3", 70000);
            StartClient("secret");
            FrmAddLinks addLinks = new FrmAddLinks();
            addLinks.Show();
            Call(addLinks, "GrabLinks", "http://rapidshare.com/files/1/song.mp3\nhttp://rapidshare.com/files/2/gone.zip", false);
            KryptonButton check = Field<KryptonButton>(addLinks, "btnCheckLinks");
            check.PerformClick();
            // The check runs in the background: the button is disabled at once and enabled again
            // when it ends, which Pump waits for.
            Assert.False(check.Enabled);
            Pump(() => check.Enabled);

            ListView links = Field<ListView>(addLinks, "lstLinks");
            // Size text appears in the third column only after results reach the list.
            Pump(() => links.Items.Cast<ListViewItem>().Any(i => i.SubItems[2].Text != ""));
            RapidshareLinkListViewItem song = links.Items.Cast<RapidshareLinkListViewItem>().Single(i => i.Url.EndsWith("song.mp3"));
            RapidshareLinkListViewItem gone = links.Items.Cast<RapidshareLinkListViewItem>().Single(i => i.Url.EndsWith("gone.zip"));
            // 70000 bytes is shown as 68.4 KB: 70000 / 1024 = 68.36, rounded to one decimal.
            Assert.Equal(new object[] { true, true, 70000L, "68.4 KB" }, new object[] { song.Checked, song.RapidshareLink.IsWorking, song.RapidshareLink.Size, song.SubItems[2].Text });
            Assert.Equal(new object[] { false, false }, new object[] { gone.Checked, gone.RapidshareLink.IsWorking });
            Assert.Equal(100, Field<ToolStripProgressBar>(addLinks, "pgbCheckProgress").Value);
            string saved = Path.Combine(Folder, "links.txt");
            // The save dialog is answered with the path; only the checked, working link is
            // written, followed by a newline.
            ClickAnswering(Field<ToolStripButton>(addLinks, "btnSave").PerformClick, dialog => ChooseFile(dialog, saved));
            Assert.Equal("http://rapidshare.com/files/1/song.mp3" + Environment.NewLine, File.ReadAllText(saved));

            // The links stay while a check goes through them.
            RapidshareLinkBatch batch = Field<RapidshareLinkBatch>(addLinks, "_batch");
            // PerformChecking returns while the check is still running, so the removal below
            // happens during the check.
            batch.PerformChecking();
            batch.RemoveLink("gone.zip");
            WaitFor(() => !batch.Checking);
            Assert.Equal(2, batch.Links.Count);
        }

        [Fact]
        public void DownloadsWithCookieOneAtATimeAndResumes()
        {
            byte[] movie = Host("movie.rar", 200000);
            byte[] song = Host("song.mp3", 70000);
            StartClient("secret");
            int maxRunning = 0;
            Program.DownloadManager.DownloadStateChanged += delegate
            {
                // With ThreadCount = 1 the peak must stay 1.
                maxRunning = Math.Max(maxRunning, Program.DownloadManager.Links.Count(d => d.CurrentState == DownloadState.Downloading));
            };
            FrmAddLinks addLinks = new FrmAddLinks();
            addLinks.Show();
            // The movie link ends in .html, yet the saved file is named movie.rar, as
            // DownloadFilename shows below.
            Call(addLinks, "GrabLinks", "http://rapidshare.com/files/1/movie.rar.html\nhttp://rapidshare.com/files/2/song.mp3", false);
            Field<KryptonTextBox>(addLinks, "txtPassword").Text = "unpack";
            Field<KryptonButton>(addLinks, "btnAdd").PerformClick();
            // The password typed in the form is written to passwords.txt in the destination folder
            // when the links are added.
            Assert.Equal("unpack" + Environment.NewLine, File.ReadAllText(Path.Combine(Folder, "passwords.txt")));

            // Once either download passes 30000 bytes the movie is paused and started again; its
            // final file must still match byte for byte.
            WaitFor(() => Program.DownloadManager.Links.Any(d => d.CurrentSize > 30000));
            AbstractDownload first = Program.DownloadManager.Links.Single(d => d.DownloadFilename == "movie.rar");
            Program.DownloadManager.PauzeDownload(first.UID);
            Program.DownloadManager.StartDownload(first.UID);
            WaitFor(() => Program.DownloadManager.Links.All(d => d.CurrentState == DownloadState.Finished));
            Assert.Equal(1, maxRunning);
            Assert.Equal(movie, File.ReadAllBytes(Path.Combine(Folder, "movie.rar")));
            Assert.Equal(song, File.ReadAllBytes(Path.Combine(Folder, "song.mp3")));
        }

        [Fact]
        public void UploadInTheSavedQueueIsSentAtStart()
        {
            string report = Path.Combine(Folder, "report.pdf");
            File.WriteAllBytes(report, TestServer.MakeFile(90000));
            // A link built from a local file and marked Upload goes into the saved queue, so the
            // client sends it at start.
            RapidshareLink upload = new RapidshareLink(report, Folder);
            upload.Upload = true;
            StartClient("secret", upload);

            WaitFor(() => Program.DownloadManager.Links.Any(d => d.CurrentState == DownloadState.Finished));
            Assert.True(Program.DownloadManager.Links.Single().Upload);
            Assert.Equal(File.ReadAllBytes(report), File.ReadAllBytes(Path.Combine(_files, "report.pdf")));
            // The log must contain the upload line with a numeric file id in the returned link.
            Assert.Matches(@";Uploaded report\.pdf to http://rapidshare\.com/files/\d+/report\.pdf", File.ReadAllText(Path.Combine(Program.AppFolder, "log.txt")));
            // Uploads are not counted in TotalQuota, so it stays 0.
            Assert.Equal(0, Program.DownloadManager.TotalQuota);
        }
    }
}
