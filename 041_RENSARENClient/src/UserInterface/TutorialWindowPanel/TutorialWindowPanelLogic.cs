/*
 * Builds the logic wrappers for a tutorial dialog panel loaded from an asset bundle, and connects
 * a tutorial view model's description, icon and close action to them. The constructor creates the
 * root panel and its three children. SetData then registers the text, texture and click bindings
 * in mBindings and initializes them. Dispose releases those bindings before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

using UnityEngine;

using Dalvevio.Unity;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.LocalizationManagment;

using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Interfaces.UserInterface.TutorialWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels.Common;

using Element = RENSAREN.Client.UserInterface.Utilities.Element;
using Image = RENSAREN.Client.UserInterface.Utilities.Image;
using ParsedUI = Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase;
using LogicLabel = Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel;


namespace RENSAREN.Client.UserInterface.TutorialWindowPanel
{
	public class TutorialWindowPanelLogic : ParsedUI, ITutorialWindowPanel
	{
		public ILogicPanel TutorialWindowPanel { get; private set; }
		public ILogicButton ContinueButton { get; private set; }
		public ILogicSimpleTexture Icon { get; private set; }
		public ILogicLabel Text { get; private set; }


		/// <summary>
		/// Holds every binding made in SetData, so that Dispose can release them together.
		/// </summary>
		readonly BindingRepository mBindings = new BindingRepository();


		public TutorialWindowPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/TutorialWindowPanel", source)
		{
			CreateLogicInstances();
		}


		void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();


			// The null parent makes this panel the root. It is exposed through the base Panel
			// property and is not added to LogicElementList.
			TutorialWindowPanel = new LogicPanel(null, "/TutorialWindowPanel/TutorialWindowPanel");
			Panel = TutorialWindowPanel;

			// Each child is registered twice, once in the flat LogicElementList and once in the
			// root panel's Children.
			ContinueButton = new LogicButton(TutorialWindowPanel, "/TutorialWindowPanel/ContinueButton");
			LogicElementList.Add(ContinueButton);
			TutorialWindowPanel.Children.Add(ContinueButton);

			Icon = new LogicSimpleTexture(TutorialWindowPanel, "/TutorialWindowPanel/Icon");
			LogicElementList.Add(Icon);
			TutorialWindowPanel.Children.Add(Icon);

			Text = new LogicLabel(TutorialWindowPanel, "/TutorialWindowPanel/Text");
			LogicElementList.Add(Text);
			TutorialWindowPanel.Children.Add(Text);
		}


		public override void Dispose()
		{
			mBindings.Dispose();

			base.Dispose();
		}


		protected override void InitializeLogicClass()
		{
			Icon.Transparency = true;
		}


		public void SetData(
			ITutorialDialogViewModel tutorial, 
			Action dispose)
		{
			// The description is translated when SetData runs, so the label keeps the text of the
			// language active at that moment.
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText(tutorial.Description), Element.Text(Text));
			mBindings.BindOnce(tutorial.Icon, Image.Texture(Icon));
			// Delegate combination makes a click run dispose first and then tutorial.Close. If
			// dispose is null, the sum is just tutorial.Close.
			mBindings.Click(ContinueButton, dispose + tutorial.Close);
			mBindings.Initialize();
		}
	}
}
