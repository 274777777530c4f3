#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;

using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadingScenePanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Interfaces.Utilities;

using UnityEngine;

#endregion

namespace RENSAREN.Client.UserInterface.LoadingScenePanel
{
    /// <summary>
    /// Panel to display loading progress, e.g. at the initial download, map transitions etc.
    /// </summary>
    public class LoadingScenePanelLogic : AParsedUserInterfaceBase, ILoadingScenePanel, IUpdatableSystem
    {
        /// <summary>
        /// The possible hints during init download.
        /// </summary>
        private static readonly string[] sAvailableHints = new string[]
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
        /// The time in seconds between two new hints.
        /// </summary>
        private const float TIME_BETWEEN_HINTS = 10;

        /// <summary>
        /// The weight of the assetbundle step compared to the other timescopes' step.
        /// This fixation needs to be adjusted when adding or removing loading timescopes!
        /// </summary>
        private const float ASSET_BUNDLE_STEP_WEIGHT = 0.5f;

        /// <summary>
        /// The progress hints ordered by the loading progress they become visible.
        /// </summary>
        private static readonly List<ProgressHintEntry> sProgressHints = new List<ProgressHintEntry>()
        {
            new ProgressHintEntry(0f, "LoadingScenePanel_ProgressHint_000"),
            new ProgressHintEntry(0.1f, "LoadingScenePanel_ProgressHint_010"),
            new ProgressHintEntry(0.33f, "LoadingScenePanel_ProgressHint_033"),
            new ProgressHintEntry(0.66f, "LoadingScenePanel_ProgressHint_066"),
            new ProgressHintEntry(1f, "LoadingScenePanel_ProgressHint_100"),
        };

        /// <summary>
        /// The hints that are currently not being displayed.
        /// </summary>
        private readonly List<string> mUnusedHints = new List<string>();

        /// <summary>
        /// The next progress hint to be displayed.
        /// </summary>
        private IEnumerator<ProgressHintEntry> mNextProgressHint;

        /// <summary>
        /// Array containing all non-empty hints.
        /// </summary>
        private string[] mNonEmptyHints;

        /// <summary>
        /// The task for showing the next hint.
        /// </summary>
        private RepeatedTask mShowHintTask;

        /// <summary>
        /// The instrumentation for tracking the loading progress.
        /// </summary>
        private IInstrumentation mInstrumentation;

        /// <summary>
        /// The number of known loading steps that have to complete.
        /// </summary>
        private int mTotalTimescopes;

        /// <summary>
        /// The amount of finished loading steps.
        /// </summary>
        private int mFinishedTimescopes;

        /// <summary>
        /// The loading progress of an additional assetbundle.
        /// </summary>
        private ILoadingProgress mLoadingProgress;

        /// <summary>
        /// Indicates whether the localization has loaded.
        /// </summary>
        private bool mLocalizationLoaded;

        /// <summary>
        /// UI animations.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// The context of the UI.
        /// </summary>
        private IUIContext mUiContext;

        /// <summary>
        /// Gets the loading scene panel.
        /// </summary>
        public ILogicPanel LoadingScenePanel { get; private set; }

        /// <summary>
        /// Gets the hide tween.
        /// </summary>
        public ILogicTweener OutroTween { get; private set; }

        /// <summary>
        /// Gets the Texture.
        /// </summary>
        public ILogicSimpleTexture Texture { get; private set; }

        /// <summary>
        /// Gets the progress bar.
        /// </summary>
        public ILogicProgressbar LoadingProgressBar { get; private set; }

        /// <summary>
        /// Gets the progress percentage display.
        /// </summary>
        public ILogicLabel Progress { get; private set; }

        /// <summary>
        /// Gets the hint group.
        /// </summary>
        public ILogicGameObject HintGroup { get; private set; }

        /// <summary>
        /// Gets the hint.
        /// </summary>
        /// <value>The hint.</value>
        public ILogicLabel Hint { get; private set; }

        /// <summary>
        /// Gets the progress hint.
        /// </summary>
        public ILogicLabel ProgressHint { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadingScenePanelLogic"/> class.
        /// </summary>
        public LoadingScenePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LoadingScenePanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadingScenePanel = new LogicPanel(null, "/LoadingScenePanel/LoadingScenePanel");
            Panel = LoadingScenePanel;

            OutroTween = new LogicTweener(LoadingScenePanel, "/LoadingScenePanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadingScenePanel.Children.Add(OutroTween);
            Texture = new LogicSimpleTexture(LoadingScenePanel, "/LoadingScenePanel/Texture");
            LogicElementList.Add(Texture);
            LoadingScenePanel.Children.Add(Texture);
            LoadingProgressBar = new LogicProgressbar(LoadingScenePanel, "/LoadingScenePanel/LoadingProgressBar");
            LogicElementList.Add(LoadingProgressBar);
            LoadingScenePanel.Children.Add(LoadingProgressBar);
            Progress = new LogicLabel(LoadingScenePanel, "/LoadingScenePanel/LoadingProgressBar/Progress");
            LogicElementList.Add(Progress);
            LoadingScenePanel.Children.Add(Progress);
            HintGroup = new LogicGameObject(LoadingScenePanel, "/LoadingScenePanel/HintGroup");
            LogicElementList.Add(HintGroup);
            LoadingScenePanel.Children.Add(HintGroup);
            Hint = new LogicLabel(LoadingScenePanel, "/LoadingScenePanel/HintGroup/Hint");
            LogicElementList.Add(Hint);
            LoadingScenePanel.Children.Add(Hint);
            ProgressHint = new LogicLabel(LoadingScenePanel, "/LoadingScenePanel/ProgressHint");
            LogicElementList.Add(ProgressHint);
            LoadingScenePanel.Children.Add(ProgressHint);
        }

        /// <summary>
        /// Initializes the logic class.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            HintGroup.IsEnabled = false;
            ProgressHint.Visible = false;
            // The enumerator is positioned on the first entry so Current is valid before the first
            // check.
            mNextProgressHint = sProgressHints.GetEnumerator();
            mNextProgressHint.MoveNext();
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        public void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetBundleStep, bool isInitialLoadingScreen, IUIContext uiContext)
        {
            mUiContext = uiContext;
            // Animations use the same update dispatcher as the panel; they are disposed in
            // Dispose.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // on the initial loading screen, hints have to wait until the localization has loaded
            if (!isInitialLoadingScreen)
            {
                mLocalizationLoaded = true;
            }

            // we have no way of tracking the progress of the asset bundle loading as well as any loading instrument. we hence need to fake it.
            uiContext.UpdateDispatcher.Register(this);
            if (hasAssetBundleStep)
            {
                mLoadingProgress = new FakeLoadingProgress();
            }

            // register instrument to remember in how many steps the loading is divided and how many of them have passed already
            mInstrumentation = instrumentation;
            // Every removed timescope counts as one finished step, regardless of which scope it
            // was.
            mInstrumentation.TimescopeRemoved += OnTimescopeRemoved;
            mTotalTimescopes = numberOfSteps;
            UpdateLoadingProgress();

            // if the localization has not been loaded yet, the hints are started once it has.
            if (mLocalizationLoaded)
            {
                StartRandomHints();
            }

            // Hiding plays the outro tween first and calls HideFinished only when it completes.
            mAnimations.OnHide(this).Tween(OutroTween).Do(() => HideFinished());
            mAnimations.Initialize();
        }

        /// <summary>
        /// Starts displaying random hints.
        /// </summary>
        private void StartRandomHints()
        {
            // Hints whose translation is null or empty are dropped so untranslated keys never show
            // as blank text.
            mNonEmptyHints = sAvailableHints.Select(hintId => new { hintId, text = LocalizationManager.Instance.TranslateText(hintId) }).Where(a => !string.IsNullOrEmpty(a.text)).Select(a => a.text).ToArray();
            HintGroup.IsEnabled = mNonEmptyHints.Length > 0;
            if (mNonEmptyHints.Length > 0)
            {
                ShowNextHint();
            }

            // Rotation is only scheduled with two or more hints; a single hint stays fixed.
            if (mNonEmptyHints.Length > 1)
            {
                mShowHintTask = new RepeatedTask(TIME_BETWEEN_HINTS, ShowNextHint);
                mUiContext.UpdateDispatcher.Schedule(mShowHintTask);
            }
        }

        /// <summary>
        /// Shows the next hint.
        /// </summary>
        private void ShowNextHint()
        {
            // When every hint has been shown once, the pool is refilled, so no hint repeats until
            // all others have appeared.
            if (mUnusedHints.Count <= 0)
            {
                mUnusedHints.AddRange(mNonEmptyHints);
            }

            // Range with int arguments excludes the maximum, so idx is always a valid index.
            int idx = UnityEngine.Random.Range(0, mUnusedHints.Count);
            var nextHint = mUnusedHints[idx];
            // Remove drops the first matching text; duplicate translations therefore stay in the
            // pool as separate entries.
            mUnusedHints.Remove(nextHint);
            Hint.Text = nextHint;
        }

        /// <summary>
        /// Registers an additional loading progress.
        /// </summary>
        public void PushAssetBundleLoadingProgress(ILoadingProgress loadingProgress)
        {
            // Replaces any earlier progress, including the fake one, so the weighted formula then
            // uses the real bundle progress.
            mLoadingProgress = loadingProgress;
        }

        /// <summary>
        /// To be called by the bootstrapper once the localization has loaded.
        /// </summary>
        public void OnLocalizationLoaded()
        {
            mLocalizationLoaded = true;
            StartRandomHints();
            // Immediately shows the zero-threshold milestone, which was skipped while localization
            // was missing.
            CheckNextProgressHint(0f);
        }

        /// <summary>
        /// Updates the loading progress.
        /// </summary>
        private void UpdateLoadingProgress()
        {
            // Fraction of finished steps, e.g. 3 of 4 removed timescopes gives 0.75. If
            // mTotalTimescopes is zero this divides by zero and yields NaN or infinity.
            float progress = (float)mFinishedTimescopes / mTotalTimescopes;
            if (mLoadingProgress != null)
            {
                // With an asset bundle step the two halves are weighted equally: 0.75 steps and
                // 0.4 bundle progress give 0.375 + 0.2 = 0.575. With FakeLoadingProgress the
                // bundle half stays 0, so the bar cannot pass 50% until a real progress is pushed.
                progress = (progress * ASSET_BUNDLE_STEP_WEIGHT) + (mLoadingProgress.Progress * ASSET_BUNDLE_STEP_WEIGHT);
            }

            // Clamps to 1 because extra removed timescopes can push the ratio past 1; there is no
            // lower clamp.
            progress = Mathf.Min(1, progress);
            if (mLocalizationLoaded)
            {
                // Progress hints are translated, so they are only checked once localization is
                // available.
                CheckNextProgressHint(progress);
            }

            LoadingProgressBar.Value = progress;
            // "P0" formats as a whole percentage, e.g. 0.575 becomes about 58 %.
            Progress.Text = progress.ToString("P0");
        }

        /// <summary>
        /// Checks and potentially displays the next progress hint.
        /// </summary>
        private void CheckNextProgressHint(float progress)
        {
            // display next text
            if (!string.IsNullOrEmpty(mNextProgressHint.Current.HintText) && progress >= mNextProgressHint.Current.Progress)
            {
                ProgressHint.Visible = true;
                ProgressHint.Text = LocalizationManager.Instance.TranslateText(mNextProgressHint.Current.HintText);
                mNextProgressHint.MoveNext();
            }
        }

        /// <summary>
        /// Unbind from unity objects.
        /// </summary>
        public override void Dispose()
        {
            // Each release is guarded because Dispose may run without SetData ever having been
            // called.
            if (mUiContext != null)
            {
                mUiContext.UpdateDispatcher.Unregister(this);
            }

            if (mInstrumentation != null)
            {
                mInstrumentation.TimescopeRemoved -= OnTimescopeRemoved;
            }

            if (mShowHintTask != null)
            {
                // Stops the hint rotation so ShowNextHint no longer fires on a disposed label.
                mShowHintTask.Dispose();
                mShowHintTask = null;
            }

            if (mAnimations != null)
            {
                mAnimations.Dispose();
                mAnimations = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Called by the instrumentation whenever a timescope is removed. The amount of finished steps will therefore be increased.
        /// </summary>
        private void OnTimescopeRemoved()
        {
            // Increments and refreshes right away, so the bar moves even between frame updates.
            ++mFinishedTimescopes;
            UpdateLoadingProgress();
        }

        /// <summary>
        /// Called each frame of the update engine.
        /// </summary>
        public void Update(IDeltaTime delta)
        {
            UpdateLoadingProgress();
        }

        /// <summary>
        /// Defines a progress hint.
        /// </summary>
        private struct ProgressHintEntry
        {
            public readonly string HintText;
            public readonly float Progress;

            public ProgressHintEntry(float progress, string hintText)
            {
                HintText = hintText;
                Progress = progress;
            }
        }
    }

    /// <summary>
    /// Fakes the loading progress of an unknown process.
    /// </summary>
    public class FakeLoadingProgress : ILoadingProgress
    {
        /// <summary>
        /// The progress of the operation as float value between 0 and 1.
        /// </summary>
        public float Progress
        {
            get
            {
                // Always 0: the weighted half for the asset bundle stays empty until a real
                // progress replaces this one.
                return 0;
            }
        }

        /// <summary>
        /// Indicates whether the operation has finished.
        /// </summary>
        public bool HasFinished
        {
            get
            {
                // Never finishes, because nothing is known about the process it stands for.
                return false;
            }
        }
    }
}
