/*
 * Holds a 64-bit address and a 32-bit port and copies them to and from a message stream.
 */
using TormeTo;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;

namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public class EndPoint
	{
		private long Address_;
		private int Port_;

		public EndPoint()
		{
			Address_ = 0L;
			Port_ = 0;
		}

		public EndPoint( long Address__, int Port__ )
		{
			Address_ = Address__;
			Port_ = Port__;
		}

		public long Address
		{
			set{ Address_ = value; }
			get{ return Address_;}
		}

		public int Port
		{
			set{ Port_ = value; }
			get{ return Port_;}
		}

	/// <summary>
	/// Reads the address and then the port, the same order writeToStream writes them. The stream
	/// carries no field markers, so changing either order breaks decoding.
	/// </summary>
	public virtual void readFromStream( MessageReader reader_ )
		{
			Address_ = reader_.read_int64();
			Port_ = reader_.read_int32();
		}

		public virtual void writeToStream( MessageWriter writer_ )
		{
			writer_.write_int64(Address_);
			writer_.write_int32(Port_);
		}
	}
}
