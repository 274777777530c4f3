/*
 * Counts a one-time achievement when a dialogue with one specific id starts. The
 * DialogueStartEvent handler compares the event id with a fixed string naming the level and a
 * custom conversation. It increments the inherited achievement storage on an exact match, and does
 * not check who started the dialogue.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

/// <summary>
/// Talked to Alvita and her mercenaries in Blissful Collection
/// </summary>
namespace RENSAREN.Client.Achievements
{
    public class TheRebelAchievement : AnAchievement, Dalvevio.Events.IEventListener<DialogueStartEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 28; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 3; }
        }

        public override int XboxOneAchievementId
        {
            get { return 10; }
        }

        public TheRebelAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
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
            if (eventData.Id == @"02-01_BlissCollection/Custom/AlvitaAndMercs")
            {
                this.mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "The Rebel";
        }
    }
}
