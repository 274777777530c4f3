/*
 * Wraps a string that may be null and prints it inside double quotes.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedString : ISavedValue
	{
		public readonly string Value;

		internal SavedString(string value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return string.Format("\"{0}\"", Value);
		}
	}
}
