/*
 * Holds one settable float, PopupHideTime; this code sets no unit for it.
 */
namespace RENSAREN.Client.Interfaces.Configuration
{
	public class AchievementsConfig
	{
		#region Public properties

		public float PopupHideTime
		{
			get;
			set;
		}

		#endregion
	}
}
