/*
 * Builds an achievement popup scene from a main window panel and an unlock window panel, both
 * anchored to the top-right corner. SetData fills the panels from a view model, then schedules a
 * DelayTask on the context's update dispatcher that calls Hide after the configured popup hide
 * time. Hiding and disposing both invoke the optional onDisposed callback with this scene. Dispose
 * calls a pending task's callback early and unschedules it. Only the constructor that takes
 * uiContext stores a context, and SetData reads it, so the scene must be built through that
 * constructor before SetData is called.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.AchievementScene;
using RENSAREN.Client.Interfaces.UserInterface.AchievementWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.AchievementUnlockWindowPanel;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Timing;

namespace RENSAREN.Client.UserInterface.AchievementScene
{
	public class AchievementSceneLogic 
		: ABaseUserInterfaceScene, IAchievementScene
	{
		#region ILogicStructure
		/// <summary>
		/// Holds the task created by the latest SetData call; it stays null until SetData runs.
		/// </summary>
		private DelayTask mDelayTask;

		/// <summary>
		/// Optional, and invoked through ?. from both OnHidden and Dispose.
		/// </summary>
		private readonly System.Action<IUserInterfaceScene> mOnDisposed;
		private readonly IUIContext mUiContext;
		
		private IAnchorWrapper __Anchor_Achievement0;
		private IAnchorWrapper __Anchor_AchievementUnlock1;
		private IAchievementWindowPanel _AchievementWindowPanel;
		private IAchievementUnlockWindowPanel _AchievementUnlockWindowPanel;
		#endregion ILogicStructure
		public IAnchorWrapper Anchor_Achievement0 { get { return __Anchor_Achievement0; } private set { __Anchor_Achievement0 = value; } }
		public IAnchorWrapper Anchor_AchievementUnlock1 { get { return __Anchor_AchievementUnlock1; } private set { __Anchor_AchievementUnlock1 = value; } }
		public IAchievementWindowPanel AchievementWindowPanel { get { return _AchievementWindowPanel; } private set { _AchievementWindowPanel = value; } }
		public IAchievementUnlockWindowPanel AchievementUnlockWindowPanel { get { return _AchievementUnlockWindowPanel; } private set { _AchievementUnlockWindowPanel = value; } }
		#region IUserInterfaceScene
		public override IEnumerable<IUserInterfaceBase> Panels { get { yield return AchievementWindowPanel; yield return AchievementUnlockWindowPanel; } }
		public override IEnumerable<IAnchorWrapper> Anchors { get { yield return Anchor_Achievement0; yield return Anchor_AchievementUnlock1; } }
		#endregion IUserInterfaceScene
		
		public AchievementSceneLogic( ILogicRoot logicRoot)
			: this ( logicRoot, new RENSAREN.Client.UserInterface.AchievementWindowPanel.AchievementWindowPanelLogic(null), new RENSAREN.Client.UserInterface.AchievementUnlockWindowPanel.AchievementUnlockWindowPanelLogic(null)) {}

		public AchievementSceneLogic( ILogicRoot logicRoot, IAchievementWindowPanel achievementwindowpanel, IAchievementUnlockWindowPanel achievementunlockwindowpanel): base ( logicRoot)
		{
			// Both anchors are 10 units below the top-right corner. The unlock window anchor sits
			// further left (-330) than the main window anchor (-115), so the two windows can
			// appear side by side.
			Anchor_Achievement0 = logicRoot.CreateAnchor("Anchor_Achievement0", UIAnchor.Side.TopRight, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(-115.0f, -10.0f), null, 0.0f);
			AchievementWindowPanel = achievementwindowpanel;
			logicRoot.AttachPanelToAnchor(AchievementWindowPanel, Anchor_Achievement0);
			AchievementWindowPanel.Position = new UnityEngine.Vector3(AchievementWindowPanel.Position.x, AchievementWindowPanel.Position.y, 0f);
			Anchor_AchievementUnlock1 = logicRoot.CreateAnchor("Anchor_AchievementUnlock1", UIAnchor.Side.TopRight, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(-330.0f, -10.0f), null, 0.0f);
			AchievementUnlockWindowPanel = achievementunlockwindowpanel;
			logicRoot.AttachPanelToAnchor(AchievementUnlockWindowPanel, Anchor_AchievementUnlock1);
			AchievementUnlockWindowPanel.Position = new UnityEngine.Vector3(AchievementUnlockWindowPanel.Position.x, AchievementUnlockWindowPanel.Position.y, 0f);
			InitializeLogic();
		}

		/// <summary>
		/// Runs the default-panel constructor first, then stores the callback and context. The
		/// readonly fields are assigned only here.
		/// </summary>
		public AchievementSceneLogic( ILogicRoot logicRoot, System.Action<IUserInterfaceScene> onDisposed, IUIContext uiContext) : this ( logicRoot, new RENSAREN.Client.UserInterface.AchievementWindowPanel.AchievementWindowPanelLogic(null), new RENSAREN.Client.UserInterface.AchievementUnlockWindowPanel.AchievementUnlockWindowPanelLogic(null))
		{
			mOnDisposed = onDisposed;
			mUiContext = uiContext;
		}

		/// <summary>
		/// The scene is reported to the callback before the base hiding logic runs.
		/// </summary>
		protected override void OnHidden()
		{
			mOnDisposed?.Invoke(this);
			base.OnHidden();
		}

		public override void Dispose()
		{
			// Acts only on a task that exists and has not completed. It calls the task's Callback
			// directly, then unschedules the task so the dispatcher does not run it again. The
			// UpdateDispatcher is null-checked here.
			if (mDelayTask != null && !mDelayTask.Completed)
			{
				mDelayTask.Callback();
				mUiContext.UpdateDispatcher?.Unschedule(mDelayTask);
			}

			mOnDisposed?.Invoke(this);
			base.Dispose();
		}

		private void InitializeLogic()
		{
		}

		public void SetData(IAchievementPopupViewModel achievementPopupViewModel)
		{
			// Both the description and the icon must be non-null. For example, a description with
			// a null icon gives false. The main window still receives this flag either way.
			var hasUnlockPopup = achievementPopupViewModel.UnlockDescription != null && achievementPopupViewModel.UnlockIcon != null;
			
			AchievementWindowPanel.SetData(achievementPopupViewModel, hasUnlockPopup, mUiContext);
			// Meta achievements never fill the unlock panel, even when both the description and
			// the icon are present.
			if (hasUnlockPopup && !achievementPopupViewModel.IsMetaAchievement)
			{
				AchievementUnlockWindowPanel.SetData(achievementPopupViewModel, mUiContext);
			}

			// Each call creates a new task with PopupHideTime and Hide. Unlike Dispose, this call
			// does not null-check UpdateDispatcher.
			mDelayTask = new DelayTask(mUiContext.Config.Achievements.PopupHideTime, Hide);
			mUiContext.UpdateDispatcher.Schedule(mDelayTask);
		}
	}
}
