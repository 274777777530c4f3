/*
 * Parses one recorded event from a reader: a uint32 event time followed by a raw data block
 * exposed as its own reader, read in that order.
 */
using TormeTo.Protocol;

namespace PrilaVik.TestClient
{
	public class RecordEntry
	{
		private MessageReader reader;
		
		public RecordEntry (MessageReader reader)
		{
			this.reader = reader;
			EventTime = reader.read_uint32 ();
			Data = reader.read_RawDataAsStream ();		
		}
		
		uint _EventTime;
		MessageReader _Data;
		
		internal uint EventTime
		{
			get {
				return _EventTime;
			}
			set {
				_EventTime = value;
			}
		}
		
		internal MessageReader Data
		{
			get {
				return _Data;
			}
			set {
				_Data = value;
			}
		}
	}
}
