using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    /// <summary>
    /// Interface for the agents behavior
    /// </summary>
    public interface IAIMetaAgentBehavior
    {       
        /// <summary>
        /// Process the agents turn.
        /// Just generates actions. Those must be executed afterwards. 
        /// </summary>
        /// <param name="playerTracking">Tracker object containing specific player tracking states</param>
        /// <returns>AI Skill actions to execute this round</returns>
        IAISkillAction ProcessTurn(IPlayerTracking playerTracking);

        /// <summary>
        /// Init the behavior
        /// </summary>
        /// <param name="aiMetaGameplayAgent">The AI to refer to</param>
        /// <param name="aiMetaSkillActionFactory">Factory to generate skills</param>
        /// <param name="gameworldInstance">Gameworld instantinace for finding data</param>
        /// <param name="randomNumberGenerator">Random number generator</param>
        void Init(
            IAIMetaGameplayAgent aiMetaGameplayAgent,
            IAIMetaSkillActionFactory aiMetaSkillActionFactory,
            IGameworldInstance gameworldInstance,
            IRandomNumberGenerator randomNumberGenerator);
    }
}
