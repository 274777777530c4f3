/*
 * Immutable count of standard, movement and resting actions an action costs, with four shared
 * presets for the common cases.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class NeededActions
    {
        /// <summary>
        /// The presets differ only in standard and movement counts. FullAction needs one of each,
        /// and every preset needs zero resting actions.
        /// </summary>
        public static readonly NeededActions NoAction = new NeededActions(0, 0, 0);
        public static readonly NeededActions MovementAction = new NeededActions(0, 1, 0);
        public static readonly NeededActions StandardAction = new NeededActions(1, 0, 0);
        public static readonly NeededActions FullAction = new NeededActions(1, 1, 0);

        public int StandardActions { get; private set; }
        public int MovementActions { get; private set; }
        /// <summary>
        /// Only settable through the constructor, so instances, including the shared presets, are
        /// not changed after creation.
        /// </summary>
        public int RestingActions { get; private set; }

        public NeededActions(int standardActions, int movementActions, int restingActions)
        {
            StandardActions = standardActions;
            MovementActions = movementActions;
            RestingActions = restingActions;
        }

        public override string ToString()
        {
            return $"Standard actions: {StandardActions}, movement actions: {MovementActions}, resting actions: {RestingActions}";
        }
    }
}
