namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Marks a cost that is also checked when only the base costs and conditions of an activity
    /// are evaluated; costs without it are skipped then.
    /// </summary>
    public interface IBaseCost
    {
    }
}
