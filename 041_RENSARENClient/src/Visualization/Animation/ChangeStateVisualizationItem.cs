/*
 * Wraps a state change of a visual entity as a queued visualization item. WantsVisualizationItem
 * accepts only the state ids that Execute handles. Execute then sends the state to the character
 * view model as an awareness state, or to the character controller as a visual state, depending on
 * which id range it falls in.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Animation
{
    public class ChangeStateVisualizationItem : AVisualizationItem
    {
        private readonly int mNewState;
        private readonly IVisualEntity mVisualEntity;
        public ChangeStateVisualizationItem(IVisualEntity visualEntity, int newState)
        {
            mVisualEntity = visualEntity;
            mNewState = newState;
        }
        public static bool WantsVisualizationItem(IVisualEntity visualEntity, int newState)
        {
            // The accepted set is the union of the two ranges dispatched in Execute. Any other id
            // yields false.
            if ((newState >= 1441793 && newState <= 1441795) || newState == 1441800 || (newState >= 1441805 && newState <= 1441808))
            {
                return true;
            }

            return false;
        }
        public override void Execute()
        {
            // These ids go to the awareness display. For example, 1441794 lies in the first range
            // and takes this branch.
            if ((mNewState >= 1441793 && mNewState <= 1441795) || mNewState == 1441800)
            {
                mVisualEntity.CharacterViewModel.UpdateAwarenessState(mNewState);
            }
            else if (mNewState >= 1441805 && mNewState <= 1441808)
            {
                // Ids from 1441805 to 1441808 go to the character controller instead.
                mVisualEntity.CharacterController.SetVisualState(mNewState);
            }
        }

        public override string ToString()
        {
            // The state is printed through GameLogicIDs.GetShortPropertyName rather than as a raw
            // number.
            return $"{nameof(ChangeStateVisualizationItem)}(entity: {mVisualEntity.Entity}, state: {GameLogicIDs.GetShortPropertyName(mNewState)})";
        }
    }
}
