/*
 * Holds two 32-bit values, Server and Range, which the parameterless constructor sets to 0.
 * writeToStream writes Server and then Range. readFromStream reads them back in that same order
 * and overwrites both fields, so it only lines up with data written in this layout.
 */
using System;
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
	public class ServerIdRange
	{
		private System.UInt32 Server_;
		private System.UInt32 Range_;
		public ServerIdRange()
		{
			Server_ = 0;
			Range_ = 0;
		}
		public ServerIdRange(System.UInt32 Server__, System.UInt32 Range__)
		{
			Server_ = Server__;
			Range_ = Range__;
		}
		public System.UInt32 Server
		{
			get
			{
				return Server_;
			}
			set
			{
				Server_ = value;
			}
		}
		public System.UInt32 Range
		{
			get
			{
				return Range_;
			}
			set
			{
				Range_ = value;
			}
		}
		public virtual void readFromStream(MessageReader reader_)
		{
			Server_ = reader_.read_uint32();
			Range_ = reader_.read_uint32();
		}
		public virtual void writeToStream(MessageWriter writer_)
		{
			writer_.write_uint32(Server_);
			writer_.write_uint32(Range_);
		}
	}
}
