/*
 * Holds the fixed identifiers one map uses: Goalomat string keys for events and activities,
 * area-of-interest and patrol-route names, and squad Tags in the "SquadTags" category. The nested
 * classes only group values and run no logic of their own, so other code reads them by path, such
 * as Map_01_07_Reservoir.SquadIds.Echo. The string values, not the constant names, are the
 * identifiers: renaming a constant leaves the identifier as it is, while editing a string changes
 * which item it names. The Description attributes hold text that can be read through reflection
 * and have no effect on the values.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_01_07_Reservoir
    {
        /// <summary>
        /// Each key carries a kind prefix before the colon, "Event:" or "Activity:". Several keys
        /// share the part after it, such as StopPoisoningComplete and MapIsPacified, so only the
        /// prefix tells each pair apart.
        /// </summary>
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Will trigger an random event to spawn the poison container at one of the 3 locations")]
            public const string EVENT_POISONSPAWN = "Event:PoisonSpawn";

            [Description("Spawn Poisoner.")]
            public const string EVENT_SPAWNPOISONER = "Event:SpawnPoisoner";

            [Description("Is Triggered after stopping spawning the poison.")]
            public const string EVENT_STOPPOISONINGCOMPLETE = "Event:StopPoisoningComplete";

            [Description("Triggers the event that will switch the commander flag to true on exit.")]
            public const string ACTIVITY_STOPPOISONINGCOMPLETE = "Activity:StopPoisoningComplete";

            [Description("Is Triggered when not all terminals in section 3 are used at least once.")]
            public const string EVENT_STOPPOISONINGFAILED = "Event:StopPoisoningFailed";

            [Description("Triggers the event that will switch the commander flag to true on exit.")]
            public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";

            [Description("Triggers the event that will switch the commander flag to true on exit.")]
            public const string ACTIVITY_MAPISPACIFIED = "Activity:MapIsPacified";
            
            [Description("Triggers the event witch switches the commander flag.")]            
            public const string EVENT_MAPISPACIFIED_NOALARM = "Event:MapIsPacified_NoAlarm";

            [Description("All conditions were fulfilled to start the primary objective.")]
            public const string EVENT_MAINOBJECTIVECOMPLETE = "Event:MainObjectiveComplete";

            [Description("Not all conditions were fulfilled to start the primary objective.")]
            public const string EVENT_MAINOBJECTIVEFAILED = "Event:MainObjectiveFailed";

            [Description("Technical Ai Event to disable the car tech.")]
            public const string EVENT_MAPFINISHED = "Event:MapFinished";

        }

        public class AreaOfInterests
        {
            [Description("AreaOfInterest where the Squad targets the base.")]
            public const string AOI_WATERBASIN = "AoI_WaterBasin";
            /// <summary>
            /// AOI_ALL has no Description, unlike AOI_WATERBASIN; the attribute is optional and
            /// does not change the value.
            /// </summary>
            public const string AOI_ALL = "AoI_All";
        }

        public class PatrolRoutes
        {
            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_FENCE = "PatrolRoute_Fence";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_BASIN_04 = "PatrolRoute_Basin_04";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_BASIN_02 = "PatrolRoute_Basin_02";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_STORAGE_01 = "PatrolRoute_Storage_01";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_BARRACKS_01 = "PatrolRoute_Barracks_01";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_BASIN_01 = "PatrolRoute_Basin_01";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_STORAGE_02 = "PatrolRoute_Storage_02";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_BARRACKS_02 = "PatrolRoute_Barracks_02";

            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_GATE_LEADER = "PatrolRoute_Gate_Leader";
            
            /// <summary>
            /// Of the routes here, only this one's Description names the commander rather than a
            /// squad.
            /// </summary>
            [Description("A patrolroute used by commander for pathfinding.")]
            public const string PATROLROUTE_BASIN_03 = "PatrolRoute_Basin_03";
            
            [Description("A patrolroute used by a squad.")]
            public const string PATROLROUTE_POISONEVENT = "PatrolRoute_PoisonEvent";
        }

        public class SquadIds
        {
            /// <summary>
            /// Each Tag is built once, when SquadIds is first used, and pairs a name with the
            /// shared "SquadTags" category. These instances belong to this map and are separate
            /// objects from same-named tags in other map classes.
            /// </summary>
            public static Tag Echo = new Tag("Echo", "SquadTags");
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
            public static Tag Tango = new Tag("Tango", "SquadTags");
            public static Tag Golf = new Tag("Golf", "SquadTags");
            public static Tag Uniform = new Tag("Uniform", "SquadTags");
            public static Tag Charlie = new Tag("Charlie", "SquadTags");
            public static Tag Delta = new Tag("Delta", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
            public static Tag India = new Tag("India", "SquadTags");
            public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag Commander = new Tag("Commander", "SquadTags");
        }
    }
}
