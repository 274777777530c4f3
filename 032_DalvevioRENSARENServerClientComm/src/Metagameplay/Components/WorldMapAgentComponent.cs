using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    /// <summary>
    /// Marks an entity as an agent that travels across the world map. Its fields are template
    /// values and are not saved.
    /// </summary>
    public class WorldMapAgentComponent : IInstantiableComponent
    {
        /// <summary>
        ///     An increasing order value. Agents with higher priority are shown at the top of the list.
        /// </summary>
        [IgnoreInSavegame]
        public int Priority;

        /// <summary>
        ///     True if this is the player's squad. Only one unit should have this at a time.
        ///     If multiple squads has this as true, the first one in the list will be seen as player one, others will be treated
        ///     as if it was false
        /// </summary>
        [IgnoreInSavegame]
        public bool IsPlayer;

        /// <summary>
        ///     Squad = 0x00030001 (Missions.MissionNumber.Squad)
        ///     This determines which AddOnScreen & dialogue and outcomes to go to post mission. Squads (or Player) should have
        ///     0x00030001. Base units or settlements should have 0x00030002
        /// </summary>
        [IgnoreInSavegame]
        public int AgentType = GameLogicIDs.MetagameplayAgentTypes.Default;

        /// <summary>
        ///     This determines how many real world seconds it will take for this entity to go from 1 node to another.
        ///     Base game uses 1 second, Rebelstar uses timing from this field in minutes.
        ///     Must be a positive number.
        /// </summary>
        [IgnoreInSavegame]
        public float TravelTime = 1f;

        [UsedImplicitly]
        public WorldMapAgentComponent()
        {
        }

        /// <summary>
        /// Copies IsPlayer, AgentType, Priority and TravelTime into the new instance.
        /// </summary>
        public object Instantiate()
        {
            return new WorldMapAgentComponent
            {
                IsPlayer = IsPlayer,
                AgentType = AgentType,
                Priority = Priority,
                TravelTime = TravelTime
            };
        }
    }
}
