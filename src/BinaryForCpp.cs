using System;
using System.Buffers.Binary;
using System.IO;

namespace DrasaBex
{
	// the byte layout the c++ peer reads: little-endian, fixed width,
	// a string or a list is a 4-byte count then its items (a string's UTF-8 bytes)
	public class BinaryWriterForCpp
	{
		Stream stream;
		
		public BinaryWriterForCpp(Stream stream)
		{
			this.stream = stream;
		}
		
		public void WriteInt32(int v)
		{
			WriteUInt32((UInt32)v);
		}
		public void WriteUInt32(UInt32 v)
		{
			Span<byte> bin = stackalloc byte[4];
			BinaryPrimitives.WriteUInt32LittleEndian(bin, v);
			stream.Write(bin);
		}
		public void WriteInt64(Int64 v)
		{
			Span<byte> bin = stackalloc byte[8];
			BinaryPrimitives.WriteInt64LittleEndian(bin, v);
			stream.Write(bin);
		}
		public void WriteString(string s)
		{
			var bin = System.Text.Encoding.UTF8.GetBytes(s);
			WriteUInt32((UInt32)bin.Length);
			stream.Write(bin);
		}
		public void WriteRaw(ArraySegment<byte> bin)
		{
			stream.Write(bin);
		}
	}
	
	public class BinaryReaderForCpp
	{
		Stream stream;
		
		public BinaryReaderForCpp(Stream stream)
		{
			this.stream = stream;
		}
		
		public int ReadInt32()
		{
			return BinaryPrimitives.ReadInt32LittleEndian(ReadRaw(4));
		}
		public UInt32 ReadUInt32()
		{
			return BinaryPrimitives.ReadUInt32LittleEndian(ReadRaw(4));
		}
		public Int64 ReadInt64()
		{
			return BinaryPrimitives.ReadInt64LittleEndian(ReadRaw(8));
		}
		public int ReadSize()
		{ // count before a list, a string or a payload
			return ReadInt32();
		}
		public string ReadString()
		{
			return System.Text.Encoding.UTF8.GetString(ReadRaw(ReadSize()));
		}
		public byte[] ReadRaw(int n)
		{
			var bin = new byte[n];
			if (stream.ReadAtLeast(bin, n, false) < n) // bytes end before the value
				throw new MessageDecodingFailedException();
			return bin;
		}
	}
}
