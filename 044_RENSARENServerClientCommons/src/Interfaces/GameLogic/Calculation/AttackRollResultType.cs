/*
 * The three outcomes of an attack roll: miss, hit or crit.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation
{
    public enum AttackRollResultType
    {
        Miss,
        Hit,
        Crit
    }
}
