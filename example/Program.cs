/*
 * Encodes a CS_Login and a CS_GameLogicMessage, prints each encoding as hex, then decodes them.
 * Decoding reads the leading Int32 type id first and then hands the same reader to the message's
 * deserializing constructor, which reads the fields that follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DrasaBex;

// encode two client messages, print their bytes, decode them back
var login = BinaryMessageEncoding.Encode(new CS_Login(1, "demo", new List<string> { "user", "token" }));
var frame = new byte[] { 0xFF, 0x10, 0x20, 0x30, 0xFF };
// The segment covers only 10 20 30, so the 0xFF bytes on either side must not turn up in the
// encoded or decoded payload.
var logic = BinaryMessageEncoding.Encode(new CS_GameLogicMessage(5, new ArraySegment<byte>(frame, 1, 3)));
Console.WriteLine("CS_Login: " + Convert.ToHexString(login));
Console.WriteLine("CS_GameLogicMessage: " + Convert.ToHexString(logic));

var r_ = new BinaryReaderForCpp(new MemoryStream(login));
Console.WriteLine("type " + (MessageTypeCS)r_.ReadInt32());
var l = new CS_Login(r_);
Console.WriteLine($"protocolVersion {l.protocolVersion}, gameName {l.gameName}, loginParameters {string.Join(",", l.loginParameters)}");

r_ = new BinaryReaderForCpp(new MemoryStream(logic));
Console.WriteLine("type " + (MessageTypeCS)r_.ReadInt32());
var g = new CS_GameLogicMessage(r_);
Console.WriteLine($"messageId {g.messageId}, payload {Convert.ToHexString(g.payload)}");
