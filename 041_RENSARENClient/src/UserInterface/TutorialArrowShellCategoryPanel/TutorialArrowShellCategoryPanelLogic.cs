/*
 * Follows the same pattern as the Shell01 panel logic, but for the shell category arrow. The
 * constructor gives the base class a resource path under the combat UI panels plus an asset
 * bundle. It then creates the panel's one logic element and makes it the Panel.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShellCategoryPanel;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.Internal;

namespace RENSAREN.Client.UserInterface.TutorialArrowShellCategoryPanel
{
	///<summary>
	///<para>Panel Instantiation</para>
	///
	///<para>Attention: Logic initialization will be called in this class!</para>
	/// </summary>
	public class TutorialArrowShellCategoryPanelLogic : AParsedUserInterfaceBase, ITutorialArrowShellCategoryPanel
	{
		#region Panel contextual vars
		#endregion

		#region Direct Logic access for code added logic elements
		public ILogicPanel TutorialArrowShellCategoryPanel { get; private set; }
		#endregion

		#region Constructors

		public TutorialArrowShellCategoryPanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/TutorialArrowShellCategoryPanel", source)
		{
			CreateLogicInstances();
		}
		#endregion

		/// <summary>
		/// Creates instances for manual added logic elements here
		/// </summary>
		private void CreateLogicInstances()
		{
			// A fresh empty list replaces any earlier one, and no elements are added to it here.
			LogicElementList = new List<ILogicElement>();
			TutorialArrowShellCategoryPanel = new LogicPanel(null, "/TutorialArrowShellCategoryPanel/TutorialArrowShellCategoryPanel");
			Panel = TutorialArrowShellCategoryPanel;
		}

		/// <summary>
		/// Left empty, so this class adds no logic of its own on top of what the base class does.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
	}
}
