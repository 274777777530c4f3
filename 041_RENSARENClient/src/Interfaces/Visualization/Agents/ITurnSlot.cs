namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// This interface is used by the visualization to 
    /// inquire about information regarding turns.
    /// Is comparable to the turn slot client interface in the clientEngine.
    /// </summary>
    public interface ITurnSlot {
        int Number { get; }
        bool IsEmpty { get; }
        ulong PlayerID { get; }
        IVisualAgent Character { get; }
    }
}
