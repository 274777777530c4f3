namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

    /// <summary>
    /// Represents an AI agent.
    /// </summary>
    public class AIControlledPlayer : APlayer
    {
        /// <summary>
        /// Every instance is marked as a match against the AI.
        /// </summary>
        public AIControlledPlayer()
        {
            MatchType = MatchType.VsArtificialIntelligence;
        }

        public override string AvatarIcon { get; set; }

        /// <summary>
        /// The player passes itself to the factory, which decides what kind of client to create for
        /// it.
        /// </summary>
        public override void AddClient(IClientFactory clientFactory)
        {
            clientFactory.AddClient(this);
        }

        /// <summary>
        /// Initializes the loadout.
        /// </summary>
        /// <param name="playerInitializer">The player initializer.</param>
        /// <param name="teamID">The team ID.</param>
        public override void InitLoadout(IPlayerInitializer playerInitializer, int teamID)
        {
            // The team id is not used; the initializer receives only the player.
            playerInitializer.InitPlayer(this);
        }
    }
}
