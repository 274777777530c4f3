/*
 * Wraps one immutable bool as a saved value, printed in its default text form.
 */
namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedBool : ISavedValue
	{
		public readonly bool Value;

		internal SavedBool(bool value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return string.Format("{0}", Value);
		}
	}
}
