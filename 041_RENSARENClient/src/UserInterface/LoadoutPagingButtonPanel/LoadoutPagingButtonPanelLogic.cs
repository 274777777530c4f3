/*
 * Builds the logic side of one paging arrow button for a loadout view, from a prefab at a fixed
 * resource path. The constructor creates the panel and its child element wrappers. SetData then
 * decides whether the instance is the left or the right arrow, and wires its icons, visibility,
 * enabled state and click. It ends by initializing the binding and animation repositories. Dispose
 * releases both repositories before the base class.
 */
namespace RENSAREN.Client.UserInterface.LoadoutPagingButtonPanel
{
    using System.Collections.Generic;
    using Animations;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Interfaces.UserInterface;
    using Interfaces.UserInterface.Paging;
    using UnityEngine;
    using Utilities;
    using Interfaces.UserInterface.LoadoutPagingButtonPanel;

    public class LoadoutPagingButtonPanelLogic : AParsedUserInterfaceBase, ILoadoutPagingButtonPanel
    {
        /// <summary>
        /// Created with the instance, so Dispose can always call it even when SetData never ran.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Stays null until SetData creates it from the UI context's update dispatcher.
        /// </summary>
        private AnimationRepository mAnimations;

        #region UIElements

        public ILogicPanel LoadoutPagingButtonPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicGameObject IconLeftGroup { get; private set; }
        public ILogicGameObject IconRightGroup { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        
        public LoadoutPagingButtonPanelLogic(AssetBundle source = null) : base("UserInterface/MetaUI/Panels/LoadoutPagingButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The root panel is assigned to Panel but not listed, while each child element is both
            // listed and attached to the panel's children. The icon groups sit under the Button in
            // their paths yet take the panel as parent.
            LogicElementList = new List<ILogicElement>();                      
            LoadoutPagingButtonPanel = new LogicPanel(null, "/LoadoutPagingButtonPanel/LoadoutPagingButtonPanel");
            Panel = LoadoutPagingButtonPanel;
            Button = new LogicButton(LoadoutPagingButtonPanel, "/LoadoutPagingButtonPanel/Button");
            LogicElementList.Add(Button);
            LoadoutPagingButtonPanel.Children.Add(Button);
            IconLeftGroup = new LogicGameObject(LoadoutPagingButtonPanel, "/LoadoutPagingButtonPanel/Button/IconLeftGroup");
            LogicElementList.Add(IconLeftGroup);
            LoadoutPagingButtonPanel.Children.Add(IconLeftGroup);
            IconRightGroup = new LogicGameObject(LoadoutPagingButtonPanel, "/LoadoutPagingButtonPanel/Button/IconRightGroup");
            LogicElementList.Add(IconRightGroup);
            LoadoutPagingButtonPanel.Children.Add(IconRightGroup);
            IntroTween = new LogicTweener(LoadoutPagingButtonPanel, "/LoadoutPagingButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutPagingButtonPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(LoadoutPagingButtonPanel, "/LoadoutPagingButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutPagingButtonPanel.Children.Add(OutroTween);            
        }

        protected override void InitializeLogicClass()
        {
        }

        #endregion

        public void SetData<T>(IPagingViewModel<T> pagingViewModel, bool isRightButton, IObservableValue<bool> pagingButtonsEnabled, IObservableVariable<bool> changeContentPrevious, IObservableVariable<bool> changeContentNext, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Exactly one icon group is enabled. For a right button the left group gets false and
            // the right group true, and a left button gets the reverse.
            mBindings.BindOnce(!isRightButton, IconLeftGroup.Enabled());
            mBindings.BindOnce(isRightButton, IconRightGroup.Enabled());
            // The enabled state follows pagingButtonsEnabled on either side, unlike visibility,
            // which depends on the side.
            mBindings.Bind(pagingButtonsEnabled, Button.Enabled());
            // A right button is visible only while HasNextPage holds, and a click sets
            // changeContentNext to true. A left button uses HasPreviousPage and
            // changeContentPrevious the same way. Nothing here resets the flag after setting it.
            if(isRightButton)
            {
                mBindings.Bind(pagingViewModel.HasNextPage, this.Visible());
                mBindings.Click(Button, () => changeContentNext.Value = true);
            }
            else
            {
                mBindings.Bind(pagingViewModel.HasPreviousPage, this.Visible());
                mBindings.Click(Button, () => changeContentPrevious.Value = true);
            }
            // Both repositories are initialized only after every binding above has been
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Releases the animation repository only if SetData created it, then the bindings, then
        /// the base panel.
        /// </summary>
        public override void Dispose()
        {
            if(mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
