/*
 * Wraps the achievement-missing dialog prefab in logic elements found by path. It then fills the
 * dialog with one achievement's lock title and icon, and wires the button, a back-input history
 * entry and the show/hide animations to the caller's callback. The constructor builds the element
 * tree, and SetData creates the bindings and animations and initializes them. Dispose releases the
 * animations, the input entry and the bindings before the base class.
 */
namespace RENSAREN.Client.UserInterface.AchievementMissingDialogPanel
{
    using global::Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    using UnityEngine;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    using RENSAREN;
    using RENSAREN.Client;
    using RENSAREN.Client.UserInterface;
    using RENSAREN.Client.UserInterface.Animations;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.AchievementMissingDialogPanel;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.LocalizationManagment;
    using RENSAREN.Client.UserInterface.Utilities;

    public class AchievementMissingDialogPanelLogic : AParsedUserInterfaceBase, IAchievementMissingDialogPanel
    {
        public ILogicPanel AchievementMissingDialogPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicSprite Icon { get; private set; }

        public ILogicGameObject AchievementLockGroup { get; private set; }

        public ILogicSimpleTexture AchievementLockIcon { get; private set; }

        public ILogicLabel AchievementLockText { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }


        /// <summary>
        /// Created in SetData from the UI context's update dispatcher, so it stays null until then.
        /// Dispose checks for that.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// History entry that runs the callback on back input. Dispose sets it to null after
        /// disposing it, so a second Dispose skips it.
        /// </summary>
        private IUserHistoryEntry mUserInputAction;

        /// <summary>
        /// Collects the bindings made in SetData. Initialize is called on it once all of them are
        /// registered.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public AchievementMissingDialogPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/AchievementMissingDialogPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Rebuilt from scratch here. Every wrapped element except the panel itself is added
            // both to this list and to the panel's children.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            AchievementMissingDialogPanel = new LogicPanel(null, @"/AchievementMissingDialogPanel/AchievementMissingDialogPanel");
            // Exposes the root panel to the base class through Panel.
            Panel = AchievementMissingDialogPanel;
            // Paths start at the prefab root, and each element gets the panel as its parent.
            Button = new LogicButton(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/ContentGroup/ButtonGroup/Button");
            LogicElementList.Add(Button);
            AchievementMissingDialogPanel.Children.Add(Button);
            Icon = new LogicSprite(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/ContentGroup/ButtonGroup/Button/Icon");
            LogicElementList.Add(Icon);
            AchievementMissingDialogPanel.Children.Add(Icon);
            AchievementLockGroup = new LogicGameObject(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/ContentGroup/AchievementLockGroup");
            LogicElementList.Add(AchievementLockGroup);
            AchievementMissingDialogPanel.Children.Add(AchievementLockGroup);
            AchievementLockIcon = new LogicSimpleTexture(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/ContentGroup/AchievementLockGroup/AchievementLockIcon");
            LogicElementList.Add(AchievementLockIcon);
            AchievementMissingDialogPanel.Children.Add(AchievementLockIcon);
            AchievementLockText = new LogicLabel(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/ContentGroup/AchievementLockGroup/AchievementLockText");
            LogicElementList.Add(AchievementLockText);
            AchievementMissingDialogPanel.Children.Add(AchievementLockText);
            // These two tweeners are later passed to BindBasicShowHideAnimation as the intro and
            // outro.
            IntroTween = new LogicTweener(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            AchievementMissingDialogPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(AchievementMissingDialogPanel, @"/AchievementMissingDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            AchievementMissingDialogPanel.Children.Add(OutroTween);
        }

        public override void Dispose()
        {
            // Null when SetData was never called.
            if (mAnimations != null)
                mAnimations.Dispose();

            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }

            mBindings.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// Shows the lock of the achievement the player still lacks. The button and the back input
        /// both run the callback; call this once per panel.
        /// </summary>
        public void SetData(RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.AchievementPresentationData achievementData, System.Action callback, IUIContext uiContext)
        {
            // Must exist before BindBasicShowHideAnimation below uses it.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // As in the other achievement locks, the translated title goes into the
            // "AchievementLock_Prefix" template.
            mBindings.BindOnce(achievementData.Title, Element.Text(AchievementLockText),
                t => LocalizationManager.Instance.TranslateText("AchievementLock_Prefix", LocalizationManager.Instance.TranslateText(t)));
            // An empty icon path leaves the prefab's lock icon in place.
            if (!string.IsNullOrEmpty(achievementData.Icon))
                mBindings.BindOnce(achievementData.Icon, Image.Texture(AchievementLockIcon));
            // Enables the lock group whatever its state in the prefab.
            mBindings.BindOnce(true, Element.Enabled(AchievementLockGroup));
            // A button click and the back input run the same callback.
            mBindings.Click(Button, callback);
            // The always-true predicate never blocks the back input through this entry. The entry
            // lives until Dispose.
            mUserInputAction = uiContext.UserInputHistory.CreateEntry(callback, () => true, "AchievementMissingDialog.Close");

            // Plays the show sound with the intro tween and the hide sound with the outro tween.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
            // Bindings are initialized before the animations, and only after every binding and the
            // click handler are registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Has no work to do, because the elements are created in the constructor and bound in
        /// SetData.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            
        }
    }
}
