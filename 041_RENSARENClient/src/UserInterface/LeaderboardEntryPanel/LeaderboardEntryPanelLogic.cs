/*
 * Wraps one leaderboard row from the asset bundle in logic elements: a background sprite, an
 * avatar texture and four labels, each found by its scene path and registered both in the element
 * list and under the root panel. SetData binds one entry's values into those elements through a
 * binding repository. It runs points, rank and Elo score through localized templates and uses
 * configured colours when the row belongs to the local player. Dispose releases the bindings
 * before the base cleanup.
 */
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardEntryPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeaderboardEntryPanel
{
	public class LeaderboardEntryPanelLogic : AParsedUserInterfaceBase, ILeaderboardEntryPanel
	{
		/// <summary>
		/// Holds every binding that SetData registers; SetData initializes them at its end, and
		/// they are disposed with the panel.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		public ILogicPanel LeaderboardEntryPanel { get; private set; }
		public ILogicSprite Background { get; private set; }
		public ILogicSimpleTexture AvatarIcon { get; private set; }
		public ILogicLabel Name { get; private set; }
		public ILogicLabel Points { get; private set; }
		public ILogicLabel Rank { get; private set; }
		public ILogicLabel EloScore { get; private set; }

		public LeaderboardEntryPanelLogic(AssetBundle source)
			: base(@"UserInterface/MetaUI/Panels/LeaderboardEntryPanel", source)
		{
			// Elements are created in the constructor, so every element property is set as soon as
			// the object exists.
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			
			LeaderboardEntryPanel = new LogicPanel(
				null,
				"/LeaderboardEntryPanel/LeaderboardEntryPanel"
			);

			// The root panel is also given to the base class's Panel property; each child below is
			// added to both LogicElementList and the root panel's Children.
			Panel = LeaderboardEntryPanel;

			Background = new LogicSprite(LeaderboardEntryPanel, "/LeaderboardEntryPanel/BackgroundGroup/Background");
            LogicElementList.Add(Background);
            LeaderboardEntryPanel.Children.Add(Background);
            AvatarIcon = new LogicSimpleTexture(LeaderboardEntryPanel, "/LeaderboardEntryPanel/ContentGroup/AvatarIcon");
            LogicElementList.Add(AvatarIcon);
            LeaderboardEntryPanel.Children.Add(AvatarIcon);
            Name = new LogicLabel(LeaderboardEntryPanel, "/LeaderboardEntryPanel/ContentGroup/Name");
            LogicElementList.Add(Name);
            LeaderboardEntryPanel.Children.Add(Name);
            Points = new LogicLabel(LeaderboardEntryPanel, "/LeaderboardEntryPanel/ContentGroup/Points");
            LogicElementList.Add(Points);
            LeaderboardEntryPanel.Children.Add(Points);
            Rank = new LogicLabel(LeaderboardEntryPanel, "/LeaderboardEntryPanel/ContentGroup/Rank");
            LogicElementList.Add(Rank);
            LeaderboardEntryPanel.Children.Add(Rank);
			EloScore = new LogicLabel(LeaderboardEntryPanel, "/LeaderboardEntryPanel/ContentGroup/EloScore");
			LogicElementList.Add(EloScore);
			LeaderboardEntryPanel.Children.Add(EloScore);
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(LeagueBoardEntry entry, IUIContext uiContext)
		{
			mBindings.BindOnce(entry.AvatarImage, Image.Texture(AvatarIcon));
			// Interpolation turns a null DisplayName into an empty string rather than passing null
			// on.
			mBindings.BindOnce($"{entry.DisplayName}", Element.Text(Name));
			// Invariant culture keeps the number's formatting independent of the device culture
			// before the localized template wraps it.
			mBindings.BindOnce(entry.LeaguePoints.ToString(CultureInfo.InvariantCulture),
				Element.Text(Points),
				v => LocalizationManager.Instance.TranslateText("LeaderboardEntryPanel_LeaguePoints", v));
			// The rank gets a trailing dot before localization, e.g. Rank 3 becomes "3." and is
			// then placed into the rank template.
			mBindings.BindOnce($"{entry.Rank}.",
				Element.Text(Rank),
				v => LocalizationManager.Instance.TranslateText("LeaderboardEntryPanel_Rank", v));
            mBindings.BindOnce(entry.ShowBackground, Element.Visible(Background));
            // A score of zero or below puts the localized missing-score text into the Elo template
            // instead of the number, e.g. 0 gives the missing text and 1500 gives 1500.
            mBindings.BindOnce(entry.EloScore, Element.Text(EloScore),
	            v => LocalizationManager.Instance.TranslateText("LeaderboardEntryPanel_EloScore", v <= 0
		            ? LocalizationManager.Instance.TranslateText("LeaderboardEntryPanel_EloScoreMissing")
		            : v));

            var config = uiContext.Config;
            // The local player's row ignores the entry's own colours and uses the configured
            // league colours converted to Unity colours; other rows keep the entry's values.
            var backgroundColor = entry.IsOwnPlayer
				? config.LeagueOwnPlayerBackgroundColor.ToUnity()
				: entry.BackgroundColor;
            var fontColor = entry.IsOwnPlayer
				? config.LeagueOwnPlayerFontColor.ToUnity()
				: entry.FontColor;

            mBindings.BindOnce(backgroundColor, Element.Color(Background));
            mBindings.BindOnce(fontColor, Element.Color(Name));
            mBindings.BindOnce(fontColor, Element.Color(Rank));
            mBindings.BindOnce(fontColor, Element.Color(Points));

            // Initialize comes after all the registrations above, so no binding is left out of it.
            mBindings.Initialize();
		}

		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
