using System.Collections.Generic;
using UnityEngine;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShell01Panel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShell01Scene;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection;
using RENSAREN.Client.UserInterface.TutorialArrowShell01Panel;
using Dalvevio.Unity.NGUI.Internal;
using Dalvevio.Unity.NGUI.Extensions;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;

namespace RENSAREN.Client.UserInterface.TutorialArrowShell01Scene
{
	///<summary>
	///<para>Scene Instantiation</para>
	///
	///<para>Attention: Logic initialization will be called in this class!</para>
	/// </summary>
	public class TutorialArrowShell01SceneLogic : ABaseUserInterfaceScene, ITutorialArrowShell01Scene
	{
		#region Scene contextual vars
		#endregion

		#region Access to scene anchors
		/// <summary>
		/// Single anchor for this scene; the arrow panel is attached to it in the constructor.
		/// </summary>
		public IAnchorWrapper Anchor_TutorialArrowShell010 { get; private set; }
		/// <summary>
		/// World-space marker created by SetData and passed by ref for reuse; owned by this scene
		/// and destroyed in Dispose.
		/// </summary>
		private GameObject mGameObject;
		#endregion

		#region Access to panels
		public ITutorialArrowShell01Panel TutorialArrowShell01Panel { get; private set; }
		#endregion

		#region Access to panels

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return TutorialArrowShell01Panel;
			}
		}
		#endregion

		#region Access to Anchors

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_TutorialArrowShell010;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Builds a panel with a null asset bundle instead of one passed in.
		/// </summary>
		public TutorialArrowShell01SceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new TutorialArrowShell01PanelLogic(null))
		{
		}

		public TutorialArrowShell01SceneLogic(ILogicRoot logicRoot, ITutorialArrowShell01Panel tutorialarrowshell01panel)
			: base(logicRoot)
		{
			// Anchored bottom-left with an offset of 185 by 95, unlike the centered anchor of the
			// plain arrow scene.
			Anchor_TutorialArrowShell010 = logicRoot.CreateAnchor("Anchor_TutorialArrowShell010", UIAnchor.Side.BottomLeft, new Vector2(0f, 0f), new Vector2(185f, 95f), null, 0f);
			TutorialArrowShell01Panel = tutorialarrowshell01panel;
			logicRoot.AttachPanelToAnchor(TutorialArrowShell01Panel, Anchor_TutorialArrowShell010);
			// Keeps the panel's x and y but sets z to 0 so it sits on the anchor's plane.
			TutorialArrowShell01Panel.Position = new Vector3(TutorialArrowShell01Panel.Position.x, TutorialArrowShell01Panel.Position.y, 0);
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
		/// Content must be an Arrow3DData or the cast throws.
		/// </summary>
		public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
		{
			var arrow = (Arrow3DData)content;
            // A zero position counts as no position: the panel is neither reattached nor shown,
            // and it keeps whatever anchor and visibility it had before.
            if (!arrow.IsVector3DZero)
            {
                TutorialArrowShell01Panel.AttachToAnchor(arrow.Position.Create3dPositionAnchor(ref mGameObject, mLogicRoot));
                Show();
            }
        }

		/// <summary>
		/// The base is disposed first, then the world marker is destroyed and cleared so a second
		/// call does nothing.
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
