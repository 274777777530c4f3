/*
 * Wraps a SavegameDebugInfo so the serializers can embed it as FullSerializer data.
 */
using RENSAREN.Client.Savegames.Debugging;

namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedDebugInfo : ISavedValue
	{
		public readonly SavegameDebugInfo Value;

		public SavedDebugInfo(SavegameDebugInfo value)
		{
			Value = value;
		}
	}
}
