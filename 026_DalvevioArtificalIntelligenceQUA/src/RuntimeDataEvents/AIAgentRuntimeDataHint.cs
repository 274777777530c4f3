namespace Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents
{
    /// <summary>
    /// Runtime Data Hints for the events in Agents.
    /// </summary>
    public enum AIAgentRuntimeDataHint
    {
        /// <summary>
        /// For all other cases
        /// </summary>
        NONE = 0,

        /// <summary>
        /// Hint which says that we spotted an enemy
        /// </summary>
        ENEMY_SPOTTED = 1,

        /// <summary>
        /// Hint with spotted &amp; recalled
        /// </summary>
        ADDITIONAL_ENEMY_SPOTTED = 2,

        /// <summary>
        /// Hint with who we spotted
        /// </summary>
        SNITCHED_TO = 3,

        /// <summary>
        /// Damage taken notice
        /// </summary>
        DAMAGE_TAKEN = 4,

        /// <summary>
        /// Noisy surroundings
        /// </summary>
        GLOBAL_NOISE = 5,

        /// <summary>
        /// Explosive noisy noise
        /// </summary>
        EXPLOSION = 6,

        /// <summary>
        /// Local noise from a hurt agent or whatnot.
        /// </summary>
        LOCAL_NOISE = 7,

        /// <summary>
        /// Promoted to squad leader
        /// </summary>
        SQUAD_LEADER = 8,

        /// <summary>
        /// Promoted to commander
        /// </summary>
        COMMANDER = 9,

        /// <summary>
        /// Corpse spotted
        /// </summary>
        CORPSE_SPOTTED = 10,

        /// <summary>
        /// Smoke was noticed
        /// </summary>
        SMOKE = 11,

        /// <summary>
        /// Bliss was applied to us
        /// </summary>
        BLISS = 12,

        /// <summary>
        /// Fence was cutted in two
        /// </summary>
        CUTFENCE = 13
    }
}
