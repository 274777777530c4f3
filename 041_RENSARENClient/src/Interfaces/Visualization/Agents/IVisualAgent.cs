using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// Status window agent used to display in the screen characters state changes and turn sequence.
    /// </summary>
    public interface IVisualAgent : IVisualEntity, IUpdateable, ITimelineEntity, IHoverableEntity
	{
        
        /// <summary>
        /// Game data backing the status display.
        /// </summary>
        ICharacterData CharacterData { get; }
    }
}
