/*
 * Builds the logic side of a shop category button from a prefab path in the given asset bundle.
 * The prefab holds a root panel with intro and outro tweens, a scale group, a toggle checkbox and
 * an icon sprite. The constructor creates these elements at once, but the animations only exist
 * after SetData runs. SetData takes the icon sprite name and the update dispatcher, binds the
 * tweens as this panel's show and hide animation, and then initializes bindings and animations.
 * Dispose releases the animations if SetData ran, then the bindings, then the base panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ShopCategoryButtonPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ShopCategoryButtonPanel
{
    public class ShopCategoryButtonPanelLogic : AParsedUserInterfaceBase, IShopCategoryButtonPanel
    {
        /// <summary>
        /// Created together with the instance, initialized in SetData, and disposed without a null
        /// check.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetData runs, which is why Dispose checks it first.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// ShopCategoryButtonPanel
        /// </summary>
        public ILogicPanel ShopCategoryButtonPanel { get; private set; }
        /// <summary>
        /// ShopCategoryButtonPanelIntroTween
        /// </summary>
        public ILogicTweener ShopCategoryButtonPanelIntroTween { get; private set; }
        /// <summary>
        /// ShopCategoryButtonPanelOutroTween
        /// </summary>
        public ILogicTweener ShopCategoryButtonPanelOutroTween { get; private set; }
        /// <summary>
        /// ScaleGroup
        /// </summary>
        public ILogicGameObject ScaleGroup { get; private set; }
        /// <summary>
        /// ToggleButton
        /// </summary>
        public ILogicCheckbox ToggleButton { get; private set; }
        /// <summary>
        /// Icon
        /// </summary>
        public ILogicSprite Icon { get; private set; }

        public ShopCategoryButtonPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ShopCategoryButtonPanel", source)
        {
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child is built with the root panel as its parent and a path inside the prefab
            // hierarchy. It is then added both to LogicElementList and to the root's Children.
            this.LogicElementList = new List<ILogicElement>();
            // The root panel has no parent and is not put in LogicElementList. It is stored as the
            // base class's Panel instead.
            this.ShopCategoryButtonPanel = new LogicPanel(null, "/ShopCategoryButtonPanel/ShopCategoryButtonPanel");
            this.Panel = this.ShopCategoryButtonPanel;
            this.ShopCategoryButtonPanelIntroTween = new LogicTweener(this.ShopCategoryButtonPanel, "/ShopCategoryButtonPanel/ShopCategoryButtonPanelIntroTween");
            this.LogicElementList.Add(this.ShopCategoryButtonPanelIntroTween);
            this.ShopCategoryButtonPanel.Children.Add(this.ShopCategoryButtonPanelIntroTween);
            this.ShopCategoryButtonPanelOutroTween = new LogicTweener(this.ShopCategoryButtonPanel, "/ShopCategoryButtonPanel/ShopCategoryButtonPanelOutroTween");
            this.LogicElementList.Add(this.ShopCategoryButtonPanelOutroTween);
            this.ShopCategoryButtonPanel.Children.Add(this.ShopCategoryButtonPanelOutroTween);
            this.ScaleGroup = new LogicGameObject(this.ShopCategoryButtonPanel, "/ShopCategoryButtonPanel/ScaleGroup");
            this.LogicElementList.Add(this.ScaleGroup);
            this.ShopCategoryButtonPanel.Children.Add(this.ScaleGroup);
            // ToggleButton and Icon sit under ScaleGroup in their prefab paths, yet they are added
            // straight to the root's Children, so that list stays flat.
            this.ToggleButton = new LogicCheckbox(this.ShopCategoryButtonPanel, "/ShopCategoryButtonPanel/ScaleGroup/ToggleButton");
            this.LogicElementList.Add(this.ToggleButton);
            this.ShopCategoryButtonPanel.Children.Add(this.ToggleButton);
            this.Icon = new LogicSprite(this.ShopCategoryButtonPanel, "/ShopCategoryButtonPanel/ScaleGroup/Icon");
            this.LogicElementList.Add(this.Icon);
            this.ShopCategoryButtonPanel.Children.Add(this.Icon);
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

        public void SetData(string icon, IUpdateDispatcher updateDispatcher)
        {
            this.mAnimations = new AnimationRepository(updateDispatcher);
            // The sprite name is set before MakePixelPerfect, so the sizing is done for the new
            // sprite and not the previous one.
            this.Icon.SpriteName = icon;
            this.Icon.MakePixelPerfect();

            // Binds the intro tween as the show animation and the outro tween as the hide
            // animation of this panel.
            this.mAnimations.BindBasicShowHideAnimation(
                this.ShopCategoryButtonPanelIntroTween,
                this.ShopCategoryButtonPanelOutroTween,
                this
            );

            // Bindings are initialized before animations, and both only after the binding above is
            // registered.
            this.mBindings.Initialize();
            this.mAnimations.Initialize();
        }
    }
}
