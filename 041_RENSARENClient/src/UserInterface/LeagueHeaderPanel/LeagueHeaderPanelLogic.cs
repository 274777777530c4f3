/*
 * Wraps a league header from the asset bundle: a bottom line sprite, a header sprite and a left
 * and a right label, all under the OffsetGroup/ContentGroup path and registered in the element
 * list and under the root panel. It has no binding repository. SetData writes both strings
 * straight to the labels, so each call replaces the previous text and no Initialize or binding
 * disposal is needed.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.LeagueHeaderPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueHeaderPanel
{
	public class LeagueHeaderPanelLogic : AParsedUserInterfaceBase, ILeagueHeaderPanel
	{
		public ILogicPanel LeagueHeaderPanel { get; private set; }
		public ILogicSprite LineBottom { get; private set; }
		public ILogicSprite Header { get; private set; }
		public ILogicLabel TextLeft { get; private set; }
		public ILogicLabel TextRight { get; private set; }

		public LeagueHeaderPanelLogic(AssetBundle source)
			: base(@"UserInterface/MetaUI/Panels/LeagueHeaderPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			
			LeagueHeaderPanel = new LogicPanel(
				null,
				"/LeagueHeaderPanel/LeagueHeaderPanel"
			);

			// Setting Panel gives the base class the root panel that the four children are
			// attached to.
			Panel = LeagueHeaderPanel;

			LineBottom = new LogicSprite(LeagueHeaderPanel, "/LeagueHeaderPanel/OffsetGroup/ContentGroup/LineBottom");
			LogicElementList.Add(LineBottom);
			LeagueHeaderPanel.Children.Add(LineBottom);
			Header = new LogicSprite(LeagueHeaderPanel, "/LeagueHeaderPanel/OffsetGroup/ContentGroup/Header");
			LogicElementList.Add(Header);
			LeagueHeaderPanel.Children.Add(Header);
			TextLeft = new LogicLabel(LeagueHeaderPanel, "/LeagueHeaderPanel/OffsetGroup/ContentGroup/TextLeft");
			LogicElementList.Add(TextLeft);
			LeagueHeaderPanel.Children.Add(TextLeft);
			TextRight = new LogicLabel(LeagueHeaderPanel, "/LeagueHeaderPanel/OffsetGroup/ContentGroup/TextRight");
			LogicElementList.Add(TextRight);
			LeagueHeaderPanel.Children.Add(TextRight);
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(string left, string right)
		{
			// The labels receive the strings as passed, with no localization or formatting.
			TextLeft.Text = left;
			TextRight.Text = right;
		}
	}
}
