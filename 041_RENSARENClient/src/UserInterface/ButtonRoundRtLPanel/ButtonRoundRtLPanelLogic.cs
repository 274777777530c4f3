/*
 * Builds the logic side of a round button panel from an asset bundle and wires it to metagame
 * data. The constructor creates logic elements for the panel root, its handle anchor, an intro
 * tweener, the button and its icon, each addressed by a path into the prefab. SetDataForInfo must
 * be called before the panel does anything: it skins the button from the UI configuration, ties
 * panel visibility to the selected content, and makes a click open an info scene. Dispose releases
 * the animation and binding repositories filled there.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ButtonRoundRtLPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ButtonRoundRtLPanel
{
    public class ButtonRoundRtLPanelLogic : AParsedUserInterfaceBase, IButtonRoundRtLPanel
    {
        private AnimationRepository mAnimations;
        private readonly BindingRepository mBindings = new BindingRepository();
        private ILogicPanel mButtonRoundRtLPanel;
        public ILogicPanel ButtonRoundRtLPanel
        {
            get { return mButtonRoundRtLPanel; }
            private set { mButtonRoundRtLPanel = value; }
        }

        private ILogicGameObject mHandleAnchor;
        public ILogicGameObject HandleAnchor
        {
            get { return mHandleAnchor; }
            private set { mHandleAnchor = value; }
        }

        private ILogicTweener mButtonIntro;
        public ILogicTweener ButtonIntro
        {
            get { return mButtonIntro; }
            private set { mButtonIntro = value; }
        }

        private ILogicButton mButton;
        public ILogicButton Button
        {
            get { return mButton; }
            private set { mButton = value; }
        }

        private ILogicSprite mIcon;
        public ILogicSprite Icon
        {
            get { return mIcon; }
            private set { mIcon = value; }
        }

        //Constructor
        public ButtonRoundRtLPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ButtonRoundRtLPanel", source)
        {
            CreateLogicInstances();
        }

        //LogicElement Instantiation
        private void CreateLogicInstances()
        {
            // The root panel gets a null parent and is stored in Panel rather than added to
            // LogicElementList, so the list holds only the four child elements.
            LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();

            ButtonRoundRtLPanel = new LogicPanel(null, "/ButtonRoundRtLPanel/ButtonRoundRtLPanel");
            Panel = ButtonRoundRtLPanel;

            HandleAnchor = new LogicGameObject(ButtonRoundRtLPanel, "/ButtonRoundRtLPanel/HandleAnchor");
            LogicElementList.Add(HandleAnchor);
            ButtonRoundRtLPanel.Children.Add(HandleAnchor);
                
            ButtonIntro = new LogicTweener(ButtonRoundRtLPanel, "/ButtonRoundRtLPanel/ButtonIntro");
            LogicElementList.Add(ButtonIntro);
            ButtonRoundRtLPanel.Children.Add(ButtonIntro);
                
            // Button and Icon sit under HandleAnchor/ButtonGroup in the prefab, yet each is
            // registered as a direct child of the root panel element, like HandleAnchor and
            // ButtonIntro.
            Button = new LogicButton(ButtonRoundRtLPanel, "/ButtonRoundRtLPanel/HandleAnchor/ButtonGroup/Button");
            LogicElementList.Add(Button);
            ButtonRoundRtLPanel.Children.Add(Button);
                
            Icon = new LogicSprite(ButtonRoundRtLPanel, "/ButtonRoundRtLPanel/HandleAnchor/ButtonGroup/Icon");
            LogicElementList.Add(Icon);
            ButtonRoundRtLPanel.Children.Add(Icon);
        }

        public override void Dispose()
        {
            // mAnimations is created only in SetDataForInfo, so it is still null if the panel is
            // disposed without ever receiving data, while mBindings is created with the object and
            // needs no check.
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        private void SetButtonSkin(UIButtonConfig buttonConfig)
        {
            // The icon and the four button state colours are bound once from the config; each
            // colour is converted with ToUnity before being handed to the button.
            mBindings.BindOnce(buttonConfig.Icon, Utilities.Sprite.Texture(Icon));

            mBindings.BindOnce(buttonConfig.Normal.ToUnity(), Button.NormalColor());
            mBindings.BindOnce(buttonConfig.Hover.ToUnity(), Button.HoverColor());
            mBindings.BindOnce(buttonConfig.Pressed.ToUnity(), Button.PressedColor());
            mBindings.BindOnce(buttonConfig.Disabled.ToUnity(), Button.DisabledColor());
        }

        public void SetDataForInfo(IObservableVariable<IContentViewModel> selectedContent, IUiConfiguration uiConfig, IInfoScreenFactory infoScreenFactory, IUserInterfaceScene scene, IUpdateDispatcher updateDispatcher)
        {
            // The animation repository needs the update dispatcher, which is why it is created
            // here rather than in the constructor.
            mAnimations = new AnimationRepository(updateDispatcher);
            SetButtonSkin(uiConfig.InfoButton);
        
            // Is<IContentViewModel>.NotNull is given to the visibility binding, so the panel is
            // visible while selectedContent holds a content and hidden while it is null.
            mBindings.Bind(selectedContent, Utilities.Panel.Visible(this), Is<IContentViewModel>.NotNull);
            
        
            mBindings.Click(Button, () => 
            {
                // The info scene is built for the content selected at click time, and its callback
                // shows this scene again when the info scene reports back.
                var infoScene = infoScreenFactory.CreateAndShowInfoScene(selectedContent.Value, s => scene.Show());
                // This scene is hidden first, and infoScene.Show is passed in to run afterwards,
                // so the two scenes are not shown together.
                scene.HideAndExecute(infoScene.Show);
            });

            // The bindings and animations are initialised only after all bindings and the click
            // handler above are registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
