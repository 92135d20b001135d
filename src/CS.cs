/*
 * Defines one family of messages, each with a numeric id and a binary form. Every struct returns
 * its id from GetTypeId, so BinaryMessageEncoding.Encode can write the id ahead of the struct's
 * fields. Serialize writes the fields in one order, and both the deserializing constructor and
 * Deserialize read them back in that same order. All three must change together, or every field
 * after the first mismatch is read from the wrong bytes.
 */
using System;
using System.Collections.Generic;

namespace DrasaBex
{
	/// <summary>
	/// Values follow declaration order from 0, so BEGIN_ is 0, Login 1, GameLogicMessage 3 and Ping
	/// 6. END_ and Count sit after the last message, and inserting or reordering a member changes
	/// the id that every later message is encoded with.
	/// </summary>
	public enum MessageTypeCS
	{
		BEGIN_,
		Login,
		RepairSession,
		GameLogicMessage,
		Ack,
		DebugCommand,
		Ping,
		END_,
		Count
	}
	
	// login user
	public struct CS_Login :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeCS>
	{
		public int protocolVersion;
		public string gameName;
		public List<string> loginParameters; // do anything you want
		
		public MessageTypeCS GetTypeId() {
			return MessageTypeCS.Login;
		}

		public CS_Login(int protocolVersion, string gameName,List<string> loginParameters)
		{ // normal constructor
			this.protocolVersion=protocolVersion;
			this.gameName=gameName;
			this.loginParameters=loginParameters;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them and repeats Deserialize step
		/// for step, so a layout change must be made in all three places.
		/// </summary>
		public CS_Login(BinaryReaderForCpp r_)
		{ // deserializing constructor
			protocolVersion=r_.ReadInt32();
			gameName=r_.ReadString();
			{
				// The element count comes before the strings. The loop counter is uint and size is
				// int, so C# compares them as long, and a negative size reads no elements.
				int size = r_.ReadSize();
				
				loginParameters = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					loginParameters.Add(elem_);
				}
			}
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteInt32(protocolVersion);
			w_.WriteString(gameName);
			// Throws NullReferenceException when loginParameters is null, as it is in a default
			// CS_Login, so callers must set the list even when it is empty.
			w_.WriteUInt32((UInt32)loginParameters.Count);
			foreach (var i_ in loginParameters)
			{
				w_.WriteString(i_);
			}
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
			protocolVersion=r_.ReadInt32();
			gameName=r_.ReadString();
			{
				int size = r_.ReadSize();
				
				// A new list replaces any old one, so Deserialize on a reused value does not
				// append to earlier parameters.
				loginParameters = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					loginParameters.Add(elem_);
				}
			}
		}
	}
	
	// repair session (sent when TCP is disconnected, UDP drop, etc..)
	public struct CS_RepairSession :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeCS>
	{
		public Int64 sessionId;
		public string sessionSecret;

		public MessageTypeCS GetTypeId() {
			return MessageTypeCS.RepairSession;
		}

		public CS_RepairSession(Int64 sessionId,string sessionSecret)
		{ // normal constructor
			this.sessionId=sessionId;
			this.sessionSecret=sessionSecret;
		}
		
		public CS_RepairSession(BinaryReaderForCpp r_)
		{ // deserializing constructor
			sessionId=r_.ReadInt64();
			sessionSecret=r_.ReadString();
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteInt64(sessionId);
			w_.WriteString(sessionSecret);
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
			sessionId=r_.ReadInt64();
			sessionSecret=r_.ReadString();
		}
	}
	
	public struct CS_Ack :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeCS>
	{
		public UInt32 lastReceivedMessageId;

		public MessageTypeCS GetTypeId() {
			return MessageTypeCS.Ack;
		}

		public CS_Ack(UInt32 lastReceivedMessageId)
		{ // normal constructor
			this.lastReceivedMessageId=lastReceivedMessageId;
		}
		
		public CS_Ack(BinaryReaderForCpp r_)
		{ // deserializing constructor
			lastReceivedMessageId=r_.ReadUInt32();
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteUInt32(lastReceivedMessageId);
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
			lastReceivedMessageId=r_.ReadUInt32();
		}
	}
	
	// the game's main message
	public struct CS_GameLogicMessage :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeCS>
	{
		public UInt32 messageId;
		public System.ArraySegment<byte> payload;

		public MessageTypeCS GetTypeId() {
			return MessageTypeCS.GameLogicMessage;
		}

		public CS_GameLogicMessage(UInt32 messageId,System.ArraySegment<byte> payload)
		{ // normal constructor
			this.messageId=messageId;
			this.payload=payload;
		}
		
		public CS_GameLogicMessage(BinaryReaderForCpp r_)
		{ // deserializing constructor
			messageId=r_.ReadUInt32();
			// The length prefix is read first and decides how many raw bytes follow. The segment
			// then spans the whole array that ReadRaw returns.
			payload=new System.ArraySegment<byte>(r_.ReadRaw(r_.ReadSize()));
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteUInt32(messageId);
			// The prefix is the segment's Count, not the length of its backing array: a 5-byte
			// segment at offset 10 of a 100-byte array writes 5.
			w_.WriteInt32(payload.Count);
			w_.WriteRaw(payload);
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
			messageId=r_.ReadUInt32();
			payload=new System.ArraySegment<byte>(r_.ReadRaw(r_.ReadSize()));
		}
	}
	
	public struct CS_DebugCommand :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeCS>
	{
		public string command;
		public List<string> args;

		public MessageTypeCS GetTypeId() {
			return MessageTypeCS.DebugCommand;
		}

		public CS_DebugCommand(string command,List<string> args)
		{ // normal constructor
			this.command=command;
			this.args=args;
		}
		
		public CS_DebugCommand(BinaryReaderForCpp r_)
		{ // deserializing constructor
			command=r_.ReadString();
			{
				int size = r_.ReadSize();
				
				args = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					args.Add(elem_);
				}
			}
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteString(command);
			w_.WriteUInt32((UInt32)args.Count);
			foreach (var i_ in args)
			{
				w_.WriteString(i_);
			}
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
			command=r_.ReadString();
			{
				int size = r_.ReadSize();
				
				args = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					args.Add(elem_);
				}
			}
		}
	}
	
	public struct CS_Ping :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeCS>
	{
		public MessageTypeCS GetTypeId() {
			return MessageTypeCS.Ping;
		}

		public CS_Ping(BinaryReaderForCpp r_)
		{ // deserializing constructor
		}
		
		/// <summary>
		/// With no fields, an encoded Ping is only its type id, 6, and decoding one consumes no
		/// bytes.
		/// </summary>
		public void Serialize(BinaryWriterForCpp w_)
		{
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
		}
	}
}
