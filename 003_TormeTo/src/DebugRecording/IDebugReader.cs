/*
 * Reader state handed to debug callbacks: name, entity definitions keyed by int, event time,
 * thread ids and a settable start position.
 */
using System;
using System.Collections.Generic;
using TormeTo.Logging;
using TormeTo.Protocol;
namespace TormeTo.DebugRecording
{
	public interface IDebugReader
	{
		string Name {
			get;
		}
		Dictionary<int, DebugEntityDef> Entities {
			get;
		}
		DateTime EventTime {
			get;
		}
		int ThreadId {
			get;
		}
		string FullThreadId {
			get;
			set;
		}
		EventInfo GetEventStartPosition {
			get;
			set;
		}
	}
}
