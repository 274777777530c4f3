/*
 * Wraps one immutable float so it can be stored as a saved value.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedFloat : ISavedValue
	{
		public readonly float Value;

		public SavedFloat(float value)
		{
			Value = value;
		}
	}
}
