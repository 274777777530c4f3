/*
 * Counts turns of human-controlled groups. Once per configured interval of such turns, it
 * publishes an autosave visualization item carrying the savegame manager, the save context and a
 * flag that is true only while no save has been counted yet. The constructor picks where counting
 * starts, StartTurn advances it, and CreateRestartPoint saves through the manager directly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace RENSAREN.Client.Savegames
{
    public class AutoSaveListener : ITurnPhaseListener
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly ISavegameManager mSavegameManager;
        private readonly SaveGameContext mSaveGameContext;

        private readonly int mAutoSaveTurnInterval;
        private int mCurrentAutoSaveTurnIntervalIndex;
        private int mSaveCount;

        public AutoSaveListener(IGameworldInstance gameworldInstance, ISavegameManager savegameManager, SaveGameContext saveGameContext, int autoSaveTurnInterval, bool saveImmediately, bool restart)
        {
            mGameworldInstance = gameworldInstance;
            mSavegameManager = savegameManager;
            mSaveGameContext = saveGameContext;

            mAutoSaveTurnInterval = autoSaveTurnInterval;
            mGameworldInstance.RestartLevelSaveDone = !saveImmediately;
            // With saveImmediately, index -1 makes the first human turn compute (-1 + 1) % N = 0,
            // so it publishes at once with the flag true. Otherwise counting starts at index 0
            // with save count 1, so the first publish comes after N human turns.
            if (saveImmediately)
            {
                mCurrentAutoSaveTurnIntervalIndex = -1;
                mSaveCount = 0;
            }
            else
            {
                mCurrentAutoSaveTurnIntervalIndex = 0;
                mSaveCount = 1;
            }
            // restart overrides saveImmediately, so no published item carries the first-save flag.
            if (restart)
            {
                mCurrentAutoSaveTurnIntervalIndex = 0;
                mSaveCount = 1;
            }


        }

        public void PrepareStartTurn(StartTurnEvent @event)
        {
        }

        public void CreateRestartPoint()
        {
            mSavegameManager.SaveAuto(mSaveGameContext, true);
        }

        public void StartTurn(StartTurnEvent @event)
        {
            if (!@event.Group.IsAIControlled)
            {
                // N must be at least 1 because it is the modulus. With N = 3 and start 0 the index
                // runs 1, 2, 0, so a save happens on every third human turn.
                mCurrentAutoSaveTurnIntervalIndex = (mCurrentAutoSaveTurnIntervalIndex + 1) % mAutoSaveTurnInterval;
                if (mCurrentAutoSaveTurnIntervalIndex == 0)
                {
                    mGameworldInstance.VisualizationPublisher.Publish(new Visualization.AutoSaveVisualizationItem(mSavegameManager, mSaveGameContext, mSaveCount == 0));
                    mSaveCount++;
                }
            }
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        public void EndTurn(EndTurnEvent @event)
        {
        }
    }
}
