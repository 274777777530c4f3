/*
 * Tells server recordings (value 1) from client recordings (value 2).
 */
namespace TormeTo.DebugRecording
{
	public enum RecordFileType
	{
		ServerFile = 1,
		ClientFile
	}
}
