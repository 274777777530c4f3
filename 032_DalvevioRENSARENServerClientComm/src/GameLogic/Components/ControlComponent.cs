/*
 * Records which player controls an entity and whether the AI drives it. Both values are saved and
 * can be changed later with UpdateControlInformation. Instantiate produces a separate component
 * with the same two values.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class ControlComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public int PlayerId { get; set; }

        [IncludeInSavegame]
        public bool IsAIControlled { get; set; }

        [UsedImplicitly]
        public ControlComponent()
        { }

        private ControlComponent(int playerId, bool isAIControlled)
        {
            PlayerId = playerId;
            IsAIControlled = isAIControlled;
        }

        public object Instantiate()
        {
            return new ControlComponent(PlayerId, IsAIControlled);
        }

        public void UpdateControlInformation(int playerId, bool isAIControlled)
        {
            PlayerId = playerId;
            IsAIControlled = isAIControlled;
        }

        /// <summary>
        /// Human players get their own id, with the AI flag off.
        /// </summary>
        public static ControlComponent CreateForHumanPlayer(int playerId)
        {
            return new ControlComponent(playerId, false);
        }

        public static ControlComponent CreateForAI()
        {
            // The AI factory sets the player id to int.MaxValue instead of taking one, with the AI
            // flag on.
            return new ControlComponent(int.MaxValue, true);
        }
    }
}
