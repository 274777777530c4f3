/*
 * Keeps ServerInfo entries in a ThreadSafeList and serializes them as a 16-bit count followed by
 * each entry in list order.
 */
using TormeTo.Collections;

using TormeTo;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;

namespace TormeTo.Protocol.Core.ServerToServerProtocol.intern
{
	public class ServerInfo_List
	{
		private ThreadSafeList<ServerInfo> list_;

		public ServerInfo_List()
		{
			list_ = new ThreadSafeList<ServerInfo>();
		}

		public ServerInfo_List( MessageReader reader_ )
		{
			list_ = new ThreadSafeList<ServerInfo>();
			readFromStream( reader_ );
		}


		public void onActiveFieldReceive( MessageReader reader_ )
		{
		}

		public void clear()
		{
			list_.clear();
		}

		public bool contains( ServerInfo ele )
		{
			return list_.contains( ele );
		}

		public ServerInfo get( int pos )
		{
			return list_.get( pos );
		}

		/// <summary>
		/// Counts are carried as ushort here and in writeToStream, so the list is meant to stay
		/// within 0 to 65535 entries.
		/// </summary>
		public ushort length() { return (ushort) list_.size(); }

		public void add( ServerInfo newElement )
		{
			list_.add( newElement );
		}

		public void readFromStream( MessageReader reader_ )
			{
				// The list is cleared first, so a read replaces the contents rather than appending
				// to them. A count of 0 leaves the list empty.
				list_.clear();
				for ( ushort arraySize = reader_.readListLength(); arraySize > 0; --arraySize )
				{
					// Each entry gets a new ServerInfo because ServerInfo.readFromStream fills the
					// endpoints it already holds.
					ServerInfo element = new ServerInfo();
					element.readFromStream( reader_ );
					list_.add( element );
				}
			}


			public void writeToStream( MessageWriter writer_ )
			{
				writer_.writeListLength( (ushort) list_.size() );
				foreach (ServerInfo element in list_.getIterator() )
				{
					element.writeToStream( writer_ );
				}
			}
	}
}
