/*
 * Builds the end-of-match statistics dialog for one player and fills it with localized values. The
 * constructor hands the panel path and asset bundle to the base class, then wraps the child
 * elements in logic objects so every property is set once construction returns. SetData records
 * the friendship view model and registers one-shot bindings for the title, name, avatar, five stat
 * lines, friend or foe colors and the friend buttons on the shared binding repository, then
 * initializes it. Dispose releases that view model, then the bindings, then the base.
 */
namespace RENSAREN.Client.UserInterface.StatisticsPlayerDialog
{
    using System.Globalization;

    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;

    using RENSAREN.Client.Interfaces.Configuration;
    using RENSAREN.Client.Interfaces.UserInterface.StatisticsPlayerDialog;
    using RENSAREN.Client.UserInterface.Utilities;
    using RENSAREN.Client.UserInterface.ViewModels.Common;

    using UnityEngine;

    public class StatisticsPlayerDialogLogic
        : AParsedUserInterfaceBase, IStatisticsPlayerDialog
    {
        #region Fields

        /// <summary>
        /// Kept only so Dispose can release it; stays null until SetData runs, and also when
        /// SetData receives no model.
        /// </summary>
        private FriendshipViewModel mFriendshipViewModel;

        /// <summary>
        /// Root of the dialog; the constructor also assigns it to the base Panel property.
        /// </summary>
        private ILogicPanel mStatisticsPlayerDialog;

        /// <summary>
        /// Parent of the add and remove buttons; SetData disables the whole group when no
        /// friendship model is given.
        /// </summary>
        private ILogicGameObject mButtonGroup;

        private ILogicButton mButtonAdd;

        private ILogicButton mButtonRemove;

        private ILogicSprite mFrame;

        private ILogicSprite mAvatarBackground;

        private ILogicSimpleTexture mAvatarIcon;

        private ILogicLabel mPlayerName;

        private ILogicLabel mTitle;

        /// <summary>
        /// Value01 through Value05 show, in order, the ship name, core health left, shells used,
        /// champions killed and damage to ship, as assigned in SetData.
        /// </summary>
        private ILogicLabel mValue01;

        private ILogicLabel mValue02;

        private ILogicLabel mValue03;

        private ILogicLabel mValue04;

        private ILogicLabel mValue05;

        #endregion

        #region Public Properties

        public ILogicPanel StatisticsPlayerDialog
        {
            get => this.mStatisticsPlayerDialog;
            private set => this.mStatisticsPlayerDialog = value;
        }

        public ILogicGameObject ButtonGroup
        {
            get => this.mButtonGroup;
            private set => this.mButtonGroup = value;
        }

        public ILogicButton ButtonAdd
        {
            get => this.mButtonAdd;
            private set => this.mButtonAdd = value;
        }

        public ILogicButton ButtonRemove
        {
            get => this.mButtonRemove;
            private set => this.mButtonRemove = value;
        }

        public ILogicSprite Frame
        {
            get => this.mFrame;
            private set => this.mFrame = value;
        }

        public ILogicSprite AvatarBackground
        {
            get => this.mAvatarBackground;
            private set => this.mAvatarBackground = value;
        }

        public ILogicSimpleTexture AvatarIcon
        {
            get => this.mAvatarIcon;
            private set => this.mAvatarIcon = value;
        }

        public ILogicLabel PlayerName
        {
            get => this.mPlayerName;
            private set => this.mPlayerName = value;
        }

        public ILogicLabel Title
        {
            get => this.mTitle;
            private set => this.mTitle = value;
        }

        public ILogicLabel Value01
        {
            get => this.mValue01;
            private set => this.mValue01 = value;
        }

        public ILogicLabel Value02
        {
            get => this.mValue02;
            private set => this.mValue02 = value;
        }

        public ILogicLabel Value03
        {
            get => this.mValue03;
            private set => this.mValue03 = value;
        }

        public ILogicLabel Value04
        {
            get => this.mValue04;
            private set => this.mValue04 = value;
        }

        public ILogicLabel Value05
        {
            get => this.mValue05;
            private set => this.mValue05 = value;
        }

        #endregion

        #region  Constructors and Destructors

        /// <summary>
        /// Element wrappers are created here rather than on demand, so the properties are non-null
        /// before SetData is called.
        /// </summary>
        public StatisticsPlayerDialogLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/StatisticsPlayerDialog", source)
        {
            this.CreateLogicInstances();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Free all resources occupied by this class.
        /// </summary>
        public override void Dispose()
        {
            // The dialog disposes the view model handed to SetData, so a caller must not keep
            // using it after this. The null-conditional covers a dialog whose SetData never ran.
            this.mFriendshipViewModel?.Dispose();

            // Bindings are released before the base class teardown runs.
            this.mBindings.Dispose();
            base.Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create the logic classes for the UI elements.
        /// </summary>
        private void CreateLogicInstances()
        {
            // Each element below goes into both this fresh list and the panel's Children; a new
            // element needs both Add calls to stay consistent.
            this.LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The root gets a null parent; its path string names its place under the dialog's top
            // object.
            this.StatisticsPlayerDialog = new LogicPanel(null, "/StatisticsPlayerDialog/StatisticsPlayerDialog");
            this.Panel = this.StatisticsPlayerDialog;

            this.ButtonGroup = new LogicGameObject(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/ButtonGroup");
            this.LogicElementList.Add(this.ButtonGroup);
            this.StatisticsPlayerDialog.Children.Add(this.ButtonGroup);
            // The parent passed is the panel, not ButtonGroup, even though the path runs through
            // ButtonGroup. Every child here uses the panel as parent and spells out its full path.
            this.ButtonAdd = new LogicButton(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/ButtonGroup/ButtonAdd");
            this.LogicElementList.Add(this.ButtonAdd);
            this.StatisticsPlayerDialog.Children.Add(this.ButtonAdd);

            this.ButtonRemove = new LogicButton(
                this.StatisticsPlayerDialog,
                "/StatisticsPlayerDialog/ButtonGroup/ButtonRemove");
            this.LogicElementList.Add(this.ButtonRemove);
            this.StatisticsPlayerDialog.Children.Add(this.ButtonRemove);

            // Frame and AvatarBackground are the two sprites SetData tints with friend or foe
            // colors.
            this.Frame = new LogicSprite(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/TitleGroup/Frame");
            this.LogicElementList.Add(this.Frame);
            this.StatisticsPlayerDialog.Children.Add(this.Frame);

            this.AvatarBackground = new LogicSprite(
                this.StatisticsPlayerDialog,
                "/StatisticsPlayerDialog/TitleGroup/AvatarGroup/AvatarBackground");
            this.LogicElementList.Add(this.AvatarBackground);
            this.StatisticsPlayerDialog.Children.Add(this.AvatarBackground);

            this.AvatarIcon = new LogicSimpleTexture(
                this.StatisticsPlayerDialog,
                "/StatisticsPlayerDialog/TitleGroup/AvatarGroup/AvatarIcon");
            this.LogicElementList.Add(this.AvatarIcon);
            this.StatisticsPlayerDialog.Children.Add(this.AvatarIcon);

            this.PlayerName = new LogicLabel(
                this.StatisticsPlayerDialog,
                "/StatisticsPlayerDialog/TitleGroup/AvatarGroup/PlayerName");
            this.LogicElementList.Add(this.PlayerName);
            this.StatisticsPlayerDialog.Children.Add(this.PlayerName);

            this.Title = new LogicLabel(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/TitleGroup/Title");
            this.LogicElementList.Add(this.Title);
            this.StatisticsPlayerDialog.Children.Add(this.Title);

            this.Value01 = new LogicLabel(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/Values/Value01");
            this.LogicElementList.Add(this.Value01);
            this.StatisticsPlayerDialog.Children.Add(this.Value01);

            this.Value02 = new LogicLabel(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/Values/Value02");
            this.LogicElementList.Add(this.Value02);
            this.StatisticsPlayerDialog.Children.Add(this.Value02);

            this.Value03 = new LogicLabel(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/Values/Value03");
            this.LogicElementList.Add(this.Value03);
            this.StatisticsPlayerDialog.Children.Add(this.Value03);

            this.Value04 = new LogicLabel(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/Values/Value04");
            this.LogicElementList.Add(this.Value04);
            this.StatisticsPlayerDialog.Children.Add(this.Value04);

            this.Value05 = new LogicLabel(this.StatisticsPlayerDialog, "/StatisticsPlayerDialog/Values/Value05");
            this.LogicElementList.Add(this.Value05);
            this.StatisticsPlayerDialog.Children.Add(this.Value05);
        }

        /// <inheritdoc />
        protected override void InitializeLogicClass()
        {
            // Avatar texture transparency is switched on when the logic class is initialized.
            this.AvatarIcon.Transparency = true;
        }

        /// <summary>
        /// Fills the dialog for one player, building every binding in a single pass and
        /// initializing the repository at the end.
        /// </summary>
        public void SetData(
            string playerName,
            string shipName,
            int healthLeft,
            int shellsUsed,
            int championsKilled,
            int damageToShip,
            bool isWon,
            string playerAvatar,
            bool isOwn,
            IUiConfiguration uiConfig,
            FriendshipViewModel friendshipViewModel)
        {
            // Stored before any binding so Dispose can release it even if a later step throws.
            this.mFriendshipViewModel = friendshipViewModel;

            // isWon picks between the victorious and defeated title keys; only the chosen key is
            // translated.
            var matchEndTitle = isWon
                ? LocalizationManager.Instance.TranslateText("MatchEnd_VictoriousTitle")
                : LocalizationManager.Instance.TranslateText("MatchEnd_DefeatedTitle");
            this.mBindings.BindOnce(matchEndTitle, this.Title.Text());
            this.mBindings.BindOnce(playerName, this.PlayerName.Text());

            // With no friendship model, the button group is disabled instead of bound, so neither
            // friend button is wired.
            if (friendshipViewModel == null)
            {
                this.ButtonGroup.IsEnabled = false;
            }
            else
            {
                this.mBindings.BindFriendButton(friendshipViewModel, this.ButtonAdd, this.ButtonRemove);
            }

            // shipName is passed straight in as a localization key, so the label shows its
            // translation rather than the raw name.
            this.mBindings.BindOnce(LocalizationManager.Instance.TranslateText(shipName), this.Value01.Text());
            // Counts are formatted with the invariant culture before being passed as the argument
            // of the localization entry. For example, healthLeft 12500 becomes "12500", with no
            // group separators, whatever the player's locale. A negative value such as -5 becomes
            // "-5".
            this.mBindings.BindOnce(
                LocalizationManager.Instance.TranslateText(
                    "MatchEnd_CoreHealthLeft",
                    healthLeft.ToString(CultureInfo.InvariantCulture)),
                this.Value02.Text());
            this.mBindings.BindOnce(
                LocalizationManager.Instance.TranslateText(
                    "MatchEnd_ShellCountUsed",
                    shellsUsed.ToString(CultureInfo.InvariantCulture)),
                this.Value03.Text());
            this.mBindings.BindOnce(
                LocalizationManager.Instance.TranslateText(
                    "MatchEnd_ChampionsKilled",
                    championsKilled.ToString(CultureInfo.InvariantCulture)),
                this.Value04.Text());
            this.mBindings.BindOnce(
                LocalizationManager.Instance.TranslateText(
                    "MatchEnd_DamageToShip",
                    damageToShip.ToString(CultureInfo.InvariantCulture)),
                this.Value05.Text());

            // The avatar string is bound directly to the icon texture with no translation.
            this.mBindings.BindOnce(playerAvatar, this.AvatarIcon.Texture());

            // isOwn, together with uiConfig, decides the tint; the frame and avatar background get
            // the same friend or foe choice.
            this.mBindings.BindFriendFoeColors(isOwn, this.Frame, uiConfig);
            this.mBindings.BindFriendFoeColors(isOwn, this.AvatarBackground, uiConfig);


            // Initialize must come after every Bind call above so that the full set of bindings is
            // active.
            this.mBindings.Initialize();
        }


        #endregion

        /// <summary>
        ///     The binding repository.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
    }
}
