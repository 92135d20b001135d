/*
 * Defines the interfaces the message structs implement, and encodes any message as its numeric
 * type id followed by its fields, reusing one static stream for every call.
 */
using System.IO;


namespace DrasaBex
{
	public interface ISerializable
	{
		void Serialize(BinaryWriterForCpp w_);
	}
	
	public interface IDeserializable
	{
		void Deserialize(BinaryReaderForCpp r_);
	}
	
	public interface IMessage <E> : ISerializable
	{
		E GetTypeId();
	}
	
	// what the message structs declare
	public interface IHasTypeId <E> : IMessage<E>
	{
	}
	
	// Raw bytes <--> IMessage (binary)
	public class BinaryMessageEncoding
	{
		static MemoryStream stream;
		static BinaryWriterForCpp writer;
		
		static BinaryMessageEncoding()
		{ // reusing MemoryStream (for performance)
			stream = new MemoryStream();
			writer = new BinaryWriterForCpp(stream);
		}
		
		public static byte[] Encode<E>(IMessage<E> msg)
		{
			stream.Position = 0; // rewind
			writer.WriteInt32(System.Convert.ToInt32(msg.GetTypeId()));
			msg.Serialize(writer);			
			// The length comes from Position, not the stream's Length, so bytes left by an
			// earlier, longer message are not copied.
			var bin = new byte[stream.Position];
			System.Array.Copy(stream.GetBuffer(),bin,stream.Position);
			return bin;
		}
	}
}
