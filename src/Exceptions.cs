/*
 * Declares two exceptions: one bare, and one whose message names the handler that was missing.
 */
using System;

namespace DrasaBex
{
	public class MessageDecodingFailedException : Exception{ public MessageDecodingFailedException(){} }
	public class HandlerNotFoundException : Exception
	{
		public HandlerNotFoundException(string handlerName) : base("Handler not found: "+handlerName){}
	}
}
