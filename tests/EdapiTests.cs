/*
 * Exercises the download library directly against the test server. It covers the manager's
 * queueing, thread limit, retries, pause, resume, cancel and switch, the resumable HTTP download's
 * range requests, and segmented downloads. It also checks request modifiers such as headers and
 * proxies, the transfer factory's choice of matcher, and the Segment and list-status helpers. Each
 * test serves bytes through Serve or Server.Files, then polls with WaitFor, because downloads
 * finish on other threads. Server.Requests holds raw request text and is usually read under its
 * lock. The assembly attribute turns off parallel runs, since the tests share statics such as
 * TransferFactory.Instance and AbstractDownload._requestModifiers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Edapi.Downloading;
using Edapi.Downloading.EventArgs;
using Edapi.Downloading.Segmenting;
using Edapi.Enums;
using Edapi.Managers;
using Edapi.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class EdapiTests : TestBase
    {
        /// <summary>
        /// Counts recorded requests naming path that carry a Range header; the tests read it as the
        /// number of resumed requests, because a start from byte 0 sends none.
        /// </summary>
        private int RangeRequests(string path)
        {
            lock (Server.Requests) return Server.Requests.Count(r => r.Contains(path) && r.Contains("Range: bytes="));
        }

        [Fact]
        public void ManagerRunsQueueWithinMaxThreadsAndCountsQuota()
        {
            // The delay keeps downloads running long enough to overlap, so with two threads and
            // four files the sampled peak can reach 2.
            Server.ChunkDelay = 5;
            StandardDownloadManager manager = new StandardDownloadManager(2);
            int queued = 0, percentages = 0, maxRunning = 0, queueEmpty = 0;
            manager.DownloadQueued += delegate { queued++; };
            manager.DownloadPercentageChanged += delegate { percentages++; };
            manager.QueueEmpty += delegate { queueEmpty++; };
            manager.DownloadStateChanged += delegate
            {
                // Sampled on every state change; the assertion below expects the peak to be
                // exactly 2, the manager's thread limit.
                maxRunning = Math.Max(maxRunning, manager.Links.Count(d => d.CurrentState == DownloadState.Downloading));
            };
            List<AbstractDownload> downloads = new List<AbstractDownload>();
            for (int i = 0; i < 4; i++)
            {
                Serve("/f" + i + ".bin", 60000);
                downloads.Add(TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/f" + i + ".bin")));
            }
            // Marked as upload, so its bytes are left out of TotalQuota: the expected total is 3 ×
            // 60000 = 180000 for the other three files.
            downloads[3].Upload = true;
            downloads.ForEach(manager.QueueDownload);

            WaitFor(() => downloads.All(d => d.CurrentState == DownloadState.Finished));
            Assert.Equal(4, queued);
            Assert.Equal(2, maxRunning);
            Assert.True(percentages > 4);
            // QueueEmpty is waited for on its own because it can be raised after the last download
            // reports Finished.
            WaitFor(() => queueEmpty > 0);
            Assert.Equal(3 * 60000L, manager.TotalQuota);
            for (int i = 0; i < 4; i++)
                Assert.Equal(Server.Files["/f" + i + ".bin"], File.ReadAllBytes(Path.Combine(Folder, "f" + i + ".bin")));

            // Queued and cancelled on this thread while the watcher flushes: each arrives once.
            StandardDownloadManager busy = new StandardDownloadManager(1);
            // With a 1 ms watcher delay, flushes are frequent, so each queue and cancel call on
            // this thread races against one.
            busy.EnableWatching = false;
            busy.DownloadListWatcherThreadDelay = 1;
            int flushed = 0, cancelled = 0;
            busy.DownloadQueued += delegate { flushed++; };
            for (int i = 0; i < 20000; i++)
            {
                busy.QueueDownload(new DummyDownload("http://host/d" + i, Folder));
                // Every tenth iteration cancels the first entry in Links, if there is one, and
                // counts it; 20000 queued minus those cancels must remain, so no download is lost
                // or counted twice.
                if (i % 10 == 0)
                    foreach (AbstractDownload d in busy.Links.Take(1)) { busy.CancelDownload(d.UID); cancelled++; }
            }
            WaitFor(() => flushed == 20000);
            Assert.Equal(20000 - cancelled, busy.Links.Count);
        }

        [Fact]
        public void ManagerRetriesFailedDownloadUpToMaxTries()
        {
            StandardDownloadManager manager = new StandardDownloadManager(1);
            // Tries = 2 means three attempts in all, the first plus two retries; hence
            // download.Tries == 3 and three requests for the missing file.
            manager.Tries = 2;
            // RetryDelay is static; 10 ms keeps the retries quick.
            AbstractDownload.RetryDelay = 10;
            AbstractDownload download = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/missing.bin"));
            manager.QueueDownload(download);

            WaitFor(() => download.Tries == 3 && download.CurrentState == DownloadState.Failed);
            // Waits past the last retry to show that no fourth attempt follows and the state stays
            // Failed.
            Thread.Sleep(500);
            Assert.Equal(DownloadState.Failed, download.CurrentState);
            lock (Server.Requests) Assert.Equal(3, Server.Requests.Count(r => r.Contains("/missing.bin")));
        }

        [Fact]
        public void ManagerPausesResumesCancelsAndSwitches()
        {
            Server.ChunkDelay = 20;
            byte[] data = Serve("/big.bin", 150001);
            Serve("/other.bin", 150001);
            StandardDownloadManager manager = new StandardDownloadManager(2);
            AbstractDownload download = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/big.bin"));
            AbstractDownload other = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/other.bin"));
            manager.QueueDownload(download);
            manager.QueueDownload(other);
            // Both must be running and the first must be past 20000 bytes, so a pause later leaves
            // a partial file to resume.
            WaitFor(() => download.CurrentSize > 20000 && other.CurrentSize > 0);

            // Switch swaps the two entries, putting other first in Links.
            manager.Switch(download, other);
            Assert.Same(other, manager.Links[0]);
            // Cancelling a running download leaves it Stopped and removes it from Links.
            manager.CancelDownload(other.UID);
            Assert.Equal(DownloadState.Stopped, other.CurrentState);
            Assert.DoesNotContain(other, manager.Links);

            manager.PauzeDownload(download.UID);
            Assert.Equal(DownloadState.Paused, download.CurrentState);
            // Half a second lets data already in flight settle before the size is sampled; the
            // size must then stay unchanged for another 300 ms.
            Thread.Sleep(500);
            long pausedAt = download.CurrentSize;
            Thread.Sleep(300);
            Assert.Equal(pausedAt, download.CurrentSize);
            manager.StartDownload(download.UID);
            WaitFor(() => download.CurrentState == DownloadState.Finished);
            // The resume sends exactly one ranged request; the first start sent none.
            Assert.Equal(1, RangeRequests("/big.bin"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "big.bin")));
        }

        [Fact]
        public void ResumableDownloadFromFactoryGoesOnWithRange()
        {
            Server.ChunkDelay = 20;
            byte[] data = Serve("/resume.bin", 150001);
            AbstractDownload download = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/resume.bin"));
            // For a plain http URL the factory builds the resumable type.
            Assert.IsType<HttpResumeableDownload>(download);

            download.Start();
            WaitFor(() => download.CurrentSize > 20000);
            download.Pause();
            Thread.Sleep(500);
            // Pausing alone sends no request; the single ranged request appears only after the
            // second Start.
            Assert.Equal(0, RangeRequests("/resume.bin"));
            download.Start();
            WaitFor(() => download.CurrentState == DownloadState.Finished);
            Assert.Equal(1, RangeRequests("/resume.bin"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "resume.bin")));

            // A server that ignores the range sends the whole file, which is written from the start.
            Server.IgnoreRange = true;
            Server.Files["/whole.bin"] = data;
            // The 20000 existing bytes make the download ask for a range; the result must equal
            // data exactly, without those bytes appearing twice.
            File.WriteAllBytes(Path.Combine(Folder, "whole.bin"), data.Take(20000).ToArray());
            AbstractDownload whole = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/whole.bin"));
            whole.Start();
            WaitFor(() => whole.CurrentState == DownloadState.Finished);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "whole.bin")));

            // A part over 2 GB is asked for from its own end.
            using (FileStream part = File.Create(Path.Combine(Folder, "huge.bin"))) part.SetLength(2147483658L);
            AbstractDownload huge = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/huge.bin"));
            huge.Start();
            WaitFor(() => huge.CurrentState == DownloadState.Failed);
            Assert.Contains("Range: bytes=2147483658-", Server.Requests.Single(r => r.Contains("huge.bin")));

            // A connection that closes early fails the download, and a start goes on from there.
            Server.IgnoreRange = false;
            Server.ResetAfter = 20000;
            Server.Files["/cut.bin"] = data;
            AbstractDownload cut = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/cut.bin"));
            cut.Start();
            WaitFor(() => cut.CurrentState == DownloadState.Failed);
            cut.Start();
            WaitFor(() => cut.CurrentState == DownloadState.Finished);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "cut.bin")));
        }

        [Fact]
        public void EarlyPausedDownloadStartsOverWhenItsSmallFileIsDeleted()
        {
            byte[] data = Serve("/small.bin", 30000);
            // The finished file must equal the served data, so the 5000 zero bytes at its start
            // must not survive.
            File.WriteAllBytes(Path.Combine(Folder, "small.bin"), new byte[5000]);
            AbstractDownload download = TransferFactory.Instance.MakeTransfer(Folder, Server.Url("/small.bin"));
            download.CurrentSize = 5000;

            download.Start();
            WaitFor(() => download.CurrentState == DownloadState.Finished);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "small.bin")));
        }

        [Fact]
        public void RequestModifiersReachTheServer()
        {
            byte[] data = Serve("/proxied.bin", 20000);
            HeaderModifier headers = new HeaderModifier();
            headers.Headers.Add("Cookie", "enc=secret");
            // Request modifiers are static and apply to every later download; this one adds a
            // cookie header, and the next routes requests through a proxy at the test server's
            // port.
            AbstractDownload._requestModifiers.Add(headers);
            AbstractDownload._requestModifiers.Add(new ProxyServerModifier("127.0.0.1", Server.Port, "", ""));
            // The host files.example is reachable only through the proxy.
            AbstractDownload download = TransferFactory.Instance.MakeTransfer(Folder, "http://files.example/proxied.bin");

            download.Start();
            WaitFor(() => download.CurrentState == DownloadState.Finished);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "proxied.bin")));
            string request = Server.Requests.Single(r => r.Contains("proxied.bin"));
            // Through a proxy the HTTP request line carries the absolute URL, which shows that the
            // proxy was used.
            Assert.StartsWith("GET http://files.example/proxied.bin", request);
            Assert.Contains("Cookie: enc=secret", request);
        }

        [Fact]
        public void SegmentedDownloadWithHeadersArrivesWholeAndShowsProgress()
        {
            Server.ChunkDelay = 5;
            byte[] data = Serve("/segmented.bin", 100003);
            HeaderModifier headers = new HeaderModifier();
            headers.Headers.Add("Cookie", "enc=secret");
            AbstractDownload._requestModifiers.Add(headers);
            SegmentedDownload download = new SegmentedDownload(Server.Url("/segmented.bin"), Folder);
            List<int> percentages = new List<int>();
            download.DownloadPercentageChanged += delegate { lock (percentages) percentages.Add(download.DownloadPercentage); };

            download.Start();
            WaitFor(() => download.CurrentState == DownloadState.Finished);
            // Exactly three ranged requests, each carrying the cookie: one per segment of the
            // 100003-byte file.
            Assert.Equal(3, Server.Requests.Count(r => r.Contains("Range: bytes=") && r.Contains("Cookie: enc=secret")));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "segmented.bin")));
            // Progress events come from download threads, hence the lock; at least one value
            // strictly between 0 and 100 shows progress is reported mid-download, not only at the
            // ends.
            lock (percentages) Assert.Contains(percentages, p => p > 0 && p < 100);
        }

        [Fact]
        public void SegmentedDownloadFailsOnMissingLinkAndCancelEndsItsWriter()
        {
            // No file is served at this path, so the segmented download must reach Failed.
            SegmentedDownload missing = new SegmentedDownload(Server.Url("/missing.iso"), Folder);
            missing.Start();
            WaitFor(() => missing.CurrentState == DownloadState.Failed);

            Server.ChunkDelay = 20;
            Serve("/slow.iso", 300000);
            SegmentedDownload download = new SegmentedDownload(Server.Url("/slow.iso"), Folder);
            download.Start();
            WaitFor(() => download.CurrentSize > 20000);
            download.Cancel();
            // Cancel must end the buffer's writer thread within 5 seconds and leave the
            // destination stream unwritable.
            Assert.True(download.FsBuffer.WriteThread.Join(5000));
            Assert.False(download.DestinationStream.CanWrite);

            // A segment whose connection closes early fails the download.
            Server.ResetAfter = 20000;
            SegmentedDownload cut = new SegmentedDownload(Server.Url("/slow.iso"), Folder);
            cut.Start();
            WaitFor(() => cut.CurrentState == DownloadState.Failed);
            cut.Cancel();
        }

        private class SpecialMatcher : TransferMatcher
        {
            public SpecialMatcher() : base("special") { }
            public override int Match(string destination, string target) { return target.Contains("special") ? 95 : 0; }
            public override AbstractDownload Initialize(string destination, string target) { return new SegmentedDownload(target, destination); }
        }

        [Fact]
        public void FactoryPicksHighestScoringMatcherOrNone()
        {
            SpecialMatcher special = new SpecialMatcher();
            TransferFactory.Instance.Matchers.Add(special);
            try
            {
                Assert.IsType<SegmentedDownload>(TransferFactory.Instance.MakeTransfer(Folder, "http://host/special.bin"));
                Assert.IsType<HttpResumeableDownload>(TransferFactory.Instance.MakeTransfer(Folder, "http://host/plain.bin"));
                // No matcher claims an ftp URL, so MakeTransfer returns null.
                Assert.Null(TransferFactory.Instance.MakeTransfer(Folder, "ftp://host/plain.bin"));
            }
            finally
            {
                // Removed in finally because the factory is shared by every test.
                TransferFactory.Instance.Matchers.Remove(special);
            }
        }

        [Fact]
        public void GetWebpageGoesThroughProxyAndGivesEmptyWhenUnreachable()
        {
            // The body is UTF-8 with a non-ASCII character, so the round trip also checks
            // decoding.
            Server.Files["/page.html"] = System.Text.Encoding.UTF8.GetBytes("<html>caf\u00e9</html>");
            TransferMatcher matcher = new HttpDownloadMatcher();
            // Proxy is static on TransferMatcher; pages.example is reached only through the test
            // server acting as proxy, and the proxy is cleared again before the next check.
            TransferMatcher.Proxy = new WebProxy("http://127.0.0.1:" + Server.Port);
            Assert.Equal("<html>caf\u00e9</html>", matcher.GetWebpage("http://pages.example/page.html"));

            TransferMatcher.Proxy = null;
            // With the server disposed, its URL is unreachable and GetWebpage returns an empty
            // string instead of throwing.
            Server.Dispose();
            Assert.Equal("", matcher.GetWebpage(Server.Url("/page.html")));
        }

        [Fact]
        public void SegmentizeCoversEveryByteOnce()
        {
            // Each pair is {total bytes, segment count}, covering even and uneven splits.
            foreach (int[] c in new[] { new[] { 10, 3 }, new[] { 7, 3 }, new[] { 100003, 3 }, new[] { 10, 4 }, new[] { 99, 7 } })
            {
                int[] covered = new int[c[0]];
                foreach (Segment s in Segment.Segmentize(c[0], c[1]))
                    for (long b = s.Offset; b <= Math.Min(s.Offset + s.Length, c[0] - 1); b++) covered[b]++;
                Assert.All(covered, n => Assert.Equal(1, n));
            }
        }

        [Fact]
        public void ListStatusCountsDownloadsByState()
        {
            Dictionary<int, AbstractDownload> list = new Dictionary<int, AbstractDownload>();
            foreach (DownloadState state in new[] { DownloadState.Finished, DownloadState.Finished, DownloadState.Failed,
                DownloadState.Queued, DownloadState.Stopped, DownloadState.Downloading, DownloadState.Paused })
            {
                AbstractDownload d = new HttpResumeableDownload("http://host/x" + list.Count, Folder);
                d.CurrentState = state;
                list.Add(d.UID, d);
            }
            DownloadListStatusEventArgs args = new DownloadListStatusEventArgs(list);
            // Expected counts follow the list above: 2 Finished, 1 Failed, 1 Queued and 1 canceled
            // among the remaining Stopped, Downloading and Paused entries.
            Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { args.FinishedCount, args.FailedCount, args.QueuedCount, args.CanceledCount });
        }
    }
}
