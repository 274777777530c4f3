/*
 * Applies a time-of-day value to both the scene's day/night visuals and the battle audio. Execute
 * finds the scene's VisualDayNightCycleControls, has it gather the scene controller, and then sets
 * the time, either instantly or not depending on the constructor flag. If no controls exist it
 * logs an error, but the audio global parameter is set in either case.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.DayNightCycle;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.DayNightCycle
{
    public class UpdateDayNightCycleVisualizationItem : AVisualizationItem
    {
        public UpdateDayNightCycleVisualizationItem(float timeOfDay, IBattleAudioManager audioManager, bool instant)
        {
            mTimeOfDay = timeOfDay;
            mAudioManager = audioManager;
            mInstant = instant;
        }

        public override void Execute()
        {
            var controls = Object.FindObjectOfType<VisualDayNightCycleControls>();
            if (controls != null)
            {
                // Gathering runs before SetTimeOfDay on every execution, so the time is applied
                // only after the controls have collected the controller.
                controls.GatherSceneDayNightCycleController();
                controls.SetTimeOfDay(mTimeOfDay, mInstant);
            }
            else
            {
                Logger.Default.Error(string.Format("No GameObject found in Scnes with {0}",
                                                                        typeof (VisualDayNightCycleControls).Name));
            }
            // This call sits outside the found/not-found branch, so the audio parameter follows
            // mTimeOfDay even when no visual controls are in the scene.
            mAudioManager.SetGlobal(AudioParameters.daynight, mTimeOfDay);
        }

        public override string ToString()
        {
            return string.Format("{0}(timeOfDay: {1})", GetType().Name, mTimeOfDay);
        }

        private readonly float mTimeOfDay;
        private readonly IBattleAudioManager mAudioManager;
        private readonly bool mInstant;
    }
}
