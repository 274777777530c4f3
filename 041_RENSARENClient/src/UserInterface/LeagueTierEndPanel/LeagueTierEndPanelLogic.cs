/*
 * Builds the league tier end panel and fills it from one of two league view models. The
 * constructor registers a continue button, an icon and two labels under the panel root, each with
 * its hierarchy path, in both the element list and the panel's children. The two SetData overloads
 * share one binding repository: each registers a click handler on the continue button and one-off
 * bindings for the title, text and icon, then initializes the repository. Dispose releases those
 * bindings before the base class disposes.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndPanel;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.UserInterface.Utilities;
using System;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueTierEndPanel
{
	public class LeagueTierEndPanelLogic : AParsedUserInterfaceBase, ILeagueTierEndPanel
	{
		// Elements
		public ILogicPanel LeagueTierEndPanel { get; private set; }
		public ILogicButton ContinueButton { get; private set; }
		public ILogicSimpleTexture Icon { get; private set; }
		public ILogicLabel Text { get; private set; }
		public ILogicLabel Title { get; private set; }

		private readonly BindingRepository mBindings = new BindingRepository();

		// Constrcutors
		public LeagueTierEndPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/LeagueTierEndPanel", source)
		{
			// Runs after the base constructor has taken the asset path and bundle, so the elements
			// are created before any SetData call.
			CreateLogicInstances();
		}

		// User Interface functions

		private void CreateLogicInstances()
		{
			// Each child below goes into this list and into the panel's Children; the panel root
			// itself only becomes the base Panel.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			LeagueTierEndPanel = new LogicPanel(null, "/LeagueTierEndPanel/LeagueTierEndPanel");
			Panel = LeagueTierEndPanel;
			ContinueButton = new LogicButton(LeagueTierEndPanel, "/LeagueTierEndPanel/ContinueButton");
			LogicElementList.Add(ContinueButton); LeagueTierEndPanel.Children.Add(ContinueButton);
			Icon = new LogicSimpleTexture(LeagueTierEndPanel, "/LeagueTierEndPanel/ContentGroup/Icon");
			LogicElementList.Add(Icon); LeagueTierEndPanel.Children.Add(Icon);
			Text = new LogicLabel(LeagueTierEndPanel, "/LeagueTierEndPanel/ContentGroup/Text");
			LogicElementList.Add(Text); LeagueTierEndPanel.Children.Add(Text);
			Title = new LogicLabel(LeagueTierEndPanel, "/LeagueTierEndPanel/ContentGroup/Title");
			LogicElementList.Add(Title); LeagueTierEndPanel.Children.Add(Title);
		}

		public override void Dispose()
		{
			// The bindings are released before base.Dispose runs.
			mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
			Icon.Transparency = true;
		}

		// Public functions

		public void SetData(ILeagueSignupViewModel leagueSignup, Action closeCallback)
		{
			// Combining the delegates gives one click handler that calls closeCallback first and
			// leagueSignup.DisplayLeague second; if closeCallback is null, the combination is just
			// DisplayLeague.
			mBindings.Click(ContinueButton, closeCallback + new Action(leagueSignup.DisplayLeague));
			mBindings.BindOnce(leagueSignup.InitialTier.TierIconResourcePath, Image.Texture(Icon), IconPathes.Full);
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText("League_Welcome_Title"), Element.Text(Title));
			// The tier name is translated first and then passed as the argument to the
			// League_Welcome_Text translation.
			mBindings.BindOnce(leagueSignup.InitialTier.Name, Element.Text(Text), name => LocalizationManager.Instance.TranslateText("League_Welcome_Text", LocalizationManager.Instance.TranslateText(name)));
			mBindings.Initialize();
		}

		public void SetData(ILeagueTierChangeViewModel leagueTierChange, Action closeCallback)
		{
			mBindings.Click(ContinueButton, closeCallback);
			// The view model's text is used as a localization key, with the translated tier name
			// as its argument.
			mBindings.BindOnce(leagueTierChange.Text, Element.Text(Text), t => LocalizationManager.Instance.TranslateText(t, LocalizationManager.Instance.TranslateText(leagueTierChange.LeagueTier.Name)));
			mBindings.BindOnce(leagueTierChange.Title, Element.Text(Title), t => LocalizationManager.Instance.TranslateText(t));
			mBindings.BindOnce(leagueTierChange.LeagueTier.TierIconResourcePath, Image.Texture(Icon), IconPathes.Full);
			// As in the other overload, Initialize comes only after every binding has been
			// registered.
			mBindings.Initialize();
		}
	}
}
