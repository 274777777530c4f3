/*
 * Sets up a scene that holds one tutorial arrow panel pinned to one anchor on the top-right side.
 * The constructor asks the logic root to create the anchor, attaches the panel to it and then sets
 * the panel's z position to zero. Panels and Anchors each yield that single item. The one-argument
 * constructor builds a default panel with a null asset bundle; the two-argument one accepts a
 * ready-made panel.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUpcoming;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUpcomingDisplayScene;
using RENSAREN.Client.UserInterface.TutorialArrowUpcoming;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowUpcomingDisplayScene
{
	public class TutorialArrowUpcomingDisplaySceneLogic : ABaseUserInterfaceScene, ITutorialArrowUpcomingDisplayScene
	{
		public IAnchorWrapper Anchor_TutorialArrowUpcoming0 { get; private set; }
		public ITutorialArrowUpcoming TutorialArrowUpcoming { get; private set; }

		/// <summary>
		/// The iterator reads the property each time it is enumerated, so it returns whatever panel
		/// is assigned at that moment.
		/// </summary>
		public override IEnumerable<Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase> Panels
		{ get
		{
			yield return TutorialArrowUpcoming;
		}}

		public override IEnumerable<IAnchorWrapper> Anchors
		{ get
		{
			yield return Anchor_TutorialArrowUpcoming0;
		}}

		public TutorialArrowUpcomingDisplaySceneLogic(ILogicRoot logicRoot) : this(logicRoot, new TutorialArrowUpcomingLogic(null))
		{}

		public TutorialArrowUpcomingDisplaySceneLogic(ILogicRoot logicRoot, ITutorialArrowUpcoming tutorialarrowupcoming)
			: base(logicRoot)
		{
			// The anchor must exist before AttachPanelToAnchor, which takes it as its target.
			this.Anchor_TutorialArrowUpcoming0 = logicRoot.CreateAnchor("Anchor_TutorialArrowUpcoming0", UIAnchor.Side.TopRight, new Vector2(0, 0), new Vector2(-250, -85), null, 0);
			this.TutorialArrowUpcoming = tutorialarrowupcoming;
			logicRoot.AttachPanelToAnchor(this.TutorialArrowUpcoming, Anchor_TutorialArrowUpcoming0);
			// x and y stay as they are after attachment; only z is set to 0.
			this.TutorialArrowUpcoming.Position = new Vector3(this.TutorialArrowUpcoming.Position.x, this.TutorialArrowUpcoming.Position.y, 0f);
			// Empty hook, called last, once the anchor and panel are set up.
			InitializeLogic();
		}

		private void InitializeLogic()
		{}
	}
}
