/*
 * Sets up the logic side of a tutorial arrow panel: the constructor passes a resource path and an
 * asset bundle to the base class, then builds the panel's single logic element. The matching scene
 * logic creates this panel with a null bundle, attaches it to an anchor and zeroes its z position.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShell01Panel;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.Internal;

namespace RENSAREN.Client.UserInterface.TutorialArrowShell01Panel
{
	///<summary>
	///<para>Panel Instantiation</para>
	///
	///<para>Attention: Logic initialization will be called in this class!</para>
	/// </summary>
	public class TutorialArrowShell01PanelLogic : AParsedUserInterfaceBase, ITutorialArrowShell01Panel
	{
		#region Panel contextual vars
		#endregion

		#region Direct Logic access for code added logic elements
		public ILogicPanel TutorialArrowShell01Panel { get; private set; }
		#endregion

		#region Constructors

		public TutorialArrowShell01PanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/TutorialArrowShell01Panel", source)
		{
			// Runs after the base constructor, so the element list and Panel set here are in place
			// once construction ends.
			CreateLogicInstances();
		}
		#endregion

		/// <summary>
		/// Creates instances for manual added logic elements here
		/// </summary>
		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			TutorialArrowShell01Panel = new LogicPanel(null, "/TutorialArrowShell01Panel/TutorialArrowShell01Panel");
			// Panel and the property above now refer to one and the same element.
			Panel = TutorialArrowShell01Panel;
		}

		protected override void InitializeLogicClass()
		{
		}
	}
}
