/*
 * Builds the logic side of a banner panel that is loaded from an asset bundle. The constructor
 * maps three sprites and four labels to fixed paths under one root panel. Each child is recorded
 * both in the flat element list and among the root's children. Once a league board view model is
 * passed in, a binding on its entries refreshes the player name and league points text from the
 * first entry. The Wins label is hidden when the class initializes, and dispose releases the
 * bindings before the base cleanup runs.
 */
namespace RENSAREN.Client.UserInterface.GrandMasterBannerPanel
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface.GrandMasterBannerPanel;
    using RENSAREN.Client.Interfaces.ViewModels;
    using System.Linq;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.UserInterface.Animations;
    using UnityEngine;

    public class GrandMasterBannerPanelLogic : AParsedUserInterfaceBase,IGrandMasterBannerPanel
    {
        /// <summary>
        /// Gets or sets the GrandMasterBannerPanel
        /// </summary>
        public ILogicPanel GrandMasterBannerPanel { get; private set; }
        /// <summary>
        /// Gets or sets the Banner
        /// </summary>
        public ILogicSprite Banner { get; private set; }
        /// <summary>
        /// Gets or sets the LineBottom
        /// </summary>
        public ILogicSprite LineBottom { get; private set; }
        /// <summary>
        /// Gets or sets the Header
        /// </summary>
        public ILogicSprite Header { get; private set; }
        /// <summary>
        /// Gets or sets the LeaguePoints
        /// </summary>
        public ILogicLabel LeaguePoints { get; private set; }
        /// <summary>
        /// Gets or sets the PlayerName
        /// </summary>
        public ILogicLabel PlayerName { get; private set; }
        /// <summary>
        /// Gets or sets the Title
        /// </summary>
        public ILogicLabel Title { get; private set; }
        /// <summary>
        /// Gets or sets the Wins
        /// </summary>
        public ILogicLabel Wins { get; private set; }
        

        /// <summary>
        /// Additional bindings
        /// </summary>
        readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Initializes a new instance of the <see cref="GrandMasterBannerPanelLogic" /> class.
        /// </summary>
        /// <param name="source">the source AssetBundle</param>
        public GrandMasterBannerPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/GrandMasterBannerPanel", source)
        {
            // The element tree is built in the constructor, so every property is set before any
            // other member can use it.
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Creates all needed local fields and generate the logic element structure
        /// </summary>
        private void CreateLogicInstances()
        {
            // A new list is created here, so the list only ever holds the elements that this
            // method adds.
            this.LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent. It is exposed through the base Panel property and is
            // not added to LogicElementList.
            GrandMasterBannerPanel = new LogicPanel(null, "/GrandMasterBannerPanel/GrandMasterBannerPanel");
            this.Panel = this.GrandMasterBannerPanel;
            // Each child follows the same pattern: it is created with the root as parent, added to
            // the flat list and added to the root's Children. A new element needs all three steps.
            Banner = new LogicSprite(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/Banner");
            this.LogicElementList.Add(Banner);
            GrandMasterBannerPanel.Children.Add(Banner);
            LineBottom = new LogicSprite(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/LineBottom");
            this.LogicElementList.Add(LineBottom);
            GrandMasterBannerPanel.Children.Add(LineBottom);
            Header = new LogicSprite(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/Header");
            this.LogicElementList.Add(Header);
            GrandMasterBannerPanel.Children.Add(Header);
            // The four labels live under the TextGroup path, while the sprites sit directly under
            // ContentGroup.
            LeaguePoints = new LogicLabel(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/TextGroup/LeaguePoints");
            this.LogicElementList.Add(LeaguePoints);
            GrandMasterBannerPanel.Children.Add(LeaguePoints);
            PlayerName = new LogicLabel(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/TextGroup/PlayerName");
            this.LogicElementList.Add(PlayerName);
            GrandMasterBannerPanel.Children.Add(PlayerName);
            Title = new LogicLabel(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/TextGroup/Title");
            this.LogicElementList.Add(Title);
            GrandMasterBannerPanel.Children.Add(Title);
            Wins = new LogicLabel(GrandMasterBannerPanel, "/GrandMasterBannerPanel/ContentGroup/TextGroup/Wins");
            this.LogicElementList.Add(Wins);
            GrandMasterBannerPanel.Children.Add(Wins);
        }

        /// <summary>
        /// Dispose of object
        /// </summary>
        public override void Dispose()
        {
            // This releases the collection-change binding that SetData registered.
            this.mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
            // Wins is hidden here, and no code in this class gives it text or makes it visible
            // again.
            Wins.Visible = false;    
        }

        public void SetData(ILeagueBoardViewModel leagueBoard)
        {
            // The handler reads only the first entry of the collection. First throws on an empty
            // sequence, so the entries must hold at least one item whenever the handler runs.
            mBindings.CollectionChanged(leagueBoard.Entries, c => SetData(c.First()));
            // The binding registered on the previous line is only set up after Initialize is
            // called.
            mBindings.Initialize();
        }

        /// <summary>
        /// This overload shows a single entry. The public SetData reaches it through the binding.
        /// </summary>
        private void SetData(LeagueBoardEntry leagueBoard)
        {
            PlayerName.Text = leagueBoard.DisplayName;
            // The league points value is passed as the argument of the localized text key, so the
            // translated format decides how the number is shown.
            LeaguePoints.Text = LocalizationManager.Instance.TranslateText("GrandMasterPanel_LeaguePoints",leagueBoard.LeaguePoints);
        }
    }
}
