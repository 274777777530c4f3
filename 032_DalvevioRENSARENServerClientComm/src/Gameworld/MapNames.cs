/*
 * Holds map names as string constants, grouped in nested static classes for general maps, four
 * acts and three mission layouts. Each one is a C# const, so its value is compiled into every
 * caller, and code in other assemblies that uses a constant must be rebuilt after its value
 * changes. The group a constant sits in does not follow the number prefix of its string.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public static class MapNames
    {
        public static class General
        {
            public const string ARRIVAL = "00-01_Arrival";
            public const string WORLD_MAP = "00-00_WorldMap";
        }

        #region Act1
        public static class Act1
        {

            /// <summary>
            /// DUNGEON and SEWER share the 01-01 prefix, so the prefix alone does not identify a
            /// map.
            /// </summary>
            public const string DUNGEON = "01-01_Dungeon";
            public const string SEWER = "01-01_Sewer";
            public const string FRYING_PAN = "01-02_FryingPan";
            public const string ROADFORK = "01-08_RoadFork";
            public const string AID_STATION = "01-05_AidStation";
            /// <summary>
            /// Sits in Act1 while its string starts with 02 and ends in _Rework; both parts belong
            /// to the exact name.
            /// </summary>
            public const string BLISS_COLLECTION = "02-01_BlissCollection_Rework";
            public const string HOMING_BEACON = "01-04_HomingBeacon";
            public const string SMALL_MILITARY_BASE = "01-09_SmallMilitaryBase";
            public const string THE_BRIDGE = "01-06_TheBridge";

        }
        #endregion

        #region Act2
        public static class Act2
        {
            public const string FIDELS_HIDEOUT = "02-02_FidelsHideout";
            /// <summary>
            /// Grouped under Act2 while its string carries the 01-07 prefix.
            /// </summary>
            public const string RESERVOIR = "01-07_Reservoir";
            public const string PRISON = "02-02_Prison";
            public const string GUARD_BASE ="02-07_GuardBase";
            public const string RADIO_TOWER ="02-03_RadioTower";
            public const string REBEL_HIDEOUT = "02-06_RebelHideout";
        }
        #endregion

        #region Act3
        public static class Act3
        {
            public const string BLACK_MERC_BASE = "03-01_BlackMercBase";
            public const string HARBOR = "03-02_Harbor";
            public const string RESEARCH_LAB = "03-03_ResearchLab";
            public const string BLISSED_VILLAGE = "03-04_BlissedVillage";
            public const string HIDDEN_TREASURE ="03-05_HiddenTreasure";
        }
        #endregion

        #region Act4
        public static class Act4
        {
            public const string CASTLE_GATE = "04-01_CastleGate";
            public const string CASTLE_INDOOR = "04-02_CastleIndoor";
        }
        #endregion

        #region LeftToRightMissions
        public static class LeftToRight
        {
            /// <summary>
            /// AMBUSH_1 and AMBUSH_2 both end in _01 and differ only in their 06-01 and 06-02
            /// prefixes, and the convoys follow the same pattern.
            /// </summary>
            public const string AMBUSH_1 = "06-01_Ambush_LtR_01";
            public const string AMBUSH_2 = "06-02_Ambush_LtR_01";
            public const string CONVOY_1 = "06-01_Convoy_LtR_01";
            public const string CONVOY_2 = "06-02_Convoy_LtR_01";
        }
        #endregion

        #region RightToLeftMissions
        /// <summary>
        /// Uses the same constant names as LeftToRight with RtL in place of LtR in every value, so
        /// the class name picks the direction.
        /// </summary>
        public static class RightToLeft
        {
            public const string AMBUSH_1 = "06-01_Ambush_RtL_01";
            public const string AMBUSH_2 = "06-02_Ambush_RtL_01";
            public const string CONVOY_1 = "06-01_Convoy_RtL_01";
            public const string CONVOY_2 = "06-02_Convoy_RtL_01";
        }
        #endregion

        #region CrossroadsMissions
        /// <summary>
        /// Both the ambush map and the convoy map here use the 06-03 prefix.
        /// </summary>
        public static class Crossroads
        {
            public const string AMBUSH_CROSSROADS_1 = "06-03_Ambush_Crossroads_01";
            public const string CONVOY_CROSSROADS_1 = "06-03_Convoy_Crossroads_01";
        }
        #endregion
    }
}
