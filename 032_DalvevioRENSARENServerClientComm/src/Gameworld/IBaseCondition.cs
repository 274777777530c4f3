namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Marks a condition that is also checked when only the base costs and conditions of an
    /// activity are evaluated; conditions without it are skipped then.
    /// </summary>
    public interface IBaseCondition
    {
    }
}
