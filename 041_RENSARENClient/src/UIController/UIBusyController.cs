/*
 * Binds the selection's busy flag to Update through a binding repository built in the constructor;
 * the input manager is kept for that handler.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.UIController
{
    public class UIBusyController
    {
        #region Variables

        private readonly IInputManager mInputManager;
        private InputMapObject mInputMapObject;

        #endregion

        #region Construction

        public UIBusyController(ISelection selectionManager, IInputManager inputManager)
        {
            mInputManager = inputManager;

            // The repository is a local, so this instance keeps no reference to it.
            BindingRepository bindingRepository = new BindingRepository();
            bindingRepository.Bind(selectionManager.IsBusy, Update);
            bindingRepository.Initialize();
        }

        #endregion

        private void Update(bool isBusy)
        {
        }
    }
}
