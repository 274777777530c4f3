/*
 * Shows download progress and rotating localized hints on the startup download panel. Construction
 * wraps the panel, the progress bar, the progress label and the hint group. InitializeLogicClass
 * keeps only the hint keys whose translation is non-empty, and hides the hint group if none
 * remain. SetData stores the download and registers with the update dispatcher, so Update copies
 * progress to the bar and label. With two or more hints, SetData also schedules a repeating task
 * that swaps the hint. Dispose undoes both the registration and the task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface.InitDownloadPanel;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InitDownloadPanel
{
  public class InitDownloadPanelLogic : AParsedUserInterfaceBase, IInitDownloadPanel, IUpdatableSystem
  {
    /// <summary>
    /// Interval in seconds between hints.
    /// </summary>
    private const float TIME_BETWEEN_HINTS = 10f;
    /// <summary>
    /// These are localization keys; any key whose translation comes back null or empty is dropped
    /// in InitializeLogicClass.
    /// </summary>
    private static readonly string[] sAvailableHints = new string[10]
    {
      "InitDownloadPanel_Hint_01",
      "InitDownloadPanel_Hint_02",
      "InitDownloadPanel_Hint_03",
      "InitDownloadPanel_Hint_04",
      "InitDownloadPanel_Hint_05",
      "InitDownloadPanel_Hint_06",
      "InitDownloadPanel_Hint_07",
      "InitDownloadPanel_Hint_08",
      "InitDownloadPanel_Hint_09",
      "InitDownloadPanel_Hint_10"
    };
    /// <summary>
    /// A bag of hints not yet shown in the current round, refilled from mNonEmptyHints whenever it
    /// becomes empty.
    /// </summary>
    private readonly List<string> mUnusedHints = new List<string>();
    private string[] mNonEmptyHints;
    private IRemoteFileLoaderProgress mDownload;
    private IUpdateDispatcher mUpdateDispatcher;
    private IUiConfiguration mUiConfig;
    private RepeatedTask mShowHintTask;

    public InitDownloadPanelLogic(AssetBundle source) : base("UserInterface/InitUI/InitDownloadPanel", source)
    {
      this.CreateLogicInstances();
    }

    public ILogicPanel InitDownloadPanel { get; private set; }

    public ILogicProgressbar LoadingProgressBar { get; private set; }

    public ILogicLabel Progress { get; private set; }

    public ILogicGameObject HintGroup { get; private set; }

    public ILogicLabel Hint { get; private set; }

    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();
      InitDownloadPanel =
        new LogicPanel(null, "/InitDownloadPanel/InitDownloadPanel");
      Panel = InitDownloadPanel;
      LoadingProgressBar =
        new LogicProgressbar(InitDownloadPanel, "/InitDownloadPanel/LoadingGroup/LoadingProgressBar");
      LogicElementList.Add(LoadingProgressBar);
      InitDownloadPanel.Children.Add(LoadingProgressBar);
      Progress =
        new LogicLabel(InitDownloadPanel, "/InitDownloadPanel/LoadingGroup/LoadingProgressBar/Progress");
      LogicElementList.Add(Progress);
      InitDownloadPanel.Children.Add(Progress);
      HintGroup = new LogicGameObject(InitDownloadPanel, "/InitDownloadPanel/HintGroup");
      LogicElementList.Add(HintGroup);
      InitDownloadPanel.Children.Add(HintGroup);
      Hint = new LogicLabel(InitDownloadPanel, "/InitDownloadPanel/HintGroup/Hint");
      LogicElementList.Add(Hint);
      InitDownloadPanel.Children.Add(Hint);
    }

    protected override void InitializeLogicClass()
    {
      // Translations are taken once here, so the hint texts stay fixed from this point on.
      mNonEmptyHints =
        (from hintId in sAvailableHints
          select new {hintId, text = LocalizationManager.Instance.TranslateText(hintId)}
          into a
          where !string.IsNullOrEmpty(a.text)
          select a.text).ToArray();
      HintGroup.IsEnabled = mNonEmptyHints.Length > 0;
    }

    /// <summary>
    /// Reads mNonEmptyHints, so InitializeLogicClass must have run first. With zero hints nothing
    /// is shown, and with one hint it is shown once and never changes. With two or more, a
    /// RepeatedTask calls ShowNextHint every TIME_BETWEEN_HINTS seconds.
    /// </summary>
    public void SetData(IRemoteFileLoaderProgress download, IUpdateDispatcher updateDispatcher, IUiConfiguration uiConfig)
    {
      mUiConfig = uiConfig;
      mUpdateDispatcher = updateDispatcher;
      mDownload = download;
      // mDownload is assigned before registering because Update dereferences it.
      mUpdateDispatcher.Register(this);
      if (mNonEmptyHints.Length > 0)
        ShowNextHint();
      if (mNonEmptyHints.Length <= 1)
        return;
      mShowHintTask = new RepeatedTask(TIME_BETWEEN_HINTS, ShowNextHint);
      mUpdateDispatcher.Schedule(mShowHintTask);
    }

    private void ShowNextHint()
    {
      // For example, with three hints the bag refills to three and a random index from 0 to 2 is
      // picked, since Random.Range excludes the int maximum. That hint is removed, leaving two.
      // After the third hint the bag refills, so the hint just shown can come up again right away.
      if (!(mUnusedHints.Count > 0))
        mUnusedHints.AddRange(mNonEmptyHints);
      int index = UnityEngine.Random.Range(0, mUnusedHints.Count);
      string hint = mUnusedHints[index];
      mUnusedHints.Remove(hint);
      Hint.Text = hint;
    }

    public override void Dispose()
    {
      // Both checks cover a panel that is disposed before SetData ran. The task reference is
      // cleared so that a second Dispose does not dispose the task again.
      if (mUpdateDispatcher != null)
        mUpdateDispatcher.Unregister(this);
      if (mShowHintTask != null)
      {
        mShowHintTask.Dispose();
        mShowHintTask = null;
      }
      base.Dispose();
    }

    public void Update(IDeltaTime delta)
    {
      LoadingProgressBar.Value = mDownload.Progress;
      // P0 multiplies by 100 and rounds to a whole number, so a progress of 0.376 shows as about
      // 38 percent, formatted by the current culture.
      Progress.Text = mDownload.Progress.ToString("P0");
    }
  }
}
