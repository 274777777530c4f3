namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
    /// <summary>
    /// One step a tutorial trigger runs; the client turns each kind into an executable action.
    /// </summary>
    public interface ITutorialAction
    {
    }
}
