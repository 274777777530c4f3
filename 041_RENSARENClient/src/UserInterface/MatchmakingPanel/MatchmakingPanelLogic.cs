using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MatchmakingPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MatchmakingPanel
{
	/*************************************************************************************/
	/**
	 * <summary>
	 * logic class to handle a Matchmaking Panel
	 * </summary>
	 */
	public class MatchmakingPanelLogic : AParsedUserInterfaceBase, IMatchmakingPanel
	{
		/// <summary>
		/// Set by each join handler before the event fires, so EnableButtons(false) knows which
		/// button to show in its pressed look.
		/// </summary>
		private ILogicImageButton mSelectedButton;
		/// <summary>
		/// Backing field for OnJoinMission; stays null until a handler subscribes, which
		/// JoinMission checks before raising.
		/// </summary>
		private EventHandler<JoinMissionEventArgs> mOnJoinMissionDelegate;

		/// <summary>
		/// Matchmaking panel
		/// </summary>
        public ILogicPanel MatchmakingPanel { get; private set; }
		/// <summary>
		/// Background texture
		/// </summary>
        public ILogicSimpleTexture Background { get; private set; }

		/// <summary>
		/// Join test 1v1 match button
		/// </summary>
        public ILogicButton Debug1v1 { get; private set; }
		/// <summary>
		/// Join 2v2 match button
		/// </summary>
        public ILogicImageButton Join1v1MatchButton { get; private set; }
        /// <summary>
        /// Join 2v2 map 2 match button
        /// </summary>
        public ILogicImageButton JoinSecondMapButton { get; private set; }
		/// <summary>
		/// Join random 2v2 match button
		/// </summary>
        public ILogicImageButton JoinRandom1v1Button { get; private set; }
		/// <summary>
		/// Show loadout button
		/// </summary>
		public ILogicImageButton ShowLoadoutButton{ get; private set;}
		/// <summary>
		/// Label matchmaking
		/// </summary>
		public ILogicLabel JoinRandom1v1ButtonLabel { get; private set; }

		/*************************************************************************************/
		/**
		 * <summary>
		 * Matchmaking panel initialization
		 * </summary>
		 */
		public MatchmakingPanelLogic(AssetBundle source)
            : base("GUI/Prefabs/MatchmakingPanel_UI_Prefab", source)
		{
			// Must run in the constructor so every property is non-null before the base class
			// wires up events through InitializeLogicClass.
			CreateLogicInstances();
		}

        private void CreateLogicInstances()
        {
            // Each element is both listed here and added to the panel's Children; one without the
            // other leaves it out of the flat list or out of the panel tree.
            LogicElementList = new List<ILogicElement>();

            // The root panel has no parent; every other element passes it as parent and uses a
            // path under "/MatchmakingPanel".
            MatchmakingPanel = new LogicPanel(null, "/MatchmakingPanel");
            LogicElementList.Add(MatchmakingPanel);

            Background = new LogicSimpleTexture(MatchmakingPanel, "/MatchmakingPanel/Background");
            LogicElementList.Add(Background);
            MatchmakingPanel.Children.Add(Background);

            var debug = new LogicButton(MatchmakingPanel, "/MatchmakingPanel/Debug1v1");
            LogicElementList.Add(debug);
            MatchmakingPanel.Children.Add(debug);
            Debug1v1 = debug;

            Join1v1MatchButton = new LogicImageButton(MatchmakingPanel, "/MatchmakingPanel/Join1v1MatchButton");
            LogicElementList.Add(Join1v1MatchButton);
            MatchmakingPanel.Children.Add(Join1v1MatchButton);

            JoinSecondMapButton = new LogicImageButton(MatchmakingPanel, "/MatchmakingPanel/JoinSecondMapButton");
            LogicElementList.Add(JoinSecondMapButton);
            MatchmakingPanel.Children.Add(JoinSecondMapButton);

            JoinRandom1v1Button = new LogicImageButton(MatchmakingPanel, "/MatchmakingPanel/JoinRandom1v1Button");
            LogicElementList.Add(JoinRandom1v1Button);
            MatchmakingPanel.Children.Add(JoinRandom1v1Button);

			ShowLoadoutButton = new LogicImageButton(MatchmakingPanel, "/MatchmakingPanel/ShowLoadoutButton");
			LogicElementList.Add(ShowLoadoutButton);
			MatchmakingPanel.Children.Add(ShowLoadoutButton);

			JoinRandom1v1ButtonLabel = new LogicLabel(MatchmakingPanel, "/MatchmakingPanel/JoinRandom1v1ButtonLabel");
			LogicElementList.Add(JoinRandom1v1ButtonLabel);
			MatchmakingPanel.Children.Add(JoinRandom1v1ButtonLabel);
		}

		/// <summary>
		/// Event for joining mission
		/// </summary>
		public event EventHandler<JoinMissionEventArgs> OnJoinMission
		{
			add { mOnJoinMissionDelegate += value; }
			remove { mOnJoinMissionDelegate -= value; }
		}

		/// <summary>
		/// Sets the current data.
		/// </summary>
		/// <param name="showLoadout">Show loadout action.</param>
		public void SetData (Action showLoadout)
		{
			// Each call adds another handler, so calling SetData twice runs showLoadout twice per
			// click.
			ShowLoadoutButton.OnClick += (s, e) =>
			{
				showLoadout();
				// The panel hides itself after handing over to the loadout view.
				Hide();
			};
		}

		/// <summary>
		/// Show this instance.
		/// </summary>
		public override void Show()
		{
			base.Show();
			// Re-enables the buttons disabled by a previous join and strips the pressed look.
			EnableButtons(true);
		}

		/// <summary>
		/// Initializes the logic class.
		/// </summary>
		protected override void InitializeLogicClass()
		{
			// The debug, random and map buttons are wired here; the loadout button is wired only
			// in SetData.
			Join1v1MatchButton.OnClick += OnJoin1V1MatchButtonClick;
			JoinSecondMapButton.OnClick += OnJoinSecondMapButtonClick;
			JoinRandom1v1Button.OnClick += OnJoinRandom1V1MatchButtonClick;
			Debug1v1.OnClick += OnJoinDebug;
		}

		/// <summary>
		/// Raises the join debug match button click event.
		/// </summary>
		/// <param name="logicelement">Logicelement.</param>
		/// <param name="mouseactioneventargs">Mouseactioneventargs.</param>
		private void OnJoinDebug(ILogicElement logicelement, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling.MouseActionEventArgs mouseactioneventargs)
		{
			// The debug match reuses the random button as its pressed marker and asks for 1 player
			// and 1 team with random search.
			mSelectedButton = JoinRandom1v1Button;
			JoinMission(1,1, string.Empty, true);
		}

		/*************************************************************************************/
		/**
		 * <summary>
		 * Raises the button click event and sends the OnJoinMission event with the correct arguments.
		 * </summary>
		 * <param name="logicelement">the unity control</param>
		 * <param name="mouseactioneventargs">mouse click event args</param>
		 */
		private void OnJoinRandom1V1MatchButtonClick(ILogicElement logicelement, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling.MouseActionEventArgs mouseactioneventargs)
		{
			mSelectedButton = JoinRandom1v1Button;
			// An empty map name with randomSearch true leaves the map choice to the receiver of
			// the event.
			JoinMission(2, 2, string.Empty, true);
		}

		/*************************************************************************************/
		/**
		 * <summary>
		 * Raises the button click event and sends the OnJoinMission event with the correct arguments.
		 * </summary>
		 * <param name="logicelement">the unity control</param>
		 * <param name="mouseactioneventargs">mouse click event args</param>
		 */
		private void OnJoin1V1MatchButtonClick(ILogicElement logicelement, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling.MouseActionEventArgs mouseactioneventargs)
		{
            mSelectedButton = Join1v1MatchButton;
			// Fixed two-team match on map "demo_a03" with random search off.
			JoinMission(2, 2, "demo_a03", false);
		}

        /*************************************************************************************/
        /**
		 * <summary>
		 * Raises the button click event and sends the OnJoinMission event with the correct arguments.
		 * </summary>
		 * <param name="logicelement">the unity control</param>
		 * <param name="mouseactioneventargs">mouse click event args</param>
		 */
        private void OnJoinSecondMapButtonClick(ILogicElement logicelement, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling.MouseActionEventArgs mouseactioneventargs)
        {
            mSelectedButton = JoinSecondMapButton;
            // Same fixed setup as the first map button but on "demo_a04".
            JoinMission(2, 2, "demo_a04", false);
        }

        /*************************************************************************************/
        /**
		 * <summary>
		 * disables the buttons and raises the OnJoinMission event
		 * </summary>
         * <param name="numberOfPlayers">number of players</param>
         * <param name="numberOfTeams">number of teams</param>
         * <param name="mapName">map name</param>
         * <param name="randomSearch">is its a random search</param>
		 */
		private void JoinMission(int numberOfPlayers, int numberOfTeams, string mapName, bool randomSearch)
		{
			// Disabled before raising the event so a second click cannot join twice while the
			// request is pending.
			EnableButtons(false);
			if (mOnJoinMissionDelegate != null)
				mOnJoinMissionDelegate(this, new JoinMissionEventArgs(numberOfPlayers, numberOfTeams, mapName, randomSearch));
		}

		/// <summary>
		/// Enables the buttons.
		/// </summary>
		/// <param name="isEnabled">If set to <c>true</c> this instance is enabled.</param>
		private void EnableButtons(bool isEnabled)
		{
			// The three join buttons have IsEnabled set here; the other buttons keep their state.
			Join1v1MatchButton.IsEnabled = isEnabled;
			JoinSecondMapButton.IsEnabled = isEnabled;
			JoinRandom1v1Button.IsEnabled = isEnabled;
            if (isEnabled)
            {
                // Removing every "_pressed" undoes the suffix added below, e.g. "btn_pressed"
                // becomes "btn".
                Join1v1MatchButton.Background = Join1v1MatchButton.Background.Replace("_pressed", "");
                JoinSecondMapButton.Background = JoinSecondMapButton.Background.Replace("_pressed", "");
                JoinRandom1v1Button.Background = JoinRandom1v1Button.Background.Replace("_pressed", "");
            }
            else if(mSelectedButton != null)
            {
                // Appends to the current name, so pressing again without an enable in between
                // gives "btn_pressed_pressed".
                mSelectedButton.Background = mSelectedButton.Background + "_pressed";
            }
		}
	}
}
