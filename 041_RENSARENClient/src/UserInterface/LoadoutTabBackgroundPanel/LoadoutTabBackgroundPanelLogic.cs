/*
 * Wraps a background panel for loadout tabs whose only behaviour is showing and hiding through an
 * intro and an outro tweener. The constructor builds the panel and both tweener wrappers from the
 * prefab. SetData creates the animation repository from the UI context's update dispatcher and
 * links the tweeners to this panel. It then initializes both repositories, and Dispose releases
 * them.
 */
namespace RENSAREN.Client.UserInterface.LoadoutTabBackgroundPanel
{
    using System.Collections.Generic;
    using Animations;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Interfaces.UserInterface;
    using Interfaces.UserInterface.LoadoutTabBackgroundPanel;
    using UnityEngine;

    public class LoadoutTabBackgroundPanelLogic : AParsedUserInterfaceBase, ILoadoutTabBackgroundPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;

        #region UIElements

        public ILogicPanel LoadoutTabBackgroundPanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public LoadoutTabBackgroundPanelLogic(AssetBundle source = null) : base("UserInterface/MetaUI/Panels/LoadoutTabBackgroundPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The two tweeners are listed and attached to the panel's children, while the root
            // panel is only assigned to Panel.
            LogicElementList = new List<ILogicElement>();            
            LoadoutTabBackgroundPanel = new LogicPanel(null, "/LoadoutTabBackgroundPanel/LoadoutTabBackgroundPanel");
            Panel = LoadoutTabBackgroundPanel;
            IntroTween = new LogicTweener(LoadoutTabBackgroundPanel, "/LoadoutTabBackgroundPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutTabBackgroundPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(LoadoutTabBackgroundPanel, "/LoadoutTabBackgroundPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutTabBackgroundPanel.Children.Add(OutroTween);            
        }

        protected override void InitializeLogicClass()
        {
        }

        #endregion

        public void SetData(IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The tweeners are linked to this panel before the repository is initialized.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }
                

        public override void Dispose()
        {
            // mAnimations is null if SetData was never called, whereas the bindings repository
            // exists from construction.
            if(mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
