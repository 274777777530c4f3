using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BackButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.InfoPanel;
using RENSAREN.Client.Interfaces.UserInterface.InfoScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.BackButtonPanel;
using RENSAREN.Client.UserInterface.InfoPanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoScene
{
	/// <summary>
	/// The info screen of one piece of content (ship, character, shell or shell package), with a
	/// back button. The back button (or back input) hides the scene and then runs the close action
	/// given with the content; disposing it reports the scene to its owner.
	/// </summary>
	public class InfoSceneLogic : ABaseUserInterfaceScene, IInfoScene
	{
		private readonly Action<IInfoScene> mOnDisposed;
		private readonly IUIContext mUiContext;
		private readonly BindingRepository mBindings = new BindingRepository();
		private IUserHistoryEntry mUserInputAction;

		public IAnchorWrapper Anchor_Info0 { get; private set; }
		public IAnchorWrapper Anchor_BackButton1 { get; private set; }

		public IInfoPanel InfoPanel { get; private set; }
		public IBackButtonPanel BackButtonPanel { get; private set; }

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return InfoPanel;
				yield return BackButtonPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_Info0;
				yield return Anchor_BackButton1;
			}
		}

		public InfoSceneLogic(ILogicRoot logicRoot, Action<IInfoScene> onDisposed, IUIContext uiContext)
			: this(logicRoot, new InfoPanelLogic(null), new BackButtonPanelLogic(null))
		{
			mOnDisposed = onDisposed;
			mUiContext = uiContext;
		}

		public InfoSceneLogic(ILogicRoot logicRoot, IInfoPanel infopanel, IBackButtonPanel backbuttonpanel)
			: base(logicRoot)
		{
			Anchor_Info0 = logicRoot.CreateAnchor("Anchor_Info0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			InfoPanel = infopanel;
			logicRoot.AttachPanelToAnchor(InfoPanel, Anchor_Info0);
			InfoPanel.Position = new Vector3(InfoPanel.Position.x, InfoPanel.Position.y, 0f);
			// The back button sits where the shop and loadout screens have theirs.
			Anchor_BackButton1 = logicRoot.CreateAnchor("Anchor_BackButton1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-468f, -35f), null, 0f);
			BackButtonPanel = backbuttonpanel;
			logicRoot.AttachPanelToAnchor(BackButtonPanel, Anchor_BackButton1);
			BackButtonPanel.Position = new Vector3(BackButtonPanel.Position.x, BackButtonPanel.Position.y, 0f);
		}

		/// <summary>
		/// Ships, characters, shells and shell packages all show through the content they share.
		/// </summary>
		public void SetData(IContentViewModel content, Action close)
		{
			// The info panel scrolls nothing of its own, so it gets no draggable panel.
			InfoPanel.SetData(content, null, mUiContext);
			BackButtonPanel.SetData("InfoScene_BackButton", mUiContext);
			Action closeScreen = () => this.HideAndExecute(close);
			mBindings.Click(BackButtonPanel.Button, closeScreen);
			mBindings.Initialize();
			mUserInputAction = mUiContext.UserInputHistory.CreateEntry(closeScreen, () => true, "InfoScene.Close");
		}

		public override void Dispose()
		{
			if (mUserInputAction != null)
			{
				mUserInputAction.Dispose();
				mUserInputAction = null;
			}
			mBindings.Dispose();
			base.Dispose();
			if (mOnDisposed != null) mOnDisposed(this);
		}
	}
}
