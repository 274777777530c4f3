/*
 * Wraps one immutable int as a saved value, printed as a plain number.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedInt : ISavedValue
	{
		public readonly int Value;

		internal SavedInt(int value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return string.Format("{0}", Value);
		}
	}
}
