/*
 * Declares a one-step achievement with its Steam and Xbox One ids. It implements no event
 * listener, so no code in this class increments it.
 */
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	public class MercenaryAchievement : AnAchievement
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.MERCENARY; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return -1; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.MERCENARY; } }
		
		/// <summary>
		/// Created empty in the constructor. The field is read-only but the list is not, so callers
		/// holding the reference can still add to it or clear it.
		/// </summary>
		public readonly System.Collections.Generic.List<AnAchievement> MissingAchievements;

		public MercenaryAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			MissingAchievements = new System.Collections.Generic.List<AnAchievement>();
		}
		
		public override void Dispose()
		{
		}
		
		public override string ToString()
		{
			return "Mercenary";
		}
	}
}
