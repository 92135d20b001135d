/*
 * Defines the second message family, with its own MessageTypeSC ids and a KickReason code, in the
 * same binary layout as the CS messages. Similar messages have different ids in the two families:
 * GameLogicMessage is 3 in MessageTypeCS but 4 here, and Ack is 4 there but 5 here, so the enums
 * cannot stand in for each other. As with the CS structs, Serialize and both decoding paths of
 * each struct list the fields in one order and must change together.
 */
using System;
using System.Collections.Generic;

namespace DrasaBex
{
	/// <summary>
	/// Counting from BEGIN_ at 0, LoginOK is 1 and Pong is 6. END_ and Count follow the real
	/// messages, and moving a member renumbers every member after it.
	/// </summary>
	public enum MessageTypeSC
	{
		BEGIN_,
		LoginOK,
		RepairSessionOK,
		YouAreKicked,
		GameLogicMessage,
		Ack,
		Pong,
		END_,
		Count
	}
	
	public struct SC_LoginOK :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeSC>
	{
		public Int64 sessionId;
		public string sessionSecret;
		public List<string> sessionInfo;
		public List<string> detail;
		public MessageTypeSC GetTypeId() {
			return MessageTypeSC.LoginOK;
		}
		
		public SC_LoginOK(Int64 sessionId,string sessionSecret,List<string> sessionInfo,List<string> detail)
		{ // normal constructor
			this.sessionId=sessionId;
			this.sessionSecret=sessionSecret;
			this.sessionInfo=sessionInfo;
			this.detail=detail;
		}

		public SC_LoginOK(BinaryReaderForCpp r_)
		{ // deserializing constructor
			sessionId=r_.ReadInt64();
			sessionSecret=r_.ReadString();
			{
				// sessionInfo is decoded in full before detail's count is read, because each list
				// is its own count followed by its strings.
				int size = r_.ReadSize();
				
				sessionInfo = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					sessionInfo.Add(elem_);
				}
			}
			{
				int size = r_.ReadSize();
				
				detail = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					detail.Add(elem_);
				}
			}
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteInt64(sessionId);
			w_.WriteString(sessionSecret);
			// Both lists are written as a count followed by their strings, sessionInfo first. A
			// null list in either one throws NullReferenceException here.
			w_.WriteUInt32((UInt32)sessionInfo.Count);
			foreach (var i_ in sessionInfo)
			{
				w_.WriteString(i_);
			}
			w_.WriteUInt32((UInt32)detail.Count);
			foreach (var i_ in detail)
			{
				w_.WriteString(i_);
			}
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
			sessionId=r_.ReadInt64();
			sessionSecret=r_.ReadString();
			{
				int size = r_.ReadSize();
				
				// New lists each time, so Deserialize on an existing value replaces its lists
				// rather than extending them.
				sessionInfo = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					sessionInfo.Add(elem_);
				}
			}
			{
				int size = r_.ReadSize();
				
				detail = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					detail.Add(elem_);
				}
			}
		}
	}
	
	public struct SC_RepairSessionOK :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeSC>
	{
		public MessageTypeSC GetTypeId() {
			return MessageTypeSC.RepairSessionOK;
		}
		
		public SC_RepairSessionOK(BinaryReaderForCpp r_)
		{ // deserializing constructor
		}
		
		/// <summary>
		/// Carries no fields, so once encoded it is only its type id, 2.
		/// </summary>
		public void Serialize(BinaryWriterForCpp w_)
		{
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
		}
	}
	
	/// <summary>
	/// Sent as the Int32 of these values, from Unknown at 0 to Maintenance at 9. Count is one past
	/// the last reason.
	/// </summary>
	public enum KickReason
	{
		Unknown,
		NoSuchSession,
		WrongSessionSecret,
		LoginFailed,
		ProtocolMismatch,
		ReplacedByAnotherSocket,
		ByLogic,
		UnhandledException,
		ServerShuttingDown,
		Maintenance,
		Count
	}
	
	public struct SC_YouAreKicked :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeSC>
	{
		public KickReason reason;
		public List<string> detail;
		public MessageTypeSC GetTypeId() {
			return MessageTypeSC.YouAreKicked;
		}
		
		public SC_YouAreKicked(KickReason reason,List<string> detail)
		{ // normal constructor
			this.reason=reason;
			this.detail=detail;
		}

		public SC_YouAreKicked(BinaryReaderForCpp r_)
		{ // deserializing constructor
			// The cast accepts any Int32, so a value outside KickReason, such as 42, is kept as is
			// rather than rejected. Code that switches on reason needs a default case.
			reason=(KickReason)r_.ReadInt32();
			{
				int size = r_.ReadSize();
				
				detail = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					detail.Add(elem_);
				}
			}
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			// Written as the enum's underlying int, the form that the cast when decoding expects.
			w_.WriteInt32((int)reason);
			w_.WriteUInt32((UInt32)detail.Count);
			foreach (var i_ in detail)
			{
				w_.WriteString(i_);
			}
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
            reason = (KickReason)r_.ReadInt32();
			{
				int size = r_.ReadSize();
				
				detail = new List<string>();
				for(var i_=0u;i_<size;i_++)
				{
					var elem_ = r_.ReadString();
					detail.Add(elem_);
				}
			}
		}
	}
	
	// the game's main message
	public struct SC_GameLogicMessage :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeSC>
	{
		public UInt32 messageId;
		public System.ArraySegment<byte> payload;
		
		public MessageTypeSC GetTypeId() {
			return MessageTypeSC.GameLogicMessage;
		}
		
		public SC_GameLogicMessage(UInt32 messageId,System.ArraySegment<byte> payload)
		{ // normal constructor
			this.messageId=messageId;
			this.payload=payload;
		}

		public SC_GameLogicMessage(BinaryReaderForCpp r_)
		{ // deserializing constructor
			messageId=r_.ReadUInt32();
			// Reads the length prefix first, then that many raw bytes. The segment starts at 0 and
			// covers the whole returned array.
			payload=new System.ArraySegment<byte>(r_.ReadRaw(r_.ReadSize()));
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteUInt32(messageId);
			// Writes the segment's Count rather than its backing array's length, so the prefix
			// describes only the segment's own bytes.
			w_.WriteInt32(payload.Count);
			w_.WriteRaw(payload);
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
            messageId = r_.ReadUInt32();
            payload = new System.ArraySegment<byte>(r_.ReadRaw(r_.ReadSize()));
		}
	}
	
	public struct SC_Ack :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeSC>
	{
		public UInt32 lastReceivedMessageId;
		
		public MessageTypeSC GetTypeId() {
			return MessageTypeSC.Ack;
		}
		
		public SC_Ack(UInt32 lastReceivedMessageId)
		{ // normal constructor
			this.lastReceivedMessageId=lastReceivedMessageId;
		}

		public SC_Ack(BinaryReaderForCpp r_)
		{ // deserializing constructor
			lastReceivedMessageId=r_.ReadUInt32();
		}
		
		public void Serialize(BinaryWriterForCpp w_)
		{
			w_.WriteUInt32(lastReceivedMessageId);
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
            lastReceivedMessageId = r_.ReadUInt32();
		}
	}

	public struct SC_Pong :
		ISerializable, IDeserializable, IHasTypeId<MessageTypeSC>
	{
		public MessageTypeSC GetTypeId() {
			return MessageTypeSC.Pong;
		}
		
		public SC_Pong(BinaryReaderForCpp r_)
		{ // deserializing constructor
		}
		
		/// <summary>
		/// No fields, so the encoded Pong is its type id, 6, with nothing after it.
		/// </summary>
		public void Serialize(BinaryWriterForCpp w_)
		{
		}
		public void Deserialize(BinaryReaderForCpp r_)
		{
		}
	}
}
