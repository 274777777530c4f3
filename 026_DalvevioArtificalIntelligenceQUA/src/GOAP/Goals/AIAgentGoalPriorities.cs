namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Goals
{
    /// <summary>
    /// Priorities based on the goal type.
    /// 
    /// We enumerate the types that we want, and simply use the relational 
    /// encoding of operator &lt; to form a list of the priorities.
    /// 
    /// Based on these example goals:
    /// 
    /// GetUpGoal
    /// Eat Goal
    /// Rest Goal
    /// Watch out for Monster
    /// Flee from Monster
    /// Fight Monster
    /// Go to Pub Goal
    /// Sell Tapestry Goal
    /// Buy Bed Goal
    /// Hide Goal
    /// Watch Sunset Goal
    /// Sleep Goal
    /// </summary>
    public static class AIAgentGoalPriorities
    {
        /// <summary>
        /// Tiers are ordered by value, higher meaning more urgent; the gaps between tiers leave
        /// room to rank goals inside one tier without crossing into the next.
        /// </summary>
        public const int PRIO_SURVIVAL = 1000;          // Survival impacts
        public const int PRIO_SPOTTING = 750;           // Spotted an enemy, need to report and hide
        public const int PRIO_SQUAD = 500;              // The squad has business for us
        public const int PRIO_INDIVIDUAL = 200;         // Some custom goal was assigned to us ("go look at the traces of the monster's movement in the dust")
        public const int PRIO_LEISURE = 50;             // Things we'll do when we don't have anything important going on
        /// <summary>
        /// Lowest tier, so a goal here is chosen only when no goal from any tier above applies.
        /// </summary>
        public const int PRIO_ROCK_BOTTOM = 0;          // Goal of last resort, since we have to do something (watch sunset)
    }
}
