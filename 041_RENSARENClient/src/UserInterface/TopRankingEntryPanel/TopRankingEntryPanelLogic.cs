/*
 * Builds one leaderboard row from a panel resource and fills it from a single LeagueBoardEntry.
 * The constructor creates the rank, background, name, points and avatar elements under one root
 * panel, registering each in the element list and in the root's Children. SetData declares one
 * binding per displayed value in a repository and then initializes it, and Dispose releases that
 * repository before the base class. The tier panel's AddEntry creates one of these per entry and
 * calls SetData after adding it to its table.
 */
namespace RENSAREN.Client.UserInterface.TopRankingEntryPanel
{
    using System.Collections.Generic;
    using System.Globalization;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Interfaces.ViewModels;
    using UnityEngine;
    using Utilities;
    using Interfaces.UserInterface.TopRankingEntryPanel;

    public class TopRankingEntryPanelLogic
        : AParsedUserInterfaceBase, ITopRankingEntryPanel
    {

        public ILogicPanel TopRankingEntryPanel { get; private set; }
        public ILogicLabel Rank { get; private set; }
        public ILogicSprite Background { get; private set; }
        public ILogicLabel Name { get; private set; }
        public ILogicLabel Points { get; private set; }
        public ILogicSimpleTexture AvatarIcon { get; private set; }

        public TopRankingEntryPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TopRankingEntryPanel", source)
        {

            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {

            LogicElementList = new List<ILogicElement>();

            // Root panel with no parent, also assigned to the base Panel property, and the child
            // paths sit directly under it without group nodes.
            TopRankingEntryPanel = new LogicPanel(null, "/TopRankingEntryPanel/TopRankingEntryPanel");
            Panel = TopRankingEntryPanel;
            Rank = new LogicLabel(TopRankingEntryPanel, "/TopRankingEntryPanel/Rank");
            LogicElementList.Add(Rank);
            TopRankingEntryPanel.Children.Add(Rank);
            Background = new LogicSprite(TopRankingEntryPanel, "/TopRankingEntryPanel/Background");
            LogicElementList.Add(Background);
            TopRankingEntryPanel.Children.Add(Background);
            Name = new LogicLabel(TopRankingEntryPanel, "/TopRankingEntryPanel/Name");
            LogicElementList.Add(Name);
            TopRankingEntryPanel.Children.Add(Name);
            Points = new LogicLabel(TopRankingEntryPanel, "/TopRankingEntryPanel/Points");
            LogicElementList.Add(Points);
            TopRankingEntryPanel.Children.Add(Points);
            AvatarIcon = new LogicSimpleTexture(TopRankingEntryPanel, "/TopRankingEntryPanel/AvatarIcon");
            LogicElementList.Add(AvatarIcon);
            TopRankingEntryPanel.Children.Add(AvatarIcon);
        }

        private readonly BindingRepository mBindings = new BindingRepository();

        public override void Dispose()
        {

            // Bindings are released before the base class disposes the panel.
            mBindings.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// A row needs no extra setup beyond its bindings.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        public void SetData(LeagueBoardEntry entry)
        {
            // The avatar image is bound straight to the texture with no path conversion argument,
            // unlike the tier icon.
            mBindings.BindOnce(entry.AvatarImage, Image.Texture(AvatarIcon));
            mBindings.BindOnce(entry.DisplayName, Element.Text(Name));
            // Points are turned into text with the invariant culture, so the number does not
            // follow the device locale, and are then inserted into the
            // TopRanking_PlayerLeaguePoints translation.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("TopRanking_PlayerLeaguePoints", entry.LeaguePoints.ToString(CultureInfo.InvariantCulture)), Element.Text(Points));
            // Rank is passed to the TopRanking_PlayerRank translation as it stands, with no
            // culture formatting.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("TopRanking_PlayerRank", entry.Rank), Element.Text(Rank));
            // Both whether the background shows and its color come from the entry, so each row
            // decides them separately.
            mBindings.BindOnce(entry.ShowBackground, Element.Visible(Background));
            mBindings.BindOnce(entry.BackgroundColor, Element.Color(Background));
            // One font color from the entry is applied to the name, rank and points labels.
            mBindings.BindOnce(entry.FontColor, Element.Color(Name));
            mBindings.BindOnce(entry.FontColor, Element.Color(Rank));
            mBindings.BindOnce(entry.FontColor, Element.Color(Points));

            // Initialize runs only after all nine bindings above are declared.
            mBindings.Initialize();
        }
    }
}
