/*
 * Builds the logic side of the shop menu background from a prefab path in the given asset bundle.
 * The prefab holds a root panel with a background sprite and intro and outro tweens. Elements are
 * created in the constructor, while animations wait for SetData. SetData receives the update
 * dispatcher, binds the tweens as the show and hide animations with a sound path for each, and
 * then initializes bindings and animations. Dispose releases the animations only if SetData ran,
 * then the bindings, then the base panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ShopMenuBackgroundPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ShopMenuBackgroundPanel
{
    public class ShopMenuBackgroundPanelLogic : AParsedUserInterfaceBase, IShopMenuBackgroundPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetData runs. The null check in Dispose covers a panel that is disposed
        /// without ever receiving data.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// ShopMenuBackgroundPanel
        /// </summary>
        public ILogicPanel ShopMenuBackgroundPanel { get; private set; }
        /// <summary>
        /// Background
        /// </summary>
        public ILogicSprite Background { get; private set; }
        /// <summary>
        /// ShopMenuBackgroundPanelIntroTween
        /// </summary>
        public ILogicTweener ShopMenuBackgroundPanelIntroTween { get; private set; }
        /// <summary>
        /// ShopMenuBackgroundPanelOutroTween
        /// </summary>
        public ILogicTweener ShopMenuBackgroundPanelOutroTween { get; private set; }

        public ShopMenuBackgroundPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/ShopMenuBackgroundPanel", source)
        {
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Starts a new list. Each child is registered here and in the root's Children, while
            // the root itself is only stored as Panel.
            this.LogicElementList = new List<ILogicElement>();
            this.ShopMenuBackgroundPanel = new LogicPanel(null, "/ShopMenuBackgroundPanel/ShopMenuBackgroundPanel");
            this.Panel = this.ShopMenuBackgroundPanel;
            this.Background = new LogicSprite(this.ShopMenuBackgroundPanel, "/ShopMenuBackgroundPanel/Background");
            this.LogicElementList.Add(this.Background);
            this.ShopMenuBackgroundPanel.Children.Add(this.Background);
            this.ShopMenuBackgroundPanelIntroTween = new LogicTweener(this.ShopMenuBackgroundPanel, "/ShopMenuBackgroundPanel/ShopMenuBackgroundPanelIntroTween");
            this.LogicElementList.Add(this.ShopMenuBackgroundPanelIntroTween);
            this.ShopMenuBackgroundPanel.Children.Add(this.ShopMenuBackgroundPanelIntroTween);
            this.ShopMenuBackgroundPanelOutroTween = new LogicTweener(this.ShopMenuBackgroundPanel, "/ShopMenuBackgroundPanel/ShopMenuBackgroundPanelOutroTween");
            this.LogicElementList.Add(this.ShopMenuBackgroundPanelOutroTween);
            this.ShopMenuBackgroundPanel.Children.Add(this.ShopMenuBackgroundPanelOutroTween);
        }

        // USER STUFF

        public override void Dispose()
        {
            if (this.mAnimations != null)
                this.mAnimations.Dispose();
            this.mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUpdateDispatcher updateDispatcher)
        {
            this.mAnimations = new AnimationRepository(updateDispatcher);

            // Same show and hide binding as the category button panel, plus a sound resource path
            // for showing and another for hiding.
            this.mAnimations.BindBasicShowHideAnimation(
                "Sound/UI/Show_Window_Head_0000",
                "Sound/UI/Hide_Window_Head_0000",
                this.ShopMenuBackgroundPanelIntroTween,
                this.ShopMenuBackgroundPanelOutroTween,
                this
            );

            // Initialization comes after the binding, so both repositories start with the show and
            // hide animations already registered.
            this.mBindings.Initialize();
            this.mAnimations.Initialize();
        }
    }
}
