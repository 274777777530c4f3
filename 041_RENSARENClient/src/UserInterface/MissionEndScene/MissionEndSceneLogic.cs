/*
 * Builds the mission end screen's layout by creating ten named anchors through the logic root and
 * attaching eight panel objects to eight of them. All of this happens in the full constructor. For
 * each panel it creates the anchor, stores the panel, attaches it, then flattens its z position to
 * 0. Two anchors, the right statistics slot and the reward texture group, are left without a
 * panel. The interface methods let other code read selected panels and anchors and add or remove
 * panels later. The Panels and Anchors overrides report the fixed set of members to the base
 * scene.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.DebriefingBlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.MatchesPlayedDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
using RENSAREN.Client.Interfaces.UserInterface.RankedProgressionDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.RewardDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.SelectMatchRewardDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.ShellsGeneratorDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.StatisticsCenterDialog;
using RENSAREN.Client.Interfaces.UserInterface.StatisticsPlayerDialog;
using RENSAREN.Client.UserInterface.DebriefingBlackScreenPanel;
using RENSAREN.Client.UserInterface.MatchesPlayedDialogPanel;
using RENSAREN.Client.UserInterface.RankedProgressionDialogPanel;
using RENSAREN.Client.UserInterface.RewardDialogPanel;
using RENSAREN.Client.UserInterface.SelectMatchRewardDialogPanel;
using RENSAREN.Client.UserInterface.ShellsGeneratorDialogPanel;
using RENSAREN.Client.UserInterface.StatisticsCenterDialog;
using RENSAREN.Client.UserInterface.StatisticsPlayerDialog;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MissionEndScene
{
    /// <summary>
    /// Scene object whose state is set only during construction: every anchor and panel property
    /// has a private setter and is assigned once in the full constructor.
    /// </summary>
    public class MissionEndSceneLogic
      : ABaseUserInterfaceScene,
        IMissionEndScene,
        IUserInterfaceScene
    {
        /// <summary>
        /// The numeric suffix on each anchor name matches both the order in which the constructor
        /// creates the anchors and the order in which Anchors yields them.
        /// </summary>
        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }

        public IAnchorWrapper _Anchor_ShellsGeneratorDialog1 { get; private set; }

        public IAnchorWrapper _Anchor_StatisticsDialogCenter2 { get; private set; }

        public IAnchorWrapper _Anchor_StatisticsDialogLeft3 { get; private set; }

        public IAnchorWrapper _Anchor_StatisticsDialogRight4 { get; private set; }

        public IAnchorWrapper _Anchor_RewardDialog5 { get; private set; }

        public IAnchorWrapper _Anchor_MatchesPlayedDialog6 { get; private set; }

        public IAnchorWrapper RewardTextureGroup7 { get; private set; }

        public IAnchorWrapper _Anchor_SelectMatchRewardDialog8 { get; private set; }

        public IAnchorWrapper _Anchor_RankedProgressionDialog9 { get; private set; }

        /// <summary>
        /// Panel references are assigned from the constructor arguments, so they hold whatever
        /// implementations the caller supplied rather than always the concrete logic classes.
        /// </summary>
        public IDebriefingBlackScreenPanel DebriefingBlackScreenPanel { get; private set; }

        public IShellsGeneratorDialogPanel ShellsGeneratorDialogPanel { get; private set; }

        public IStatisticsCenterDialog StatisticsCenterDialog { get; private set; }

        public IStatisticsPlayerDialog StatisticsPlayerDialog { get; private set; }

        public IRewardDialogPanel RewardDialogPanel { get; private set; }

        public IMatchesPlayedDialogPanel MatchesPlayedDialogPanel { get; private set; }

        public ISelectMatchRewardDialogPanel SelectMatchRewardDialogPanel { get; private set; }

        public IRankedProgressionDialogPanel RankedProgressionDialogPanel { get; private set; }

        /// <summary>
        /// Builds every panel with its own logic object, each given a null asset bundle, then hands
        /// them to the full constructor. Only the scene itself receives logicRoot.
        /// </summary>
        public MissionEndSceneLogic(ILogicRoot logicRoot)
          : this(logicRoot, new DebriefingBlackScreenPanelLogic(null), new ShellsGeneratorDialogPanelLogic(null), new StatisticsCenterDialogLogic(null), new StatisticsPlayerDialogLogic(null), new RewardDialogPanelLogic(null), new MatchesPlayedDialogPanelLogic(null), new SelectMatchRewardDialogPanelLogic(null), new RankedProgressionDialogPanelLogic(null))
        {
        }

        /// <summary>
        /// Each panel argument must be non-null, because its Position is read right after
        /// attaching. Passing null fails with a NullReferenceException partway through
        /// construction. By then the earlier anchors already exist on logicRoot.
        /// </summary>
        public MissionEndSceneLogic(
          ILogicRoot logicRoot,
          IDebriefingBlackScreenPanel debriefingblackscreenpanel,
          IShellsGeneratorDialogPanel shellsgeneratordialogpanel,
          IStatisticsCenterDialog statisticscenterdialog,
          IStatisticsPlayerDialog statisticsplayerdialog,
          IRewardDialogPanel rewarddialogpanel,
          IMatchesPlayedDialogPanel matchesplayeddialogpanel,
          ISelectMatchRewardDialogPanel selectmatchrewarddialogpanel,
          IRankedProgressionDialogPanel rankedprogressiondialogpanel)
          : base(logicRoot)
        {
            // Every anchor uses the same side, first vector, null argument and 0.0f except for the
            // second Vector2. That vector varies per anchor, for example (0, 84) for the centre
            // statistics dialog and (0, -170) for the matches-played dialog.
            this._Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0.0f);
            this.DebriefingBlackScreenPanel = debriefingblackscreenpanel;
            logicRoot.AttachPanelToAnchor(this.DebriefingBlackScreenPanel, this._Anchor_BlackScreen0);
            // The x and y are read back after AttachPanelToAnchor, so whatever position attaching
            // produced is kept and only z is forced to 0.
            this.DebriefingBlackScreenPanel.Position = new Vector3(this.DebriefingBlackScreenPanel.Position.x, this.DebriefingBlackScreenPanel.Position.y, 0.0f);
            this._Anchor_ShellsGeneratorDialog1 = logicRoot.CreateAnchor("_Anchor_ShellsGeneratorDialog1", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0.0f);
            this.ShellsGeneratorDialogPanel = shellsgeneratordialogpanel;
            logicRoot.AttachPanelToAnchor(this.ShellsGeneratorDialogPanel, this._Anchor_ShellsGeneratorDialog1);
            this.ShellsGeneratorDialogPanel.Position = new Vector3(this.ShellsGeneratorDialogPanel.Position.x, this.ShellsGeneratorDialogPanel.Position.y, 0.0f);
            // The centre statistics dialog sits highest of the centre anchors, at y 84, above the
            // side statistics slots at y 36.
            this._Anchor_StatisticsDialogCenter2 = logicRoot.CreateAnchor("_Anchor_StatisticsDialogCenter2", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 84f), null, 0.0f);
            this.StatisticsCenterDialog = statisticscenterdialog;
            logicRoot.AttachPanelToAnchor(this.StatisticsCenterDialog, this._Anchor_StatisticsDialogCenter2);
            this.StatisticsCenterDialog.Position = new Vector3(this.StatisticsCenterDialog.Position.x, this.StatisticsCenterDialog.Position.y, 0.0f);
            // The left and right statistics anchors mirror each other at x -263 and x 263 with the
            // same y of 36. Only the left one receives the player statistics dialog here.
            this._Anchor_StatisticsDialogLeft3 = logicRoot.CreateAnchor("_Anchor_StatisticsDialogLeft3", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(-263f, 36f), null, 0.0f);
            this.StatisticsPlayerDialog = statisticsplayerdialog;
            logicRoot.AttachPanelToAnchor(this.StatisticsPlayerDialog, this._Anchor_StatisticsDialogLeft3);
            this.StatisticsPlayerDialog.Position = new Vector3(this.StatisticsPlayerDialog.Position.x, this.StatisticsPlayerDialog.Position.y, 0.0f);
            // No panel is attached to this anchor. It is exposed through
            // GetAnchorStatisticsDialogRight, so other code can place a panel there, for instance
            // through IMissionEndScene.AddPanel.
            this._Anchor_StatisticsDialogRight4 = logicRoot.CreateAnchor("_Anchor_StatisticsDialogRight4", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(263f, 36f), null, 0.0f);
            // The reward dialog and the ranked progression dialog anchors both use offset (0, 30),
            // so their panels share the same spot.
            this._Anchor_RewardDialog5 = logicRoot.CreateAnchor("_Anchor_RewardDialog5", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 30f), null, 0.0f);
            this.RewardDialogPanel = rewarddialogpanel;
            logicRoot.AttachPanelToAnchor(this.RewardDialogPanel, this._Anchor_RewardDialog5);
            this.RewardDialogPanel.Position = new Vector3(this.RewardDialogPanel.Position.x, this.RewardDialogPanel.Position.y, 0.0f);
            this._Anchor_MatchesPlayedDialog6 = logicRoot.CreateAnchor("_Anchor_MatchesPlayedDialog6", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, -170f), null, 0.0f);
            this.MatchesPlayedDialogPanel = matchesplayeddialogpanel;
            logicRoot.AttachPanelToAnchor(this.MatchesPlayedDialogPanel, this._Anchor_MatchesPlayedDialog6);
            this.MatchesPlayedDialogPanel.Position = new Vector3(this.MatchesPlayedDialogPanel.Position.x, this.MatchesPlayedDialogPanel.Position.y, 0.0f);
            // This is the only anchor on UIAnchor.Side.Right, offset by (25, 0), and no panel is
            // attached to it during construction.
            this.RewardTextureGroup7 = logicRoot.CreateAnchor("RewardTextureGroup7", UIAnchor.Side.Right, new Vector2(0.0f, 0.0f), new Vector2(25f, 0.0f), null, 0.0f);
            // The select-match-reward anchor has a zero offset, like the black screen and shells
            // generator anchors, so all three panels centre on the same point.
            this._Anchor_SelectMatchRewardDialog8 = logicRoot.CreateAnchor("_Anchor_SelectMatchRewardDialog8", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0.0f);
            this.SelectMatchRewardDialogPanel = selectmatchrewarddialogpanel;
            logicRoot.AttachPanelToAnchor(this.SelectMatchRewardDialogPanel, this._Anchor_SelectMatchRewardDialog8);
            this.SelectMatchRewardDialogPanel.Position = new Vector3(this.SelectMatchRewardDialogPanel.Position.x, this.SelectMatchRewardDialogPanel.Position.y, 0.0f);
            this._Anchor_RankedProgressionDialog9 = logicRoot.CreateAnchor("_Anchor_RankedProgressionDialog9", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 30f), null, 0.0f);
            this.RankedProgressionDialogPanel = rankedprogressiondialogpanel;
            logicRoot.AttachPanelToAnchor(this.RankedProgressionDialogPanel, this._Anchor_RankedProgressionDialog9);
            this.RankedProgressionDialogPanel.Position = new Vector3(this.RankedProgressionDialogPanel.Position.x, this.RankedProgressionDialogPanel.Position.y, 0.0f);
            // Runs last, after every anchor is created and every panel attached. Any setup placed
            // in InitializeLogic can therefore rely on all properties being assigned.
            this.InitializeLogic();
        }

        /// <summary>
        /// The body is empty, so construction currently ends after the layout steps.
        /// </summary>
        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Only some members get getters: the black screen, reward, centre statistics and
        /// matches-played panels, plus the left and right statistics anchors. The other panels are
        /// reachable only through their properties or Panels.
        /// </summary>
        public IDebriefingBlackScreenPanel GetDebriefingBlackScreenPanel() => this.DebriefingBlackScreenPanel;

        public IRewardDialogPanel GetRewardDialogPanel() => this.RewardDialogPanel;

        public IStatisticsCenterDialog GetStatisticsCenterDialog() => this.StatisticsCenterDialog;

        public IAnchorWrapper GetAnchorStatisticsDialogLeft() => this._Anchor_StatisticsDialogLeft3;

        public IAnchorWrapper GetAnchorStatisticsDialogRight() => this._Anchor_StatisticsDialogRight4;

        public IMatchesPlayedDialogPanel GetMatchesPlayedDialogPanel() => this.MatchesPlayedDialogPanel;

        /// <summary>
        /// This is an explicit interface implementation, so it can be called only through an
        /// IMissionEndScene reference. It forwards unchanged to the base class AddPanel.
        /// </summary>
        void IMissionEndScene.AddPanel(IUserInterfaceBase panel, IAnchorWrapper anchor) => this.AddPanel(panel, anchor);

        /// <summary>
        /// This is also reachable only through IMissionEndScene, and it delegates removal and
        /// disposal to the base class.
        /// </summary>
        void IMissionEndScene.RemoveAndDisposePanel(IUserInterfaceBase panel) => this.RemoveAndDisposePanel(panel);

        /// <summary>
        /// The iterator yields the eight constructor-assigned panels in creation order and reads
        /// the properties afresh on each enumeration. Panels added later through AddPanel are not
        /// part of this sequence.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return this.DebriefingBlackScreenPanel;
                yield return this.ShellsGeneratorDialogPanel;
                yield return this.StatisticsCenterDialog;
                yield return this.StatisticsPlayerDialog;
                yield return this.RewardDialogPanel;
                yield return this.MatchesPlayedDialogPanel;
                yield return this.SelectMatchRewardDialogPanel;
                yield return this.RankedProgressionDialogPanel;
            }
        }

        /// <summary>
        /// All ten anchors are yielded, including the right statistics anchor and the reward
        /// texture group, which hold no panel from the constructor.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this._Anchor_BlackScreen0;
                yield return this._Anchor_ShellsGeneratorDialog1;
                yield return this._Anchor_StatisticsDialogCenter2;
                yield return this._Anchor_StatisticsDialogLeft3;
                yield return this._Anchor_StatisticsDialogRight4;
                yield return this._Anchor_RewardDialog5;
                yield return this._Anchor_MatchesPlayedDialog6;
                yield return this.RewardTextureGroup7;
                yield return this._Anchor_SelectMatchRewardDialog8;
                yield return this._Anchor_RankedProgressionDialog9;
            }
        }
    }
}
