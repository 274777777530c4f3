using System.Collections.Generic;
using UnityEngine;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowScene;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection;
using RENSAREN.Client.UserInterface.TutorialArrowPanel;
using Dalvevio.Unity.NGUI.Internal;
using Dalvevio.Unity.NGUI.Extensions;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;

namespace RENSAREN.Client.UserInterface.TutorialArrowScene
{
	///<summary>
	///<para>Scene Instantiation</para>
	///
	///<para>Attention: Logic initialization will be called in this class!</para>
	/// </summary>
	public class TutorialArrowSceneLogic : ABaseUserInterfaceScene, ITutorialArrowScene
	{
		#region Scene contextual vars
		#endregion

		#region Access to scene anchors
		/// <summary>
		/// The single anchor this scene owns; the arrow panel is attached to it in the constructor
		/// and both are reported through Anchors and Panels.
		/// </summary>
		public IAnchorWrapper Anchor_TutorialArrow0 { get; private set; }
		/// <summary>
		/// World-space marker created on demand by SetData and passed by ref so later calls can
		/// reuse it; owned by this scene and destroyed in Dispose.
		/// </summary>
		private GameObject mGameObject;
		#endregion

		#region Access to panels
		public ITutorialArrowPanel TutorialArrowPanel { get; private set; }
		#endregion

		#region Access to panels

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return TutorialArrowPanel;
			}
		}
		#endregion

		#region Access to Anchors

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_TutorialArrow0;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Builds a panel with a null asset bundle, so the panel layout is not loaded from a bundle
		/// passed in here.
		/// </summary>
		public TutorialArrowSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new TutorialArrowPanelLogic(null))
		{
		}

		/// <summary>
		/// Order matters: the anchor must exist before the panel is attached to it, and the panel
		/// must be attached before its position is adjusted.
		/// </summary>
		public TutorialArrowSceneLogic(ILogicRoot logicRoot, ITutorialArrowPanel tutorialarrowpanel)
			: base(logicRoot)
		{
			Anchor_TutorialArrow0 = logicRoot.CreateAnchor("Anchor_TutorialArrow0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			TutorialArrowPanel = tutorialarrowpanel;
			logicRoot.AttachPanelToAnchor(TutorialArrowPanel, Anchor_TutorialArrow0);
			// Keeps the panel's x and y but forces z to 0, so the panel sits on the anchor's plane
			// whatever depth it had before.
			TutorialArrowPanel.Position = new Vector3(TutorialArrowPanel.Position.x, TutorialArrowPanel.Position.y, 0);
			InitializeLogic();
		}

		/// <summary>
		///
		/// 	Initialize the project logic here. This method will be called whenever a new Scene-Logic instance is created. 
		///
		/// Wichtige Hinweise und oft genutzte Methoden:
		/// 	- Hooks für UI-Elemente:
		/// 		Standard-Hooks sind alle automatisch verknüpft, denen in diesem Logik-Initialisierungsblock noch zusätzliche
		/// 		Handler zugeordnet werden.
		/// 		Neue UI-Elementzugriffs-Hooks können für Logikelemente über "logicRoot.FindLogicElement(&lt;relativerLogikPfad&gt;);" geholt
		/// 		und mit "hooks.Add(&lt;Hook&gt;);" hinzugefügt werden.
		/// 		Der relative Logikpfad basiert auf den Pfaden, wie sie dem Benutzer in der Projektstruktur-Ansicht auch angezeigt werden.
		/// 	- Handler einfügen:
		/// 		Um einem neuem Hook (z.B. für Buttons) eine Aktion zuzuordnen muss ein Handler zum Hook hinzugefügt werden.
		/// 		Eine neue Methode im selben Prinzip wie 'Hook_Click' im Methodenbereich 'Button: Click'
		/// 		muss dazu angelegt und in diesem Block mit '&lt;NeuerHook&gt;.AddHandler(&lt;NeueHookFunktion&gt;);' hinzugefügt werden.
		///
		/// </summary>
		private void InitializeLogic()
		{
		}
		#endregion

		/// <summary>
		/// Content must be an Arrow3DData; any other type makes the cast throw before anything is
		/// shown.
		/// </summary>
		public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
		{
			var arrow = (Arrow3DData)content;
			// Reattaches the panel to a 3D position anchor built from the arrow position, reusing
			// or filling mGameObject.
			TutorialArrowPanel.AttachToAnchor(arrow.Position.Create3dPositionAnchor(ref mGameObject, mLogicRoot));
			Show();
		}

		/// <summary>
		/// The base is disposed first; the world marker is then destroyed and the field cleared so
		/// a second Dispose does nothing.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if (mGameObject != null)
			{
				GameObject.Destroy(mGameObject);
				mGameObject = null;
			}
		}
	}
}
