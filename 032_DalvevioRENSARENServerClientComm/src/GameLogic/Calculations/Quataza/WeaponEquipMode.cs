/*
 * Direction for cycling through weapons: the next one or the previous one.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public enum WeaponEquipMode
    {
        Next,
        Previous,
    }
}
