/*
 * Wires a scene's loadout panels to one shared selected-content observable, and creates currency
 * button panels anchored to logic game objects. The active, black-screen and info loadout panels
 * all get the same selection and UI context, plus references to one another. Each currency button
 * goes through the same steps: construct it, add it to the scene under a dynamic anchor, reset its
 * transform, bind its data, then set its depth. Both public hard-currency setups go through one
 * internal helper and differ only in the dismissal-discount flag they pass.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActivePanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActiveBlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ButtonRoundLtRPanel;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface
{
    public static class SceneExtensions
    {
        public static void SetupLoadoutActivePanel(
            this ABaseUserInterfaceScene scene,
            ILoadoutContentActivePanel loadoutContentActivePanel,
            ILoadoutContentActiveBlackScreenPanel loadoutContentActiveBlackScreenPanel,
            IObservableVariable<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> selectedContent,
            ILoadoutContentInfoPanel loadoutContentInfoPanel,
            bool isLoadout,
            ILoadoutManagmentService loadoutManagementService,
            IBalanceViewModels balanceViewModels,
            IUIContext uiContext)
        {             
            // The active panel is bound first and gets the info panel, the loadout flag, the
            // management service and the balance view models; the other two panels only get the
            // selection and references to their sibling panels.
            loadoutContentActivePanel.SetData(selectedContent, loadoutContentInfoPanel, isLoadout, loadoutManagementService, balanceViewModels, uiContext);
            loadoutContentActiveBlackScreenPanel.SetData(selectedContent, loadoutContentActivePanel, loadoutContentInfoPanel, uiContext);

            // The info panel gets the active panel back, so the info and active panels each hold a
            // reference to the other.
            loadoutContentInfoPanel.SetData(selectedContent, loadoutContentActivePanel, uiContext);
        }

        public static ButtonRoundLtRPanelLogic SetupSoftCurrencyButton(
            this ABaseUserInterfaceScene scene, 
            IObservableValue<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> selectedContent, 
            ILogicGameObject scAnchor,
            int depth,
            IUIContext uiContext)
        {
            var result = new ButtonRoundLtRPanelLogic();
            // The panel is added under a wrapper around the anchor's GameObject before its
            // transform is reset and its data bound.
            scene.AddPanel(result, new DynamicAnchorWrapper(scAnchor.ConnectorComponent.GameObject));
            result.ResetTransform();
            result.SetDataForSoftCurrency(selectedContent, uiContext);
            // Depth is assigned last, after the data binding, so the caller's value is the one the
            // panel keeps.
            result.Panel.Depth = depth;
            return result;
        }

        public static ButtonRoundLtRPanelLogic SetupHardCurrencyButtonWithDismissalDiscount(
            this ABaseUserInterfaceScene scene,
            IObservableValue<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> selectedContent,
            ILogicGameObject hcAnchor,
            int depth,
            IUIContext uiContext)
        {
            // Same as SetupHardCurrencyButton, except it passes true for the dismissal-discount
            // flag.
            return InternSetupHardCurrencyButton(scene, selectedContent, hcAnchor, depth, true, uiContext);
        }

        public static ButtonRoundLtRPanelLogic SetupHardCurrencyButton(
            this ABaseUserInterfaceScene scene,
            IObservableValue<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> selectedContent,
            ILogicGameObject hcAnchor,
            int depth,
            IUIContext uiContext)
        {
            return InternSetupHardCurrencyButton(scene, selectedContent, hcAnchor, depth, false, uiContext);
        }

        /// <summary>
        /// Shares the construct, add, reset, bind and depth sequence with SetupSoftCurrencyButton,
        /// but binds hard-currency data; the anchor parameter is named scAnchor even though callers
        /// pass hcAnchor.
        /// </summary>
        static ButtonRoundLtRPanelLogic InternSetupHardCurrencyButton(
            this ABaseUserInterfaceScene scene,
            IObservableValue<Interfaces.ViewModels.MetaUI.Content.IContentViewModel> selectedContent,
            ILogicGameObject scAnchor,
            int depth,
            bool dismissalDiscount,
            IUIContext uiContext)
        {
            var result = new ButtonRoundLtRPanelLogic();
            scene.AddPanel(result, new DynamicAnchorWrapper(scAnchor.ConnectorComponent.GameObject));
            result.ResetTransform();
            result.SetDataForHardCurrency(selectedContent, dismissalDiscount, uiContext);
            result.Panel.Depth = depth;
            return result;
        }

        /// <summary>
        /// Reads the current value of IsShowHideAnimating, so the result is true only while no show
        /// or hide animation is running.
        /// </summary>
        public static bool NotShowHideAnimating(this IUserInterfaceBase scene)
        {
            return !scene.IsShowHideAnimating.Value;
        }
    }
}
