/*
 * Shows an info panel with the details of a loadout item or of the character shown in a mission,
 * built from a prefab that is loaded by its resource path. The constructor wraps the prefab's
 * child objects as logic elements. One of the two SetData overloads that take a UI context then
 * sets the panel's start offset and alpha, creates the animation repository, binds visibility and
 * defines the show and hide sequences. The content SetData overloads and OnCharacterChanged
 * rebuild ContentTable from scratch through the Add helpers, and each helper also records its
 * child panel in mInfoPanels. The show sequence reads that list to raise each child's alpha, and
 * Dispose releases the animations and bindings.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using System.Collections.Generic;
using Dalvevio.Unity;
using RENSAREN.Client.UserInterface.InfoIconTextPanel;
using RENSAREN.Client.UserInterface.InfoStatPanel;
using RENSAREN.Client.UserInterface.InfoTextHeaderPanel;
using RENSAREN.Client.UserInterface.InfoTextPanel;
using RENSAREN.Client.UserInterface.InfoTextSmallPanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.LoadoutContentInfoPanel
{
    public class LoadoutContentInfoPanelLogic
        : AParsedUserInterfaceBase
        , ILoadoutContentInfoPanel
    {
        /// <summary>
        /// Localization key for the header placed above the super and ultimate skills in both
        /// character layouts.
        /// </summary>
        private const string AetherSkillTitleKey = "InfoTextHeaderPanel_AetherSkillsTitle";

        /// <summary>
        /// Both context-taking SetData overloads add their bindings here, and they take effect once
        /// Initialize is called. Dispose releases them.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Null until a context-taking SetData runs, which is why Dispose checks it. Each such call
        /// creates a new repository tied to the context's update dispatcher.
        /// </summary>
        private AnimationRepository mAnimations = null;

        /// <summary>
        /// Assigned only by the loadout overload of SetData; Show reads it to decide whether to
        /// open.
        /// </summary>
        private IObservableVariable<IContentViewModel> mSelectedContent = null;

        /// <summary>
        /// Child panels currently in ContentTable. Every rebuild clears the list together with the
        /// table so the two stay in step, and the show sequence sets alpha 1 on each entry.
        /// </summary>
        private List<IUserInterfaceBase> mInfoPanels = new List<IUserInterfaceBase>();


        #region === ILoadoutContentInfoPanel ===

        public ILogicPanel LoadoutContentInfoPanel { get; private set; }
        public ILogicGameObject ButtonGroup { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicTable ContentTable { get; private set; }
        public ILogicTweener IntroMetaTween { get; private set; }
        public ILogicTweener OutroMetaTween { get; private set; }
        public ILogicTweener IntroCombatTween { get; private set; }
        public ILogicTweener OutroCombatTween { get; private set; }
        public ILogicTweener IntroAlphaTween { get; private set; }
        public ILogicGameObject CombatGroup { get; private set; }
        public ILogicLabel Name { get; private set; }
        public ILogicSimpleTexture FactionTexture { get; private set; }

        #endregion


        /// <summary>
        /// Builds all element wrappers in the constructor, so every element property is non-null
        /// before any SetData or InitializeLogicClass can use it.
        /// </summary>
        public LoadoutContentInfoPanelLogic(UnityEngine.AssetBundle source = null) : base("UserInterface/MetaUI/Panels/LoadoutContentInfoPanel", source)
        {
            CreateLogicInstances();
        }


        #region === CreateLogicInstances ===

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The root panel has no parent and is not added to its own Children. Assigning it to
            // Panel makes base-class operations such as showing, hiding and alpha act on it.
            LoadoutContentInfoPanel = new LogicPanel(
                null,
                "/LoadoutContentInfoPanel/LoadoutContentInfoPanel");
            Panel = LoadoutContentInfoPanel;

            // Every element below follows the same pattern: it is parented to the root, addressed
            // by a path from the prefab root, and registered in both LogicElementList and the
            // root's Children. A new element needs both registrations.
            ButtonGroup = new LogicGameObject(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/ButtonGroup");
            LogicElementList.Add(ButtonGroup);
            LoadoutContentInfoPanel.Children.Add(ButtonGroup);

            Button = new LogicButton(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/ButtonGroup/Border/Button");
            LogicElementList.Add(Button);
            LoadoutContentInfoPanel.Children.Add(Button);

            ContentTable = new LogicTable(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/InfoGroup/ContentTable");
            LogicElementList.Add(ContentTable);
            LoadoutContentInfoPanel.Children.Add(ContentTable);

            // The Meta tween pair is used by the loadout SetData and the Combat pair by the
            // mission SetData. IntroAlphaTween is used by both.
            IntroMetaTween = new LogicTweener(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/IntroMetaTween");
            LogicElementList.Add(IntroMetaTween);
            LoadoutContentInfoPanel.Children.Add(IntroMetaTween);

            OutroMetaTween = new LogicTweener(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/OutroMetaTween");
            LogicElementList.Add(OutroMetaTween);
            LoadoutContentInfoPanel.Children.Add(OutroMetaTween);

            IntroCombatTween = new LogicTweener(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/IntroCombatTween");
            LogicElementList.Add(IntroCombatTween);
            LoadoutContentInfoPanel.Children.Add(IntroCombatTween);

            OutroCombatTween = new LogicTweener(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/OutroCombatTween");
            LogicElementList.Add(OutroCombatTween);
            LoadoutContentInfoPanel.Children.Add(OutroCombatTween);

            IntroAlphaTween = new LogicTweener(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/IntroAlphaTween");
            LogicElementList.Add(IntroAlphaTween);
            LoadoutContentInfoPanel.Children.Add(IntroAlphaTween);

            CombatGroup = new LogicGameObject(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/CombatGroup");
            LogicElementList.Add(CombatGroup);
            LoadoutContentInfoPanel.Children.Add(CombatGroup);

            // Name and FactionTexture sit under CombatGroup and are filled only in
            // OnCharacterChanged.
            Name = new LogicLabel(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/CombatGroup/Name");
            LogicElementList.Add(Name);
            LoadoutContentInfoPanel.Children.Add(Name);

            FactionTexture = new LogicSimpleTexture(
                LoadoutContentInfoPanel,
                "/LoadoutContentInfoPanel/CombatGroup/FactionGroup/FactionTexture");
            LogicElementList.Add(FactionTexture);
            LoadoutContentInfoPanel.Children.Add(FactionTexture);
        }

        #endregion


        #region === InitializeLogicClass ===

        protected override void InitializeLogicClass()
        {
            // CombatGroup stays hidden until OnCharacterChanged, the only place that makes it
            // visible.
            ButtonGroup.IsEnabled = false;
            CombatGroup.Visible = false;
        }

        #endregion


        #region === SetData ===

        public void SetData(
            IObservableVariable<IContentViewModel> selectedContent,
            IUserInterfaceBase loadoutContentActivePanel, 
            IUIContext uiContext)
        {
            // Start state before the show sequence runs: offset 300 units to the left and fully
            // transparent. The mission overload uses +300 instead.
            LoadoutContentInfoPanel.LocalPosition = new UnityEngine.Vector3(-300.0f, 0.0f, 0.0f);
            LoadoutContentInfoPanel.Alpha = 0;

            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            mSelectedContent = selectedContent;
            // The panel's visibility follows whether a content item is selected: a null selection
            // hides it, and a non-null selection shows it.
            mBindings.Bind(selectedContent, Utilities.Panel.Visible(this), Is<IContentViewModel>.NotNull);

            // Show sequence: wait 0.25 s, run the alpha tween, set every recorded child panel to
            // full alpha, play the sound, then run the meta intro tween before ShowFinished.
            // Children added after this step keep whatever alpha they were created with.
            mAnimations.OnShow(this)
                .Wait(0.250f)
                .Tween(IntroAlphaTween)
                .Do(() => mInfoPanels.Apply(p => p.Panel.Alpha = 1.0f))
                .Do(() => SoundManager.PlaySound("Sound/UI/XP_Gained_0001", AudioChannel.ChannelType.UserInterface))
                .Tween(IntroMetaTween)
                .Do(ShowFinished);

            // The hide sequence plays the sound first and calls HideFinished only after the outro
            // tween completes.
            mAnimations.OnHide(this)
                .Do(() => SoundManager.PlaySound("Sound/UI/XP_Gained_0001", AudioChannel.ChannelType.UserInterface))
                .Tween(OutroMetaTween)
                .Do(HideFinished);

            // Called after all bindings and both sequences are registered, so everything defined
            // above is in place when they start.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Mission variant. mSelectedContent stays null here, so Show never blocks opening.
        /// </summary>
        public void SetData(IMissionViewModel missionViewModel, ObservableBool showSkillDescriptions, IUIContext uiContext)
        {
            LoadoutContentInfoPanel.LocalPosition = new UnityEngine.Vector3(300.0f, 0.0f, 0.0f);
            LoadoutContentInfoPanel.Alpha = 0;

            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // OnCharacterChanged receives each non-null shown character, together with a
            // BindingRepository that it binds that character's fields into.
            mBindings.BindHierarchicalNotNull<ICharacterViewModel>(missionViewModel.CharacterSelection.ShownCharacter, OnCharacterChanged);
            // Here visibility follows the skill-description flag instead of a selection.
            mBindings.Bind(showSkillDescriptions, Utilities.Panel.Visible(this));

            // Same shape as the loadout sequence, but with a 0.05 s wait and the combat tweens.
            mAnimations.OnShow(this)
                .Wait(0.05f)
                .Tween(IntroAlphaTween)
                .Do(() => mInfoPanels.Apply(p => p.Panel.Alpha = 1.0f))
                .Do(() => SoundManager.PlaySound("Sound/UI/XP_Gained_0001", AudioChannel.ChannelType.UserInterface))
                .Tween(IntroCombatTween)
                .Do(ShowFinished);

            mAnimations.OnHide(this)
                .Do(() => SoundManager.PlaySound("Sound/UI/XP_Gained_0001", AudioChannel.ChannelType.UserInterface))
                .Tween(OutroCombatTween)
                .Do(HideFinished);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        #endregion


        #region === SetData2 ===

        /// <summary>
        /// Shell layout: spacing, stat rows, spacing, then the translated skill description. Each
        /// content overload starts by clearing both the list and the table, so repeated calls
        /// replace the content instead of adding to it. Each one ends with a final Reposition.
        /// </summary>
        public void SetData(IShellContentViewModel shell)
        {
            mInfoPanels.Clear();
            ContentTable.ClearAllContent();
            ContentTable.AddSpacing();
            AddStatusPanels(shell);
            ContentTable.AddSpacing();
            AddTextElement(LocalizationManager.Instance.TranslateText(shell.Skill.Description));
            ContentTable.Reposition();
        }

        /// <summary>
        /// Character layout: stat rows followed directly by the base skill text, then the aether
        /// header with the super and ultimate skills, each shown as a name line and an icon panel.
        /// </summary>
        public void SetData(ICharacterContentViewModel character)
        {
            mInfoPanels.Clear();
            ContentTable.ClearAllContent();
            ContentTable.AddSpacing();
            AddStatusPanels(character);
            AddTextElement(LocalizationManager.Instance.TranslateText(character.BaseSkill.Description));
            ContentTable.AddSpacing();
            AddHeaderElement(LocalizationManager.Instance.TranslateText(AetherSkillTitleKey));
            AddTextElement(LocalizationManager.Instance.TranslateText(character.SuperSkill.Name));
            AddSkillElement(character.SuperSkill);
            ContentTable.AddSpacing();
            AddTextElement(LocalizationManager.Instance.TranslateText(character.UltimateSkill.Name));
            AddSkillElement(character.UltimateSkill);
            ContentTable.Reposition();
        }

        /// <summary>
        /// Ship layout: stat rows, spacing, then the translated role text.
        /// </summary>
        public void SetData(IShipContentViewModel ship)
        {
            mInfoPanels.Clear();
            ContentTable.ClearAllContent();
            ContentTable.AddSpacing();
            AddStatusPanels(ship);
            ContentTable.AddSpacing();
            AddTextElement(LocalizationManager.Instance.TranslateText(ship.Role));
            ContentTable.Reposition();
        }

        /// <summary>
        /// Package layout has no stat rows, only the translated description.
        /// </summary>
        public void SetData(IShellPackageContentViewModel package)
        {
            mInfoPanels.Clear();
            ContentTable.ClearAllContent();
            ContentTable.AddSpacing();
            AddTextElement(LocalizationManager.Instance.TranslateText(package.Description));
            ContentTable.Reposition();
        }


        #endregion


        #region === OnCharacterChanged ===

        /// <summary>
        /// Uppercases the translated name, and passes the faction icon through IconPathes.Button
        /// before it is bound to the texture. Both use BindOnce on the per-character repository.
        /// The table then follows the same order as the character SetData, except that it uses
        /// NormalSkill for the first description.
        /// </summary>
        private void OnCharacterChanged(ICharacterViewModel character, BindingRepository bindings)
        {
            CombatGroup.Visible = true;

            bindings.BindOnce(character.Name, Element.Text(Name), n => LocalizationManager.Instance.TranslateText(n).ToUpper());
            bindings.BindOnce(character.Faction.Icon, Image.Texture(FactionTexture), IconPathes.Button);

            mInfoPanels.Clear();
            ContentTable.ClearAllContent();
            ContentTable.AddSpacing();

            AddStatusPanels(character);
            AddTextElement(LocalizationManager.Instance.TranslateText(character.NormalSkill.Description));
            ContentTable.AddSpacing();
            AddHeaderElement(LocalizationManager.Instance.TranslateText(AetherSkillTitleKey));
            AddTextElement(LocalizationManager.Instance.TranslateText(character.SuperSkill.Name));
            AddSkillElement(character.SuperSkill);
            ContentTable.AddSpacing();
            AddTextElement(LocalizationManager.Instance.TranslateText(character.UltimateSkill.Name));
            AddSkillElement(character.UltimateSkill);
            ContentTable.Reposition();
        }

        /// <summary>
        /// The two overloads differ only in which skill view model they accept. The panel is added
        /// to the table before it is filled, and the table is repositioned after each child so the
        /// layout is current at every step.
        /// </summary>
        private void AddSkillElement(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.ISkillContentViewModel skill)
        {
            var element = new InfoIconTextPanelLogic(null);

            ContentTable.Add(element);
            element.SetSkillData(skill);
            mInfoPanels.Add(element);
            ContentTable.Reposition();
        }

        private void AddSkillElement(ISkillViewModel skill)
        {
            var element = new InfoIconTextPanelLogic(null);

            ContentTable.Add(element);
            element.SetSkillData(skill);
            mInfoPanels.Add(element);
            ContentTable.Reposition();
        }

        /// <summary>
        /// Same add, fill, record and reposition pattern as the other helpers, using the header
        /// panel type.
        /// </summary>
        private void AddHeaderElement(string text)
        {
            var element = new InfoTextHeaderPanelLogic(null);

            ContentTable.Add(element);
            element.SetData(text);
            mInfoPanels.Add(element);
            ContentTable.Reposition();
        }

        private void AddTextElement(string text)
        {
            var element = new InfoTextPanelLogic(null);

            ContentTable.Add(element);
            element.SetData(text);
            mInfoPanels.Add(element);
            ContentTable.Reposition();
        }

        /// <summary>
        /// Same pattern as the other helpers, using the small text panel type.
        /// </summary>
        private void AddTextSmallElement(string text)
        {
            var element = new InfoTextSmallPanelLogic(null);

            ContentTable.Add(element);
            element.SetData(text);
            mInfoPanels.Add(element);
            ContentTable.Reposition();
        }

        /// <summary>
        /// Adds one stat row for each status value, in enumeration order, and converts the color
        /// with ToUnity. An empty StatusValues adds nothing.
        /// </summary>
        private void AddStatusPanels(IContentViewModel contentViewModel)
        {
            foreach (var statusValue in contentViewModel.StatusValues)
            {
                var element = new InfoStatPanelLogic(null);

                ContentTable.Add(element);
                element.SetData(statusValue.Value, statusValue.Name, statusValue.Color.ToUnity(), statusValue.Strength, statusValue.IconName);
                mInfoPanels.Add(element);
                ContentTable.Reposition();
            }
        }

        /// <summary>
        /// Does the same as the overload above, for the mission character view model's status
        /// values.
        /// </summary>
        private void AddStatusPanels(ICharacterViewModel characterViewModel)
        {
            foreach (var statusValue in characterViewModel.StatusValues)
            {
                var element = new InfoStatPanelLogic(null);

                ContentTable.Add(element);
                element.SetData(statusValue.Value, statusValue.Name, statusValue.Color.ToUnity(), statusValue.Strength, statusValue.IconName);
                mInfoPanels.Add(element);
                ContentTable.Reposition();
            }
        }

        #endregion


        #region === Show ===

        public override void Show()
        {
            // Only the meta-UI SetData assigns mSelectedContent. In that case the panel opens
            // only while a content item is selected; otherwise it opens unconditionally.
            if (mSelectedContent == null || mSelectedContent.Value != null) base.Show();
        }

        #endregion


        #region === Dispose ===

        /// <summary>
        /// mAnimations is null when neither context-taking SetData ran. Animations and bindings are
        /// released before the base class disposes its own state.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
