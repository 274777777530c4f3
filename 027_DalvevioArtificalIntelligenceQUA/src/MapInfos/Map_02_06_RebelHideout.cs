/*
 * Lists the fixed identifiers for one map: nineteen Goalomat event keys, one area of interest and
 * fourteen squad Tags in the "SquadTags" category. The event keys name talks, flee orders, spawn
 * control and rebel death counts. This class holds only their strings and sets no order among
 * them. The Tags are built once, in declaration order, when SquadIds is first used.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_02_06_RebelHideout
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is finished")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Triggers the event witch switches the commander flag.")]
            public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";

            /// <summary>
            /// The three TalkTo keys and the per-person Flee keys use the same person names as
            /// their stems, so keep each name spelled the same across its keys.
            /// </summary>
            [Description("Is triggered when Interaction Veronique has been started")]
            public const string EVENT_TALKTOVERONIQUE = "Event:TalkToVeronique";

            [Description("Is triggered when Interaction Pedro has been started")]
            public const string EVENT_TALKTOPEDRO = "Event:TalkToPedro";

            [Description("Is triggered when Interaction Alvita1 has been started")]
            public const string EVENT_TALKTOALVITA = "Event:TalkToAlvita";

            [Description("Is triggered when explosion flags for the single bombs should be activated")]
            public const string EVENT_ACTIVATEEXPLOSIONS = "Event:ActivateExplosions";

            /// <summary>
            /// EVENT_FLEENAMED is a separate key from the three per-person flee keys below, and
            /// nothing here links it to them.
            /// </summary>
            [Description("Is triggered when the named npcs should flee")]
            public const string EVENT_FLEENAMED = "Event:FleeNamed";

            [Description("Is triggered when Alvita should flee")]
            public const string EVENT_FLEEALVITA = "Event:FleeAlvita";

            [Description("Is triggered when Veronique should flee")]
            public const string EVENT_FLEEVERONIQUE = "Event:FleeVeronique";

            [Description("Is triggered when Pedro should flee")]
            public const string EVENT_FLEEPEDRO = "Event:FleePedro";

            [Description("Is triggered when enemies should be spawned by the spawning manager")]
            public const string EVENT_SPAWNENEMIES = "Event:SpawnEnemies";

            /// <summary>
            /// The trailing 2 makes this value distinct from "Event:TalkToAlvita", so the two never
            /// collide.
            /// </summary>
            [Description("Is triggered when Alvita has been started to talk a second time")]
            public const string EVENT_TALKTOALVITA2 = "Event:TalkToAlvita2";

            [Description("Is triggered to enable the technical event to unlock the spawn manager")]
            public const string EVENT_ENABLESPAWNMANAGER = "Event:EnableSpawnManager";

            /// <summary>
            /// These values start with a digit after the colon, as in "Event:3RebelsDead". That is
            /// allowed inside a string, while the constant name keeps the EVENT_ prefix so it stays
            /// a valid C# identifier.
            /// </summary>
            [Description("Is triggered when 3 Rebels are dead")]
            public const string EVENT_3REBELSDEAD = "Event:3RebelsDead";

            [Description("Is triggered when 5 Rebels are dead")]
            public const string EVENT_5REBELSDEAD = "Event:5RebelsDead";

            [Description("Is triggered when all Rebels are dead")]
            public const string EVENT_ALLREBELSDEAD = "Event:AllRebelsDead";

            [Description("Is triggered when Rebels are still alive to announce information to the commander")]
            public const string EVENT_REBELSSURVIVED = "Event:RebelsSurvived";

            /// <summary>
            /// EVENT_STARTMAP is declared last, but the order in which constants are declared sets
            /// no order of use.
            /// </summary>
            [Description("Is triggered after the briefing")]
            public const string EVENT_STARTMAP = "Event:StartMap";
        }

        public class AreaOfInterests
        {
            public const string AOI_MAIN = "AoI_Main";
        }

        public class SquadIds
        {
            /// <summary>
            /// Fourteen Tags, Default among them, each pair their squad name with the "SquadTags"
            /// category. They are separate instances from same-named tags in the other map classes.
            /// </summary>
            public static Tag Zulu = new Tag("Zulu", "SquadTags");
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag Uniform = new Tag("Uniform", "SquadTags");
            public static Tag Yankee = new Tag("Yankee", "SquadTags");
            public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
            public static Tag Charlie = new Tag("Charlie", "SquadTags");
            public static Tag Golf = new Tag("Golf", "SquadTags");
            public static Tag Echo = new Tag("Echo", "SquadTags");
            public static Tag Whiskey = new Tag("Whiskey", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
            public static Tag Victor = new Tag("Victor", "SquadTags");
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
            public static Tag Delta = new Tag("Delta", "SquadTags");
            public static Tag Xray = new Tag("Xray", "SquadTags");
        }
    }
}
