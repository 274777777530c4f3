/*
 * Wraps the leaderboard panel from the asset bundle as a logic panel with no child elements. The
 * constructor creates the parentless panel, assigns it to the base Panel property and leaves
 * LogicElementList empty.
 */
namespace RENSAREN.Client.UserInterface.LeaderboardPanel {
  using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
  using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
  using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
  using RENSAREN.Client.Interfaces.UserInterface.LeaderboardPanel;
  using System.Collections.Generic;
  using UnityEngine;




  public class LeaderboardPanelLogic : AParsedUserInterfaceBase, ILeaderboardPanel {
    public ILogicPanel LeaderboardPanel { get; private set; }




    public LeaderboardPanelLogic(AssetBundle source)
      : base(@"UserInterface/MetaUI/Panels/LeaderboardPanel", source) {
      CreateLogicInstances();
    }

    private void CreateLogicInstances() {
      LogicElementList = new List<ILogicElement>();

      LeaderboardPanel = new LogicPanel(null, @"/LeaderboardPanel/LeaderboardPanel");
      Panel = LeaderboardPanel;
    }

    /// <summary>
    /// No setup is done here beyond the panel built in the constructor.
    /// </summary>
    protected override void InitializeLogicClass() {
    }
  }
}
