/*
 * Describes one byte range of a file for segmented downloading. Segmentize splits a size into
 * consecutive ranges, and each new segment takes an increasing UID from a static counter.
 */
using System;
using System.Collections.Generic;
namespace Edapi.Downloading.Segmenting
{
	/// <summary>
	/// This class represents a segments in a segmented downloader.
	/// </summary>
	public class Segment
	{
		/// <summary>
		/// Next UID to hand out. It is shared by all instances, so ids start at 1 and keep rising
		/// across Segmentize calls.
		/// </summary>
		private static int MAXID = 1;
		
		public Segment(long offset, long position, long length)
		{
			UID = MAXID;
			MAXID++;
			Offset = offset;
			Position = position;
			Length = length;
		}

		#region Members
		public long Offset
		{
			get
			{
				return _offset;
			}
			set
			{
				_offset = value;
			}
		}

		public long Position
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;
			}
		}

		public long Length
		{
			get
			{
				return _length;
			}
			set
			{
				_length = value;
			}
		}

		public int UID
		{
			get
			{
				return _uid;
			}
			set
			{
				_uid = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates the given number of segments for the 
		/// given file size.
		/// </summary>
		/// <param name="fileSize"></param>
		/// <param name="segments"></param>
		/// <returns></returns>
		public static List<Segment> Segmentize(long fileSize, int segments)
		{
			// A segments value of zero throws DivideByZeroException here.
			long size = fileSize / segments;
			long totalInt = 0;
			List<Segment> tmp = new List<Segment>();
			for (int i = 0; i < segments; i++)
			{
				long rm = fileSize - i * size;
				long val = 0;
				Segment s = null;
				// This branch is taken once fewer than two shares remain, and subtracting i
				// absorbs the one-byte steps. For 100 bytes in 3 parts, size is 33, and the
				// segments start at 0, 34 and 68 with lengths 33, 33 and 32.
				if (rm < 2 * size)
				{
					val = rm - i;
				}
				else
				{
					val = size;
				}
				s = new Segment(totalInt, 0, val);
				
				Console.WriteLine("Segment " + i + "[" + totalInt + " , " + val + "] =>" + (totalInt + val));
				
				tmp.Add(s);
				// The next start is one past offset plus length.
				totalInt += val + 1;
			}
			return tmp;
		}
		#region FIELDS
		private int _uid = 0;

		private long _offset = 0;
		private long _position = 0;

		private long _length = 0;
		#endregion
	}
}
