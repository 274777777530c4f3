/*
 * Stores the integer id that the value factory gave a referenced object.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedReference : ISavedValue
	{
		public readonly int Id;

		internal SavedReference(int id)
		{
			Id = id;
		}
	}
}
