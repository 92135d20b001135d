/*
 * Round-trip tests for each message type. Each test builds a message and encodes it with
 * BinaryMessageEncoding.Encode. Decode then checks the leading type id and decodes the rest twice,
 * once through the deserializing constructor and once through Deserialize, and each pass must
 * consume every byte. Further tests pin the exact little-endian byte layout, check that a later
 * shorter encoding comes out at its own length, and check that truncated input throws
 * MessageDecodingFailedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DrasaBex
{
	public class MessageTests
	{
		// a reader over the first n bytes, past the type id
		static BinaryReaderForCpp Reader(byte[] bin, int n)
		{
			// Bounding the MemoryStream at n bytes makes any read past n come up short, so ReadRaw
			// throws instead of reading the rest of the message.
			var r_ = new BinaryReaderForCpp(new MemoryStream(bin, 0, n));
			r_.ReadInt32();
			return r_;
		}
		
		// decodes through the deserializing constructor and through Deserialize, each reading all the bytes
		static T[] Decode<T>(byte[] bin, int typeId, Func<BinaryReaderForCpp, T> construct) where T : IDeserializable, new()
		{
			var stream = new MemoryStream(bin);
			var r_ = new BinaryReaderForCpp(stream);
			Assert.Equal(typeId, r_.ReadInt32());
			var byConstructor = construct(r_);
			// Requiring the position to equal the length catches a constructor that reads fewer
			// fields than were written; one that reads more would already have thrown.
			Assert.Equal(stream.Length, stream.Position);
			// The reader holds only the stream and has no buffer of its own, so rewinding the
			// stream is enough to reuse it for the second decode.
			stream.Position = 4; // past the type id
			var byDeserialize = new T();
			byDeserialize.Deserialize(r_);
			Assert.Equal(stream.Length, stream.Position);
			return new[] { byConstructor, byDeserialize };
		}
		
		[Fact]
		public void Login()
		{
			var cs = new CS_Login(3, "game", new List<string> { "user", "pass" });
			foreach (var m in Decode(BinaryMessageEncoding.Encode(cs), (int)MessageTypeCS.Login, r_ => new CS_Login(r_)))
			{
				Assert.Equal(3, m.protocolVersion);
				Assert.Equal("game", m.gameName);
				Assert.Equal(cs.loginParameters, m.loginParameters);
			}
			var sc = new SC_LoginOK(-5, "secret", new List<string> { "a" }, new List<string> { "b", "c" });
			foreach (var m in Decode(BinaryMessageEncoding.Encode(sc), (int)MessageTypeSC.LoginOK, r_ => new SC_LoginOK(r_)))
			{
				Assert.Equal(-5, m.sessionId);
				Assert.Equal("secret", m.sessionSecret);
				Assert.Equal(sc.sessionInfo, m.sessionInfo);
				Assert.Equal(sc.detail, m.detail);
			}
		}
		
		[Fact]
		public void RepairSession()
		{
			// 1L << 40 does not fit in 32 bits, so it checks that all 8 bytes of sessionId are
			// written and read.
			foreach (var m in Decode(BinaryMessageEncoding.Encode(new CS_RepairSession(1L << 40, "secret")), (int)MessageTypeCS.RepairSession, r_ => new CS_RepairSession(r_)))
			{
				Assert.Equal(1L << 40, m.sessionId);
				Assert.Equal("secret", m.sessionSecret);
			}
			// Only the type id and full consumption are checked for this message.
			Decode(BinaryMessageEncoding.Encode(new SC_RepairSessionOK()), (int)MessageTypeSC.RepairSessionOK, r_ => new SC_RepairSessionOK(r_));
		}
		
		[Fact]
		public void Kick()
		{
			var sc = new SC_YouAreKicked(KickReason.Maintenance, new List<string> { "back soon" });
			foreach (var m in Decode(BinaryMessageEncoding.Encode(sc), (int)MessageTypeSC.YouAreKicked, r_ => new SC_YouAreKicked(r_)))
			{
				Assert.Equal(KickReason.Maintenance, m.reason);
				Assert.Equal(sc.detail, m.detail);
			}
		}
		
		[Fact]
		public void GameLogic()
		{
			// The segment starts at offset 1 with count 3, so a 9 in the result would mean the
			// whole array was encoded rather than the segment.
			var payload = new ArraySegment<byte>(new byte[] { 9, 1, 2, 3, 9 }, 1, 3);
			foreach (var m in Decode(BinaryMessageEncoding.Encode(new CS_GameLogicMessage(7, payload)), (int)MessageTypeCS.GameLogicMessage, r_ => new CS_GameLogicMessage(r_)))
			{
				Assert.Equal(7u, m.messageId);
				Assert.Equal(new byte[] { 1, 2, 3 }, m.payload.ToArray());
			}
			foreach (var m in Decode(BinaryMessageEncoding.Encode(new SC_GameLogicMessage(8, payload)), (int)MessageTypeSC.GameLogicMessage, r_ => new SC_GameLogicMessage(r_)))
			{
				Assert.Equal(8u, m.messageId);
				Assert.Equal(new byte[] { 1, 2, 3 }, m.payload.ToArray());
			}
		}
		
		[Fact]
		public void Ack()
		{
			// UInt32.MaxValue sets the top bit, which would come back as -1 if the value were read
			// as a signed Int32.
			foreach (var m in Decode(BinaryMessageEncoding.Encode(new CS_Ack(UInt32.MaxValue)), (int)MessageTypeCS.Ack, r_ => new CS_Ack(r_)))
				Assert.Equal(UInt32.MaxValue, m.lastReceivedMessageId);
			foreach (var m in Decode(BinaryMessageEncoding.Encode(new SC_Ack(42)), (int)MessageTypeSC.Ack, r_ => new SC_Ack(r_)))
				Assert.Equal(42u, m.lastReceivedMessageId);
		}
		
		[Fact]
		public void DebugCommand()
		{
			var cs = new CS_DebugCommand("give", new List<string> { "gold", "100" });
			foreach (var m in Decode(BinaryMessageEncoding.Encode(cs), (int)MessageTypeCS.DebugCommand, r_ => new CS_DebugCommand(r_)))
			{
				Assert.Equal("give", m.command);
				Assert.Equal(cs.args, m.args);
			}
		}
		
		[Fact]
		public void PingPong()
		{
			Decode(BinaryMessageEncoding.Encode(new CS_Ping()), (int)MessageTypeCS.Ping, r_ => new CS_Ping(r_));
			Decode(BinaryMessageEncoding.Encode(new SC_Pong()), (int)MessageTypeSC.Pong, r_ => new SC_Pong(r_));
		}
		
		[Fact]
		public void BytesAreLittleEndianWithUtf8Strings()
		{
			var bin = BinaryMessageEncoding.Encode(new CS_RepairSession(0x0102030405060708, "é"));
			// 2,0,0,0 is the RepairSession type id, 8..1 is the Int64 with its low byte first, and
			// 2,0,0,0 is the UTF-8 byte count of "é" (two bytes, C3 A9), not its character count.
			Assert.Equal(new byte[] { 2, 0, 0, 0, 8, 7, 6, 5, 4, 3, 2, 1, 2, 0, 0, 0, 0xC3, 0xA9 }, bin);
		}
		
		[Fact]
		public void EncodeAfterLongerGivesOnlyItsOwnBytes()
		{
			BinaryMessageEncoding.Encode(new CS_Login(1, "a long game name", new List<string> { "x" }));
			// A ping encodes to just its 4-byte type id, so any extra bytes here would be left
			// over from the longer login encoded just before.
			Assert.Equal(new byte[] { 6, 0, 0, 0 }, BinaryMessageEncoding.Encode(new CS_Ping()));
		}
		
		[Fact]
		public void BytesCutShortThrow()
		{
			var login = BinaryMessageEncoding.Encode(new CS_Login(7, "game", new List<string>()));
			// inside protocolVersion, inside gameName
			Assert.Throws<MessageDecodingFailedException>(() => new CS_Login(Reader(login, 6)));
			Assert.Throws<MessageDecodingFailedException>(() => new CS_Login(Reader(login, 14)));
			var logic = BinaryMessageEncoding.Encode(new CS_GameLogicMessage(1, new ArraySegment<byte>(new byte[] { 1, 2, 3 })));
			// Dropping the last byte leaves the payload one byte short of its stated count.
			Assert.Throws<MessageDecodingFailedException>(() => new CS_GameLogicMessage(Reader(logic, logic.Length - 1)));
		}
	}
}
