/*
 * Groups a server id with two EndPoint values, one public and one named S2S. It serializes them in
 * the order id, public endpoint, S2S endpoint.
 */
using TormeTo;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;

namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public class ServerInfo
	{
		private uint Id_;
		private EndPoint PublicEp_;
		private EndPoint S2SEp_;

		public ServerInfo()
		{
			Id_ = 0;
			// Both endpoints are created here because readFromStream fills the existing instances
			// rather than making new ones.
			PublicEp_ = new EndPoint();
			S2SEp_ = new EndPoint();
		}

		public ServerInfo( uint Id__, EndPoint PublicEp__, EndPoint S2SEp__ )
		{
			// The given endpoints are stored by reference, and they must be non-null before
			// readFromStream or writeToStream is called.
			Id_ = Id__;
			PublicEp_ = PublicEp__;
			S2SEp_ = S2SEp__;
		}

		public uint Id
		{
			set{ Id_ = value; }
			get{ return Id_;}
		}

		public EndPoint PublicEp
		{
			set{ PublicEp_ = value; }
			get{ return PublicEp_;}
		}

		public EndPoint S2SEp
		{
			set{ S2SEp_ = value; }
			get{ return S2SEp_;}
		}

	public virtual void readFromStream( MessageReader reader_ )
		{
			Id_ = reader_.read_uint32();
			PublicEp_.readFromStream( reader_ );
			S2SEp_.readFromStream( reader_ );
		}

		public virtual void writeToStream( MessageWriter writer_ )
		{
			writer_.write_uint32(Id_);
			PublicEp_.writeToStream( writer_ );
			S2SEp_.writeToStream( writer_ );
		}
	}
}
