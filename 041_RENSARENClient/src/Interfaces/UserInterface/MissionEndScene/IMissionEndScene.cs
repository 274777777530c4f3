/*
 * Declares the mission end scene contract. It hands out its dialog panels and the left and right
 * statistics anchors through getters and properties, and it hosts extra panels.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.DebriefingBlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.MatchesPlayedDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.RankedProgressionDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.RewardDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.SelectMatchRewardDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.StatisticsCenterDialog;

namespace RENSAREN.Client.Interfaces.UserInterface.MissionEndScene
{
	public interface IMissionEndScene : IUserInterfaceScene, IDisposable
	{
		IDebriefingBlackScreenPanel GetDebriefingBlackScreenPanel();
		IRewardDialogPanel GetRewardDialogPanel();
		IStatisticsCenterDialog GetStatisticsCenterDialog();
		/// <summary>
		/// The two anchor getters return positions rather than panels, so callers pair them with
		/// AddPanel to place content beside the statistics dialog.
		/// </summary>
		IAnchorWrapper GetAnchorStatisticsDialogRight();
		IAnchorWrapper GetAnchorStatisticsDialogLeft();
		IMatchesPlayedDialogPanel GetMatchesPlayedDialogPanel();
		/// <summary>
		/// These two children are exposed as properties, while the other children above use Get
		/// methods. Both forms return the typed interface.
		/// </summary>
		ISelectMatchRewardDialogPanel SelectMatchRewardDialogPanel { get; }
		IRankedProgressionDialogPanel RankedProgressionDialogPanel { get; }
		/// <summary>
		/// AddPanel attaches a panel at a given anchor. RemoveAndDisposePanel both detaches and
		/// disposes the panel, so the caller must not use or dispose it again.
		/// </summary>
		void AddPanel(IUserInterfaceBase panel, IAnchorWrapper anchor);
		void RemoveAndDisposePanel(IUserInterfaceBase panel);
	}
}
