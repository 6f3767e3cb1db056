using System;
using System.Diagnostics;
using System.IO;

namespace RSDownloader2.Tracing
{
    /// <summary>
    /// An example custom trace listener. This one logs actual time.
    /// </summary>
    public class TimeTrace : TraceListener
    {
        // We need somefile that stores our log
        private readonly string _fileName;

        // I also need to write something to it
        private readonly TextWriter _writer;

        /// <summary>
        /// Contructs a TimeTrace with known log filename
        /// </summary>
        /// <param name="fileName">Name of the file where to put our log</param>
        public TimeTrace(string fileName)
        {
            _fileName = fileName;
            try
            {
                if (!File.Exists(_fileName))
                {
                    // Creates an empty file first and closes it at once, so the file handle is
                    // released before the StreamWriter opens the file for appending.
                    File.Create(_fileName).Close();
                }
                // Append mode keeps earlier log lines across runs.
                _writer = new StreamWriter(fileName, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// When Trace class calls write method
        /// </summary>
        /// <param name="message">Message string</param>
        public override void Write( string message )
        {
            WriteLine(message);
        }

        /// <summary>
        /// When Trace class wants to write a complete line
        /// </summary>
        /// <param name="message">Message string</param>
        public override void WriteLine( string message )
        {
            // Uses the local time in the current culture's format, so the layout of the timestamp
            // depends on the machine.
            string timePortion = DateTime.Now.ToString();
            // "@" acts as a field separator in callers' messages, such as "Error...@exception". It
            // is turned into ";" so the line reads timestamp;text;detail.
            string messagePortion = message.Replace("@", ";");
            WriteLog(timePortion, messagePortion);
        }

        /// <summary>
        /// This function combines the time and message parts in certain manner
        /// </summary>
        /// <param name="timePortion">Timestamp part</param>
        /// <param name="messagePortion">Message part</param>
        private void WriteLog( string timePortion, string messagePortion )
        {
            _writer.WriteLine(timePortion + ";" + messagePortion);
            // Flushes after every line so the log survives a crash, at the cost of one write per
            // message.
            _writer.Flush();
        }

        /// <summary>
        /// Closes the log file when the listener is closed or disposed
        /// </summary>
        /// <param name="disposing">True when called by Close or Dispose</param>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                _writer.Close();
            }
            base.Dispose(disposing);
        }

    }
}
