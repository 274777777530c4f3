namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions
{
    /// <summary>
    /// Marks the calculations that resolve an attack pattern for the conditions of an activity.
    /// </summary>
    public interface IAttackPatternCondition
    {
    }
}
