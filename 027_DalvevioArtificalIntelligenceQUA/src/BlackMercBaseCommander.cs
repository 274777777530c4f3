namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    using ArtificalIntelligence.QUATAZA.Hierarchy;
    using ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

    public class BlackMercBaseCommander : BaseCommander
    {
        public BlackMercBaseCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator, 0.5f)
        { }

        /// <summary>
        /// While the commander lives, reinforcements arrive alarmed and only get default orders if
        /// their squad is still relaxed.
        /// </summary>
        protected override void ReInforcementsBehaviour(IAIAgent aiAgent)
        {
            // A dead commander falls back to the shared respawn behaviour.
            if (!this.IsPhysicalCommanderAlive())
            {
                // commander is dead so let them raid everything!
                OnRespawnAddedDefaultBehaviour(aiAgent);
                return;
            }

            SetAgentToState(aiAgent, AI_STATE_AWARE);//alarmed

            if (aiAgent.AISquad.CurrentCommand.CommandType == AISquadCommandType.Null)//they will respawn in relaxed att, so only react if nothing should go on at all
            {
                DefaultRespawnBehaviour(aiAgent);
            }

        }

    }
}
