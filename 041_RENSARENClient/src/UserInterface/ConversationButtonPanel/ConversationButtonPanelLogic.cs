/*
 * Builds the logic for the panel that holds the single button used to advance a conversation. The
 * constructor gives the base class a fixed asset path and the supplied bundle, then creates a root
 * logic panel and a button inside it, each found by its own path. The button is registered in the
 * base element list and also added as the panel's child, and the scene binds its click.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ConversationButtonPanel;
using UnityEngine;
namespace RENSAREN.Client.UserInterface.ConversationButtonPanel
{
	using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
	public class ConversationButtonPanelLogic : AParsedUserInterfaceBase, IConversationButtonPanel, IUserInterfaceBase, IValidProvider, IDisposable
	{
		private ILogicPanel mConversationButtonPanel;
		private ILogicButton mButton;
		public ILogicPanel ConversationButtonPanel
		{
			get
			{
				return this.mConversationButtonPanel;
			}
			private set
			{
				this.mConversationButtonPanel = value;
			}
		}
		public ILogicButton Button
		{
			get
			{
				return this.mButton;
			}
			private set
			{
				this.mButton = value;
			}
		}
		public ConversationButtonPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ConversationButtonPanel", source)
		{
			this.CreateLogicInstances();
		}
		private void CreateLogicInstances()
		{
			// A fresh list is assigned before the button is added, so it holds just this one
			// element.
			base.LogicElementList = new List<ILogicElement>();
			this.ConversationButtonPanel = new LogicPanel(null, "/ConversationButtonPanel/ConversationButtonPanel");
			// The root panel is also published as the base class's Panel.
			base.Panel = this.ConversationButtonPanel;
			// The button path sits under the panel path, and the panel is passed as the button's
			// first argument.
			this.Button = new LogicButton(this.ConversationButtonPanel, "/ConversationButtonPanel/Button");
			base.LogicElementList.Add(this.Button);
			this.ConversationButtonPanel.Children.Add(this.Button);
		}
		protected override void InitializeLogicClass()
		{
		}
	}
}
