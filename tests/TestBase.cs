/*
 * Gives each test a fresh local HTTP server and its own temp folder, and clears shared download
 * statics first so one test's settings do not leak into the next; Dispose stops the server and
 * deletes the folder with its contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Edapi.Downloading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A test server, a folder for the downloads, and the shared statics reset.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly TestServer Server = new TestServer();
        /// <summary>
        /// A new GUID per instance keeps tests from sharing a download folder.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "rsd-test-" + Guid.NewGuid().ToString("N"));

        protected TestBase()
        {
            Directory.CreateDirectory(Folder);
            AbstractDownload._requestModifiers.Clear();
            TransferMatcher.Proxy = null;
        }

        public virtual void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// The folder of the checkout, which holds RSDownloader2.slnx.
        /// </summary>
        protected static string RepositoryRoot
        {
            get
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "RSDownloader2.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
                return root;
            }
        }

        internal static void WaitFor(Func<bool> condition, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end) Thread.Sleep(50);
            Assert.True(condition());
        }

        protected byte[] Serve(string path, int size)
        {
            return Server.Files[path] = TestServer.MakeFile(size);
        }
    }
}
