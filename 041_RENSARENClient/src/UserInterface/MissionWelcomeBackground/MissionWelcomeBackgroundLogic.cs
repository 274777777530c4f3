#region
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.Extensions;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.MissionWelcomeBackground;
using UnityEngine;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
#endregion
namespace RENSAREN.Client.UserInterface.MissionWelcomeBackground
{
	/// <summary>
	/// Logic-Class of User-Interface 'MissionWelcomeBackground'.<br />
	/// Defines behaviour of MissionWelcomeBackground.<br />
	/// This class is the user-interfaces view-controller (http://en.wikipedia.org/wiki/Model-view-controller)<br />
	/// </summary>
	public class MissionWelcomeBackgroundLogic : AParsedUserInterfaceBase, IMissionWelcomeBackground
	{
		#region Fields

		private IPlayerInfo mPlayerInfo;

		#endregion

		/*********************************************************************************************/
		#region (2) PRIVATE BACK-END METHODS
		/// <summary>
		/// Accessor for the MissionWelcomeBackground-'MissionWelcomeBackground' which handles all MissionWelcomeBackgroundLogic internal actions.<br />
		/// </summary>
		public ILogicPanel MissionWelcomeBackground{ get; private set; }
		/// <summary>
		/// Accessor for the MissionWelcomeBackground-'Sprite0' Sprite.<br />
		/// </summary>
		public ILogicSprite Sprite0{ get; private set; }
		/// <summary>
		/// Accessor for the MissionWelcomeBackground-'TeamLeft' Background.<br />
		/// </summary>
		public ILogicSimpleTexture TeamLeft{ get; private set; }
		/// <summary>
		/// Accessor for the MissionWelcomeBackground-'TeamRight' Background.<br />
		/// </summary>
		public ILogicSimpleTexture TeamRight{ get; private set; }

		/*********************************************************************************************/
		#endregion
		/*********************************************************************************************/
		#region (2) PRIVATE BACK-END METHODS

		/*********************************************************************************************/
		#region (4) Constructors / Initialization / Logic start
		/// <summary>
		/// Constructor of the MissionWelcomeBackgroundLogic.<br />
		/// Takes an AssetBundle (given by Dalvevio.Unity-Framework) as parameter to load the user-interface from it.<br />
		/// </summary>
		public MissionWelcomeBackgroundLogic(AssetBundle source) : base("GUI/Prefabs/MissionWelcomeBackground_UI_Prefab", source){
// The constructor only builds the logic elements. Team data arrives later through StartLoading.
CreateLogicInstances();
}
		/// <summary>
		/// Creates the logic elements of the background and registers them below the background root.<br />
		/// </summary>
		private void CreateLogicInstances()
		{
			// The list is created before the root and children, because RegisterChild appends to
			// it.
			LogicElementList = new List<ILogicElement>();
			// The root has a null parent and must exist before the children that name it as
			// parent.
			MissionWelcomeBackground = new LogicPanel(null, "/MissionWelcomeBackground");
			LogicElementList.Add(MissionWelcomeBackground);
			Sprite0 = RegisterChild(new LogicSprite(MissionWelcomeBackground, "/MissionWelcomeBackground/Sprite0"));
			TeamLeft = RegisterChild(new LogicSimpleTexture(MissionWelcomeBackground, "/MissionWelcomeBackground/TeamLeft"));
			TeamRight = RegisterChild(new LogicSimpleTexture(MissionWelcomeBackground, "/MissionWelcomeBackground/TeamRight"));
		}

		/// <summary>
		/// Adds the given element to the element list and to the children of the background root.<br />
		/// </summary>
		private T RegisterChild<T>(T element) where T : ILogicElement
		{
			LogicElementList.Add(element);
			MissionWelcomeBackground.Children.Add(element);
			return element;
		}
/// <summary>
/// Finishes all perparation steps and initializes all logic which is needed.<br />
/// Triggered directly before the UI becomes visible.<br />
/// </summary>
protected override void InitializeLogicClass(){}
		#endregion
		/*********************************************************************************************/
		#region (4) methods
		public void StartLoading(IPlayerInfo playerInfo)
		{
			// The player info is stored before SetUI, since SetUI reads the field. A null
			// playerInfo throws in SetUI before Show is reached.
			mPlayerInfo = playerInfo;
			// The team textures are set before Show, so the panel never appears with stale
			// visibility.
			SetUI();
			Show();
		}

		private void SetUI()
		{
			// Team IDs of 0 or below show the left texture, and IDs above 0 show the right one.
			// For example, 0 gives left and 1 gives right. Exactly one of the two is visible.
			TeamLeft.Visible = mPlayerInfo.TeamID <= 0;
			TeamRight.Visible = mPlayerInfo.TeamID > 0;
		}

		#endregion
		#endregion
	}
}
