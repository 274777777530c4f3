/*
 * Wraps an arbitrary object that the serializers pass whole to FullSerializer.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedStructuredData : ISavedValue
	{
		public readonly object Value;

		public SavedStructuredData(object value)
		{
			Value = value;
		}
	}
}
