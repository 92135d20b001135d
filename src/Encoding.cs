using System.IO;


namespace DrasaBex
{
	public interface IMessage <Enum> : ISerializable
	{
		int GetTypeId();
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
			writer.WriteInt32(msg.GetTypeId());
			msg.Serialize(writer);			
			var bin = new byte[stream.Position];
			System.Array.Copy(stream.GetBuffer(),bin,stream.Position);
			return bin;
		}
	}
}
