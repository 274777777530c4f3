/*
 * Presence states with explicit values 0 to 24, so reordering members does not renumber them.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public enum RichPresence
  {
    /// <summary>
    /// 0 equals default(RichPresence), so an unset value reads as MainMenu.
    /// </summary>
    MainMenu = 0,
    WorldMap = 1,
    WorldMapPhase1 = 2,
    WorldMapPhase2 = 3,
    WorldMapPhase3 = 4,
    BattleMap = 5,
    FryingPan = 6,
    BlissCollection = 7,
    AidStation = 8,
    RoadFork = 9,
    HomingBeacon = 10,
    SmallMilitaryBase = 11,
    TheBridge = 12,
    Reservoir = 13,
    Prison = 14,
    RadioTower = 15,
    FidelsHideout = 16,
    RebelHideout = 17,
    GuardBase = 18,
    BlackMercBase = 19,
    ResearchLab = 20,
    Harbor = 21,
    BlissedVillage = 22,
    HiddenTreasure = 23,
    Castle = 24
  }
}
