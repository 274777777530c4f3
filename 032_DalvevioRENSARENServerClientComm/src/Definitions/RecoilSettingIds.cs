/*
 * Recoil setting IDs. Undefined is 0 and the rest take implicit values 1 to 10, so inserting a
 * member shifts every later value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public enum RecoilSettingIds
  {
    Undefined = 0,

    PistolLight,
    PistolHeavy,

    SmgLight,
    SmgHeavy,

    ShotgunLight,
    ShotgunHeavy,

    RifleLight,
    RifleHeavy,

    HeavyMgLight,
    HeavyMgHeavy
  }
}
