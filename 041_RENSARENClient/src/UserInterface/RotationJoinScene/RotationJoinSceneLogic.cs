/*
 * Builds a scene that hosts a black-screen panel and a rotation-join panel, each attached to its
 * own centered anchor, plus a third anchor with no panel attached. The constructor creates the
 * anchors and wires the panels in order, and SetData then hands a rotation item to the join panel.
 * If that item's content is a character with a current skin, SetData also builds a render-texture
 * studio for the panel's render texture. The studio and the binding repository are state shared by
 * SetData and Dispose, which release them before the base scene.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.RotationJoinPanel;
using RENSAREN.Client.Interfaces.UserInterface.RotationJoinScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.RotationJoinPanel;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.RotationJoinScene
{
	public class RotationJoinSceneLogic : ABaseUserInterfaceScene, IRotationJoinScene
	{
		/// <summary>
		/// Initialized at the end of every SetData call and disposed together with the scene.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Holds at most one studio at a time; it stays null unless the last SetData content was a
		/// character with a current skin.
		/// </summary>
		private IRenderTextureStudio mRenderTextureStudio;

		#region Properties

		private IAnchorWrapper _Anchor_ThankYouDialog0;

		public IAnchorWrapper Anchor_ThankYouDialog0
		{
			get { return _Anchor_ThankYouDialog0; }
			private set { _Anchor_ThankYouDialog0 = value; }
		}

		private IAnchorWrapper _Anchor_BlackScreen1;

		public IAnchorWrapper Anchor_BlackScreen1
		{
			get { return _Anchor_BlackScreen1; }
			private set { _Anchor_BlackScreen1 = value; }
		}

		private IAnchorWrapper _Anchor_RotationJoin2;

		public IAnchorWrapper Anchor_RotationJoin2
		{
			get { return _Anchor_RotationJoin2; }
			private set { _Anchor_RotationJoin2 = value; }
		}

		private IBlackScreenPanel _BlackScreenPanel;

		public IBlackScreenPanel BlackScreenPanel
		{
			get { return _BlackScreenPanel; }
			private set { _BlackScreenPanel = value; }
		}

		private IRotationJoinPanel _RotationJoinPanel;

		public IRotationJoinPanel RotationJoinPanel
		{
			get { return _RotationJoinPanel; }
			private set { _RotationJoinPanel = value; }
		}

		/// <summary>
		/// Yields the black screen first and then the join panel, matching the order in which the
		/// constructor attaches them.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return BlackScreenPanel;

				yield return RotationJoinPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_ThankYouDialog0;

				yield return Anchor_BlackScreen1;

				yield return Anchor_RotationJoin2;
			}
		}

		#endregion

		/// <summary>
		/// Convenience overload that supplies default panel logic objects built with a null
		/// argument.
		/// </summary>
		public RotationJoinSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new BlackScreenPanelLogic(null), new RotationJoinPanelLogic(null))
		{
		}

		public RotationJoinSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, IRotationJoinPanel rotationjoinpanel) : base(logicRoot)
		{
			// This anchor is created but no panel is attached to it here; it is exposed only
			// through the property and the Anchors list.
			Anchor_ThankYouDialog0 = logicRoot.CreateAnchor("Anchor_ThankYouDialog0", UIAnchor.Side.Center, new Vector2(0, 0f), new Vector2(0f, 0f), null, 0.0f);
			Anchor_BlackScreen1 = logicRoot.CreateAnchor("Anchor_BlackScreen1", UIAnchor.Side.Center, new Vector2(0, 0f), new Vector2(0f, 0f), null, 0.0f);
            BlackScreenPanel = blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen1);
            // Keeps the x and y that the attachment produced and forces z to 0; the join panel
            // gets the same treatment below.
            BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0f);
			// The only anchor given a nonzero second vector, (-180, -36); the other two anchors
			// use (0, 0).
			Anchor_RotationJoin2 = logicRoot.CreateAnchor("Anchor_RotationJoin2", UIAnchor.Side.Center, new Vector2(0, 0f), new Vector2(-180f, -36f), null, 0.0f);
            RotationJoinPanel = rotationjoinpanel;
            logicRoot.AttachPanelToAnchor(RotationJoinPanel, Anchor_RotationJoin2);
            RotationJoinPanel.Position = new Vector3(RotationJoinPanel.Position.x, RotationJoinPanel.Position.y, 0f);
			InitializeLogic();
		}

		private void InitializeLogic()
		{
		}

		public void SetData(IRotationJoinItemViewModel viewModel, Action onCloseCallback, IUIContext uiContext)
		{
			IContentViewModel contentData = viewModel.ContentViewModel;
			// The panel gets its data before the studio step because that step toggles this same
			// panel's RenderTexture.
			RotationJoinPanel.SetData(viewModel, onCloseCallback, uiContext);
			SetupRenderTextureStudio(contentData);
			mBindings.Initialize();
		}

		private void SetupRenderTextureStudio(IContentViewModel contentViewModel)
		{
			// Clearing first means a repeated SetData call releases the earlier studio and leaves
			// the render texture hidden unless a new studio is built.
			DisposeRenderTextureStudio();
			CharacterContentViewModel characterContentViewModel = contentViewModel as CharacterContentViewModel;
			if (characterContentViewModel != null && characterContentViewModel.CurrentSkin.Value != null)
			{
				ISkinContentViewModel skinContentViewModel = characterContentViewModel.CurrentSkin.Value;
				// The lambda captures the skin view model, and a new AgentPrefabInstantiator is
				// created each time the studio invokes it.
				mRenderTextureStudio = new RenderTextureStudio(Dalvevio.Unity.ResourceLoading.UnityResources.Instance, () => new AgentPrefabInstantiator(Dalvevio.Unity.ResourceLoading.UnityResources.Instance).InstantiateAgent(skinContentViewModel.SkinPresentationData), skinContentViewModel.SkinPresentationData.RenderTextureStudioPrefabPath);
				RotationJoinPanel.RenderTexture.Visible = true;
			}
		}

		private void DisposeRenderTextureStudio()
		{
			// Hidden unconditionally, so the texture only shows while a studio exists.
			RotationJoinPanel.RenderTexture.Visible = false;
			if (mRenderTextureStudio != null)
			{
				mRenderTextureStudio.Dispose();
				mRenderTextureStudio = null;
			}
		}

		public override void Dispose()
		{
			// The studio is released first because it touches RotationJoinPanel; base.Dispose runs
			// last.
			DisposeRenderTextureStudio();
			mBindings.Dispose();
			base.Dispose();
		}

		private void CloseAction()
		{
			// Closing simply tears the whole scene down through Dispose.
			Dispose();
		}
	}
}
