/*
 * Holds the entity components an AI world-map agent needs. AIMetaGameplayAgent fills it once
 * during construction from its entity, and InitBehavior reads the behavior component from it.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    public class AIMetaGameplayAgentComponentContext
    {
        public FactionMemberComponent FactionMemberComponent { get; set; }
        public IAIMetaAgentBehaviorComponent IaiMetaAgentBehaviorComponent { get; set; }
    }
}
