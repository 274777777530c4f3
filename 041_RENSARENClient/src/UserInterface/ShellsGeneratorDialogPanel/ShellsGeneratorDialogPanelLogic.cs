/*
 * Builds the logic-side element tree for the shells generator dialog prefab in the given asset
 * bundle, then fills it from a shell view model and hooks up show and hide animations. The
 * constructor registers eight children under one root panel: a button, four labels, a texture and
 * two tweeners. SetData can run more than once. Each call drops the previous animation repository,
 * disposes the binding repository and binds the title, icon, name, cost and description text into
 * it. It sets the button caption directly, wires the intro and outro tweeners to a show/hide
 * animation with two sounds, and initializes the bindings and then the animations. mAnimations
 * exists only after the first SetData, which is why Dispose checks it for null.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ShellsGeneratorDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.UserInterface.Animations;

namespace RENSAREN.Client.UserInterface.ShellsGeneratorDialogPanel
{
    public class ShellsGeneratorDialogPanelLogic : AParsedUserInterfaceBase, IShellsGeneratorDialogPanel
    {
        /// <summary>
        /// This stays null until the first SetData call, because it needs the UI context's update
        /// dispatcher and only SetData receives that context.
        /// </summary>
        private AnimationRepository mAnimations;
        public ILogicPanel ShellsGeneratorDialogPanel { get; private set; }
        public ILogicButton ContinueButton { get; private set; }
        public ILogicLabel Costs { get; private set; }
        public ILogicLabel Description { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }	
        public ILogicLabel Name { get; private set; }        
        public ILogicLabel Title { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The base receives the prefab path inside the bundle. The element tree is built right
        /// away, so every element property is set once construction returns.
        /// </summary>
        public ShellsGeneratorDialogPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ShellsGeneratorDialogPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root has a null parent and is also stored in the base's Panel. It is not added
            // to LogicElementList; only its children are.
            ShellsGeneratorDialogPanel = new LogicPanel(null, "/ShellsGeneratorDialogPanel/ShellsGeneratorDialogPanel");
            Panel = ShellsGeneratorDialogPanel;

            ContinueButton = new LogicButton(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/ContinueButton");
            LogicElementList.Add(ContinueButton);
            ShellsGeneratorDialogPanel.Children.Add(ContinueButton);

            Costs = new LogicLabel(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/CostsGroup/Costs");
            LogicElementList.Add(Costs);
            ShellsGeneratorDialogPanel.Children.Add(Costs);

            Description = new LogicLabel(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/DescriptionGroup/Description");
            LogicElementList.Add(Description);
            ShellsGeneratorDialogPanel.Children.Add(Description);

            Icon = new LogicSimpleTexture(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/Icon");
            LogicElementList.Add(Icon);
            ShellsGeneratorDialogPanel.Children.Add(Icon);

            // IntroTween and OutroTween are registered like the visible elements, and SetData
            // later hands them to BindBasicShowHideAnimation.
            IntroTween = new LogicTweener(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ShellsGeneratorDialogPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ShellsGeneratorDialogPanel.Children.Add(OutroTween);

            Name = new LogicLabel(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/NameGroup/Name");
            LogicElementList.Add(Name);
            ShellsGeneratorDialogPanel.Children.Add(Name);

            Title = new LogicLabel(ShellsGeneratorDialogPanel, "/ShellsGeneratorDialogPanel/TitleGroup/Title");
            LogicElementList.Add(Title);
            ShellsGeneratorDialogPanel.Children.Add(Title);
        }

        public override void Dispose()
        {
            // If SetData never ran, no animation repository exists, so the check is needed here.
            if (mAnimations != null)
                mAnimations.Dispose();
            
            mBindings.Dispose();
            base.Dispose();
        }

        #region IUserInterfaceBase
        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
        }

        public void SetData(IShellContentViewModel viewModel, IUIContext uiContext)
        {
            // A new animation repository is created on every call, and the one from an earlier
            // call is disposed first.
            if (mAnimations != null)
                mAnimations.Dispose();
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The same readonly repository is disposed here and then reused for the new BindOnce
            // calls below.
            mBindings.Dispose();

            // The title comes from a fixed localization key, not from the view model.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("ShellGeneratorScreen_ShellGeneratedTitle"), Utilities.Element.Text(Title));

            mBindings.BindOnce(viewModel.Icon, Utilities.Image.Texture(Icon), Utilities.IconPathes.Pose);
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.Name), Utilities.Element.Text(Name));
            // The skill's aether cost is formatted with the invariant culture, so the number does
            // not follow the thread's locale. It is then passed as an argument to the
            // ShellGeneratorScreen_AetherCosts text; for example, a cost of 40 goes in as "40".
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("ShellGeneratorScreen_AetherCosts", viewModel.Skill.AetherCosts.ToString(CultureInfo.InvariantCulture)), Utilities.Element.Text(Costs));
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.Description), Utilities.Element.Text(Description));

            // The button caption is assigned straight to the element rather than registered as a
            // binding, so it stays outside mBindings.
            ContinueButton.Text = LocalizationManager.Instance.TranslateText("ShellGeneratorDialog_ContinueMessage");

            // This wires both tweeners and the two sound asset paths to this panel's show and
            // hide.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Collect_Aether_Shell_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);

            // Bindings are initialized before animations, so the texts and icon are set up by the
            // time the animation repository starts.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
        #endregion
    }
}
