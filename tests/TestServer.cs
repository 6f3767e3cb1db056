/*
 * Runs a loopback HTTP server: a background thread accepts connections and gives each its own
 * thread, which records the request headers and writes back the Files entry for the path, whole or
 * as a byte range. Those threads read ChunkDelay, IgnoreRange and ResetAfter while a test runs, so
 * a test can slow, simplify or break transfers. Dispose stops the listener, which ends the accept
 * loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 for the tests: serves Files by path (also when asked as a proxy,
    /// with a whole URL), answers Range requests, and keeps every request's line and headers.
    /// </summary>
    public class TestServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly List<string> Requests = new List<string>();
        /// <summary>Milliseconds to wait after each 4 KiB sent, so a transfer can be caught under way.</summary>
        public int ChunkDelay;
        /// <summary>Answers a Range request with the whole file, as a server without ranges does.</summary>
        public bool IgnoreRange;
        /// <summary>Resets the first connection asked after it is set that sends this many bytes; 0 none.</summary>
        public int ResetAfter;

        public TestServer()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

        public static byte[] MakeFile(int size)
        {
            byte[] data = new byte[size];
            // Seeding with the size makes the content depend only on the size, so equal sizes give
            // equal bytes.
            new Random(size).NextBytes(data);
            return data;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    // Once Dispose stops the listener this call throws and the empty catch ends
                    // the thread.
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string request = "", line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine())) request += line + "\n";
                    lock (Requests) Requests.Add(request);
                    // Taken once per connection, so a connection begun while ResetAfter was 0
                    // never resets.
                    int resetAfter = ResetAfter;
                    string path = request.Split(' ')[1];
                    if (path.StartsWith("http://")) path = new Uri(path).AbsolutePath;
                    byte[] data;
                    if (!Files.TryGetValue(path, out data))
                    {
                        Write(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        return;
                    }
                    long from = 0, to = data.Length - 1;
                    string status = "200 OK";
                    int at = request.IndexOf("Range: bytes=", StringComparison.OrdinalIgnoreCase);
                    if (at >= 0 && !IgnoreRange)
                    {
                        // For Range: bytes=5000- on a 10000-byte file, from is 5000 and to stays
                        // 9999, giving Content-Length 5000; an end past the file is clamped to its
                        // last byte.
                        string[] range = request.Substring(at + 13).Split('\n')[0].Trim().Split('-');
                        from = long.Parse(range[0]);
                        if (range[1] != "") to = Math.Min(to, long.Parse(range[1]));
                        status = "206 Partial Content";
                    }
                    Write(stream, "HTTP/1.1 " + status + "\r\nContent-Length: " + (to - from + 1) +
                        "\r\nContent-Type: application/octet-stream\r\nConnection: close\r\n\r\n");
                    for (long i = from; i <= to; i += 4096)
                    {
                        stream.Write(data, (int)i, (int)Math.Min(4096, to - i + 1));
                        if (ChunkDelay > 0) Thread.Sleep(ChunkDelay);
                        // The check uses the offset of the chunk just written, so with ResetAfter
                        // 5000 the reset comes after 12288 bytes; the exchange lets one connection
                        // claim it.
                        if (resetAfter > 0 && i - from >= resetAfter && Interlocked.Exchange(ref ResetAfter, 0) > 0)
                        {
                            // A zero linger timeout makes the close at the end of the using block
                            // reset the connection instead of ending it normally.
                            client.Client.LingerState = new LingerOption(true, 0);
                            return;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
