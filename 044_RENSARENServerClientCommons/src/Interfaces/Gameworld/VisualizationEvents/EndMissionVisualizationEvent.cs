/*
 * Event that carries the mission outcome to the visualization. The outcome is stored as given in
 * the constructor, is exposed read-only and is not checked for null.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    using global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

    public class EndMissionVisualizationEvent
    {
        public EndMissionVisualizationEvent(IMissionOutcome missionOutcome)
        {
            mMissionOutcome = missionOutcome;
        }

        private readonly IMissionOutcome mMissionOutcome;

        public IMissionOutcome MissionOutcome
        {
            get
            {
                return this.mMissionOutcome;
            }
        }
    }
}
