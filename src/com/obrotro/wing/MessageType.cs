/*
 * Message kinds form a closed set of named instances; the private constructor allows no others,
 * and ToString returns the name.
 */
using System;
namespace com.obrotro.wing{
	
	/// <summary> The kind of a diagnostic message.</summary>
	public sealed class MessageType
	{
		public static readonly MessageType ERROR = new MessageType("ERROR");
		
		private System.String name;
		
		private MessageType(System.String name)
		{
			this.name = name;
		}
		
		public override System.String ToString()
		{
			return name;
		}
	}
}
