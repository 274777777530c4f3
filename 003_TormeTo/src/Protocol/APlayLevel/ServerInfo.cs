/*
 * Describes a server by a 32-bit Id and a one-byte Role, both 0 by default. writeToStream writes
 * Id first and then Role. readFromStream reads in that order and overwrites both fields, so its
 * reads must match data written in this layout.
 */
using System;
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
	public class ServerInfo
	{
		private System.UInt32 Id_;
		private System.Byte Role_;
		public ServerInfo()
		{
			Id_ = 0;
			Role_ = 0;
		}
		public ServerInfo(System.UInt32 Id__, System.Byte Role__)
		{
			Id_ = Id__;
			Role_ = Role__;
		}
		public System.UInt32 Id
		{
			get
			{
				return Id_;
			}
			set
			{
				Id_ = value;
			}
		}
		public System.Byte Role
		{
			get
			{
				return Role_;
			}
			set
			{
				Role_ = value;
			}
		}
		public virtual void readFromStream(MessageReader reader_)
		{
			Id_ = reader_.read_uint32();
			Role_ = reader_.read_uint8();
		}
		public virtual void writeToStream(MessageWriter writer_)
		{
			writer_.write_uint32(Id_);
			writer_.write_uint8(Role_);
		}
	}
}
