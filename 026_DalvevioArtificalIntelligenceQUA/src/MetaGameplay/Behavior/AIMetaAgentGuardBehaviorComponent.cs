using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    /// <summary>
    /// Persisted guard state: the route to patrol, the next waypoint's node id and whether the
    /// route is walked backwards at the moment.
    /// </summary>
    public class AIMetaAgentGuardBehaviorComponent : IAIMetaAgentBehaviorComponent
    {
        [IncludeInSavegame]
        public int PredefinedRouteID { get; set; }

        [IncludeInSavegame]
        public string NextGraphNodeWayPointID { get; set; }

        [IncludeInSavegame]
        public bool InReverse { get; set; }

        [Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
        public AIMetaAgentGuardBehaviorComponent()
        {}

        public IAIMetaAgentBehavior GetBehavior()
        {
            return new AIMetaAgentGuardBehavior(this);
        }

        public object Instantiate()
        {
            return new AIMetaAgentGuardBehaviorComponent {
                PredefinedRouteID = PredefinedRouteID,
                NextGraphNodeWayPointID = NextGraphNodeWayPointID,
                InReverse = InReverse,
            };
        }
    }
}
