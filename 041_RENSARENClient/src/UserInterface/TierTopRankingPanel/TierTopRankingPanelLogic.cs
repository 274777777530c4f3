/*
 * Builds a tier leaderboard header panel from an asset bundle and fills it from a league board
 * view model. The constructor creates one logic element per node path, and each is registered both
 * in the flat element list and as a child of the root panel. SetData colors the header parts with
 * the tier color and sets the translated tier name and icon. It also keeps a table of entry rows
 * matched to the model's entries through a template binding that calls AddEntry and RemoveEntry.
 * Every binding lives in one repository, which Dispose releases.
 */
namespace RENSAREN.Client.UserInterface.TierTopRankingPanel
{
    using System.Collections.Generic;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Interfaces.ViewModels;
    using UnityEngine;
    using Utilities;
    using Interfaces.UserInterface.TierTopRankingPanel;

    public class TierTopRankingPanelLogic
        : AParsedUserInterfaceBase, ITierTopRankingPanel
    {

        public ILogicPanel TierTopRankingPanel { get; private set; }
        public ILogicSprite Gradient { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicSprite LineBottomA { get; private set; }
        public ILogicSprite LineBottomB { get; private set; }
        public ILogicSprite LineTopA { get; private set; }
        public ILogicSprite LineTopB { get; private set; }
        public ILogicLabel Title { get; private set; }
        public ILogicLabel Name { get; private set; }
        public ILogicLabel Points { get; private set; }
        public ILogicLabel Rank { get; private set; }
        public ILogicTable TopRankingTable { get; private set; }


        /// <summary>
        /// The base class receives the resource path and bundle, and the element tree is created
        /// right after, so every element property is set once construction returns.
        /// </summary>
        public TierTopRankingPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TierTopRankingPanel", source)
        {

            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {

            // A new list is created here, so calling this again would replace the registered
            // elements rather than add to them.
            LogicElementList = new List<ILogicElement>();

            // The root has a null parent, while every other element takes it as parent and is
            // added to its Children as well as to LogicElementList.
            TierTopRankingPanel = new LogicPanel(null, "/TierTopRankingPanel/TierTopRankingPanel");
            // Exposes the root through the base class Panel property.
            Panel = TierTopRankingPanel;
            Gradient = new LogicSprite(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/Gradient");
            LogicElementList.Add(Gradient);
            TierTopRankingPanel.Children.Add(Gradient);
            Icon = new LogicSimpleTexture(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/Icon");
            LogicElementList.Add(Icon);
            TierTopRankingPanel.Children.Add(Icon);
            LineBottomA = new LogicSprite(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/LineBottomA");
            LogicElementList.Add(LineBottomA);
            TierTopRankingPanel.Children.Add(LineBottomA);
            LineBottomB = new LogicSprite(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/LineBottomB");
            LogicElementList.Add(LineBottomB);
            TierTopRankingPanel.Children.Add(LineBottomB);
            LineTopA = new LogicSprite(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/LineTopA");
            LogicElementList.Add(LineTopA);
            TierTopRankingPanel.Children.Add(LineTopA);
            LineTopB = new LogicSprite(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/LineTopB");
            LogicElementList.Add(LineTopB);
            TierTopRankingPanel.Children.Add(LineTopB);
            Title = new LogicLabel(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/HeaderGroup/Title");
            LogicElementList.Add(Title);
            TierTopRankingPanel.Children.Add(Title);
            // Name, Points and Rank sit in the ranking group rather than the header group, and
            // SetData binds nothing to them.
            Name = new LogicLabel(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/TopRankingGroup/Name");
            LogicElementList.Add(Name);
            TierTopRankingPanel.Children.Add(Name);
            Points = new LogicLabel(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/TopRankingGroup/Points");
            LogicElementList.Add(Points);
            TierTopRankingPanel.Children.Add(Points);
            Rank = new LogicLabel(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/TopRankingGroup/Rank");
            LogicElementList.Add(Rank);
            TierTopRankingPanel.Children.Add(Rank);
            TopRankingTable = new LogicTable(TierTopRankingPanel, "/TierTopRankingPanel/OffsetGroup/TopRankingGroup/TopRankingTable");
            LogicElementList.Add(TopRankingTable);
            TierTopRankingPanel.Children.Add(TopRankingTable);
        }

        /// <summary>
        /// Holds every binding declared in SetData so that all of them can be released together in
        /// Dispose.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public override void Dispose()
        {

            // The bindings are released first, then the base class disposes the rest.
            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {

            Icon.Transparency = true;
        }

        public void SetData(ILeagueBoardViewModel tierLeaderboard)
        {
            // The tier color is read once and reused for the gradient, the four lines and the
            // title.
            var tierColor = tierLeaderboard.TierColor;

            // This is called with 1, 3 and an empty string before any binding is declared, so the
            // template below works from whatever Entries holds after this call.
            tierLeaderboard.PopulatePage(1, 3, string.Empty);

            mBindings.BindOnce(tierColor, Element.Color(Gradient));
            mBindings.BindOnce(tierColor, Element.Color(LineTopA));
            mBindings.BindOnce(tierColor, Element.Color(LineTopB));
            mBindings.BindOnce(tierColor, Element.Color(LineBottomA));
            mBindings.BindOnce(tierColor, Element.Color(LineBottomB));
            mBindings.BindOnce(tierColor, Element.Color(Title));
            // The title gets both the tier color above and the translated tier name here.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(tierLeaderboard.TierName), Element.Text(Title));
            mBindings.BindOnce(tierLeaderboard.TierIconPath, Image.Texture(Icon), IconPathes.Clipped);

            // Entries is bound to the table as a template, with AddEntry building a row for an
            // entry and RemoveEntry taking a row out.
            mBindings.Template(tierLeaderboard.Entries, AddEntry, RemoveEntry, new[] { 1, 2, 3 });

            // Initialize comes last, after every binding and the template have been registered.
            mBindings.Initialize();
        }

        private void RemoveEntry(IUserInterfaceBase entry)
        {
            // Repositioning after removal lets the table lay out its remaining rows again.
            TopRankingTable.Remove(entry);
            TopRankingTable.Reposition();
        }

        private IUserInterfaceBase AddEntry(LeagueBoardEntry entry, int index)
        {

            // Each row is a new entry panel built with a null asset bundle, added to the table
            // before SetData fills it, and the table is repositioned afterwards.
            var logic = new TopRankingEntryPanel.TopRankingEntryPanelLogic(null);
            TopRankingTable.Add(logic);
            logic.SetData(entry);

            TopRankingTable.Reposition();

            // Returned as IUserInterfaceBase, the same type RemoveEntry accepts.
            return logic;
        }
    }
}
