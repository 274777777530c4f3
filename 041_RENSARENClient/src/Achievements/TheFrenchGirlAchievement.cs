/*
 * Counts a one-time achievement when a dialogue with one specific id starts. The
 * DialogueStartEvent handler compares the event id with a fixed string naming the aid-station
 * level and conversation. It increments the inherited achievement storage on an exact match, and
 * does not check who started the dialogue.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

/// <summary>
/// Talked to the french girl at the aid station
/// </summary>
namespace RENSAREN.Client.Achievements
{
    public class TheFrenchGirlAchievement : AnAchievement, Dalvevio.Events.IEventListener<DialogueStartEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 25; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 2; }
        }

        public override int XboxOneAchievementId
        {
            get { return 9; }
        }

        public TheFrenchGirlAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(DialogueStartEvent eventData)
        {
            // This is an exact, case-sensitive string match, so a renamed dialogue id stops the
            // achievement from counting.
            if (eventData.Id == @"01-05_AidStation/TalkTo/Veronique")
            {
                this.mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "The French Girl";
        }
    }
}
