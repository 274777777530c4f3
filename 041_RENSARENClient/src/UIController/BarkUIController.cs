/*
 * Pauses idle barks on every visual entity in a shared observable collection while the controller
 * is shown, and resumes them when it is hidden. No UI object is passed to the base controller.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.UIController
{
    public class BarkUIController : AnUIController
    {
        /// <summary>
        /// The collection is held by reference, so each Show call iterates whatever entities it
        /// contains at that moment.
        /// </summary>
        private readonly IObservableCollection<IVisualEntity> mVisualEntities;

        public BarkUIController(IObservableCollection<IVisualEntity> visualEntities):base(null)
        {
            mVisualEntities = visualEntities;
        }


        /// <summary>
        /// Pauses the idle barks of all visual entities when shown and resumes them otherwise.
        /// </summary>
        public override void Show(bool active)
        {
            if (active)
            {
                foreach (var entity in mVisualEntities)
                {
                    entity.PauseIdleBarks();
                }
            }
            else
            {
                foreach (var entity in mVisualEntities)
                {
                    entity.ResumeIdleBarks();
                }
            }
        }
    }
}
