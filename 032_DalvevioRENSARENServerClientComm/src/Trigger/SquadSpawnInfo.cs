/*
 * Holds the squad ID and tag strings for a spawn; a new instance starts with the default squad ID
 * and an empty tag list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class SquadSpawnInfo
    {
        public const string DEFAULT_SQUAD_ID = "Default";
        public const string DEFAULT_MERC_SQUAD_ID = "Merc";

        public string SquadID { get; set; } = DEFAULT_SQUAD_ID;
        public List<string> SquadTagStrings { get; set; } = new List<string>();

        public SquadSpawnInfo()
        {
        }

        private SquadSpawnInfo(string squadId, List<string> squadTagStrings)
        {
            SquadID = squadId;
            SquadTagStrings = squadTagStrings;
        }

        public static SquadSpawnInfo Create(string squadId, List<string> squadTagStrings)
        {
            // Create keeps the passed list itself, whereas Copy gives the new instance its own
            // list.
            return new SquadSpawnInfo(squadId, squadTagStrings);
        }

        public SquadSpawnInfo Copy()
        {
            return new SquadSpawnInfo(SquadID, SquadTagStrings.ToList());
        }

        /// <summary>
        /// One shared instance with settable properties, so a change to it affects every reader;
        /// Copy it before changing.
        /// </summary>
        public static SquadSpawnInfo Default { get; } = new SquadSpawnInfo();
    }
}
