using System.Collections.Generic;
using System.IO;
using System.Threading;
namespace Edapi.Downloading.Segmenting
{
	/// <summary>
	/// One pending write: Data goes to the output stream starting at the absolute byte offset
	/// Position.
	/// </summary>
	public class WriteData
	{
		public long Position = 0;
		public byte[] Data = null;
	}

	/// <summary>
	/// Takes ranges in any order on the caller's thread and writes them on a background thread,
	/// seeking to each range's offset first.
	/// </summary>
	public class WriteBuffer
	{
		/// <summary>
		/// Initializes the buffer.
		/// </summary>
		/// <param name="outputStream"></param>
		public WriteBuffer(Stream outputStream)
		{
			OutputStream = outputStream;
		}

		/// <summary>
		/// Inits the background thread.
		/// </summary>
		private void InitThread()
		{
			WriteThread = new Thread(Write);
			WriteThread.IsBackground = true;
			WriteThread.Priority = ThreadPriority.Normal;
		}

		/// <summary>
		/// Starts a new write session, this will not reset any previously
		/// queued data!
		/// </summary>
		public void StartWriting()
		{
			// Cleared before the thread starts, so a new session does not exit at once because an
			// earlier session ended.
			AllDone = false;
			InitThread();
			WriteThread.Start();
		}

		/// <summary>
		/// The write function, which will be placed in its own thread.
		/// </summary>
		private void Write()
		{
			// Spins without sleeping until AllDone is set and everything queued is written.
			while (!AllDone || QueuedData.Count > 0)
			{
				WriteData tw = null;
				lock (QueuedData)
				{
					if (QueuedData.Count > 0) tw = QueuedData.Dequeue();
				}
				WriteMe(tw);
			}
			// The stream is closed once this thread ends, so a later session needs a new stream.
			OutputStream.Flush();
			OutputStream.Close();
		}

		/// <summary>
		/// Writes the data to the specified stream.
		/// </summary>
		/// <param name="data"></param>
		private void WriteMe(WriteData data)
		{
			// Null entries in the queue are skipped without a write.
			if (data == null)
			{
				return;
			}
			// Seeking and writing happen under one lock, so another writer that locks the same
			// stream cannot move Position between the two calls.
			lock (OutputStream)
			{
				OutputStream.Position = data.Position;
				OutputStream.Write(data.Data, 0, data.Data.Length);
			}
		}

		/// <summary>
		/// Queues the given data (position, byteData) to 
		/// be written.
		/// </summary>
		/// <param name="data"></param>
		public void Enqueue(long position, byte[] data)
		{
			WriteData toWrite = new WriteData();
			// set the data
			toWrite.Data = data;
			toWrite.Position = position;
			// Wraps the pair and shares the single queueing path.
			Enqueue(toWrite);
		}

		/// <summary>
		/// Queues the given data (a WriteData class).
		/// </summary>
		/// <param name="data"></param>
		public void Enqueue(WriteData data)
		{
			lock (QueuedData)
			{
				QueuedData.Enqueue(data);
			}
		}

		#region Members
		public Stream OutputStream
		{
			get
			{
				return _outputStream;
			}
			set
			{
				_outputStream = value;
			}
		}

		public Queue<WriteData> QueuedData
		{
			get
			{
				return _queuedData;
			}
			set
			{
				_queuedData = value;
			}
		}

		public bool AllDone
		{
			get
			{
				return _allDone;
			}
			set
			{
				_allDone = value;
			}
		}
		#endregion

		#region FIELDS
		private Stream _outputStream;
		private Queue<WriteData> _queuedData = new Queue<WriteData>();
		private bool _allDone = false;
		private Thread _writeThread = null;

		public Thread WriteThread
		{
			get { return _writeThread; }
			set { _writeThread = value; }
		}
		#endregion
	}
}
