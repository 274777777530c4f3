/*
 * Marks an explicit null, which both serializers write the same way as a null reference.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedNull : ISavedValue
	{
	}
}
