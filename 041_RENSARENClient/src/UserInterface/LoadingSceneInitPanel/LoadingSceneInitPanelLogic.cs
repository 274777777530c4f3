/*
 * Drives a loading panel that reports the progress of the game's start-up sequence. The
 * constructor wraps the prefab's elements in logic objects, and SetData then connects the panel to
 * an instrumentation source and an update dispatcher. The bar value is the share of finished
 * timescopes, blended with asset bundle progress when a bundle step exists, and it is recomputed
 * on every removed timescope and every dispatcher tick. Once localization is available, translated
 * random hints rotate on a repeated task, and progress hints step through an ascending list as
 * thresholds are passed.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInitPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;
using Random = UnityEngine.Random;

// ReSharper disable ConvertPropertyToExpressionBody

namespace RENSAREN.Client.UserInterface.LoadingSceneInitPanel
{
    /// <summary>
    ///     A panel for showing the progress of the game's initializing sequence.
    /// </summary>
    public class LoadingSceneInitPanelLogic : AParsedUserInterfaceBase, ILoadingSceneInitPanel, IUpdatableSystem
    {
        #region Prefabs & Resources

        /// <summary>
        /// Interval handed to the RepeatedTask that rotates random hints.
        /// </summary>
        private const float TIME_BETWEEN_HINTS = 10.0f;
        /// <summary>
        /// Share of the bar taken by finished steps when asset bundle progress is blended in; for
        /// example, 2 of 4 steps done with the bundle at 0.4 gives 0.5*0.5 + 0.4*0.5 = 0.45.
        /// </summary>
        private const float ASSET_BUNDLE_STEP_WEIGHT = 0.5f;

        /// <summary>
        ///     The UI panel itself. Parent of all other UI elements.
        /// </summary>
        public ILogicPanel LoadingSceneInitPanel { get; private set; }

        /// <summary>
        ///     A tween to play when the UI panel closes.
        /// </summary>
        public ILogicTweener OutroTween { get; private set; }

        /// <summary>
        ///     A texture shown behind parts of the panel.
        /// </summary>
        public ILogicSimpleTexture Texture { get; private set; }

        /// <summary>
        ///     A slider showing the progress of the game initializing.
        /// </summary>
        public ILogicProgressbar LoadingProgressBar { get; private set; }

        /// <summary>
        ///     The current progress of loading the game in percent.
        /// </summary>
        public ILogicLabel Progress { get; private set; }

        /// <summary>
        ///     Grouping object that contains the hint elements.
        ///     Disabled when there are no hints.
        /// </summary>
        public ILogicGameObject HintGroup { get; private set; }

        /// <summary>
        ///     A random hint that is shown to the player.
        /// </summary>
        public ILogicLabel Hint { get; private set; }

        /// <summary>
        ///     Text that changes at specific steps of the loading process.
        /// </summary>
        public ILogicLabel ProgressHint { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        ///     Instantiates this panel object.
        /// </summary>
        /// <param name="source">Provides prefabs and other resources for this panel.</param>
        public LoadingSceneInitPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadingSceneInitPanel", source)
        {
            // Building the wrappers here makes the element properties non-null for every later
            // method of this class.
            CreateLogicInstances();
        }


        /// <summary>
        ///     Create the Logics classes from the panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The panel is the root, so it has no parent, and it is also stored in the base Panel
            // property.
            LoadingSceneInitPanel = new LogicPanel(null, "/LoadingSceneInitPanel/LoadingSceneInitPanel");
            Panel = LoadingSceneInitPanel;

            OutroTween = new LogicTweener(LoadingSceneInitPanel, "/LoadingSceneInitPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadingSceneInitPanel.Children.Add(OutroTween);

            Texture = new LogicSimpleTexture(LoadingSceneInitPanel, "/LoadingSceneInitPanel/Texture");
            LogicElementList.Add(Texture);
            LoadingSceneInitPanel.Children.Add(Texture);

            LoadingProgressBar = new LogicProgressbar(LoadingSceneInitPanel, "/LoadingSceneInitPanel/LoadingProgressBar");
            LogicElementList.Add(LoadingProgressBar);
            LoadingSceneInitPanel.Children.Add(LoadingProgressBar);

            // The path lies under the progress bar, but the logic child is registered on the root
            // panel; the paths and the Children list do not mirror each other.
            Progress = new LogicLabel(LoadingSceneInitPanel, "/LoadingSceneInitPanel/LoadingProgressBar/Progress");
            LogicElementList.Add(Progress);
            LoadingSceneInitPanel.Children.Add(Progress);

            HintGroup = new LogicGameObject(LoadingSceneInitPanel, "/LoadingSceneInitPanel/HintGroup");
            LogicElementList.Add(HintGroup);
            LoadingSceneInitPanel.Children.Add(HintGroup);

            Hint = new LogicLabel(LoadingSceneInitPanel, "/LoadingSceneInitPanel/HintGroup/Hint");
            LogicElementList.Add(Hint);
            LoadingSceneInitPanel.Children.Add(Hint);

            ProgressHint = new LogicLabel(LoadingSceneInitPanel, "/LoadingSceneInitPanel/ProgressHint");
            LogicElementList.Add(ProgressHint);
            LoadingSceneInitPanel.Children.Add(ProgressHint);
        }

        /// <summary>
        ///     Initializes the LogicalUI elements after they have been parsed from the original prefab.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            // The hint group stays off until StartRandomHints finds at least one translated hint,
            // and the progress hint stays hidden until its first threshold is reached.
            HintGroup.IsEnabled = false;
            ProgressHint.Visible = false;

            mNextProgressHint = sProgressHints.GetEnumerator();
            // MoveNext places the enumerator on the first entry, so Current is valid. This must
            // happen before CheckNextProgressHint runs.
            mNextProgressHint.MoveNext();
        }

        #endregion

        #region Logic

        /// <summary>
        ///     Only shows hints that are in the localization. This way, hints that are still in development are not
        ///     shown to the end user.
        /// </summary>
        private static readonly string[] sAvailableHints =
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
            "InitDownloadPanel_Hint_10",
        };

        /// <summary>
        /// Entries must be in ascending Progress order, because only the current entry is checked.
        /// Each call advances at most one entry, so a jump from 0 to 0.5 reaches the 0.33 hint over
        /// several updates.
        /// </summary>
        private static readonly List<ProgressHintEntry> sProgressHints = new List<ProgressHintEntry>
        {
            new ProgressHintEntry(0, "LoadingScenePanel_ProgressHint_000"),
            new ProgressHintEntry(0.10f, "LoadingScenePanel_ProgressHint_010"),
            new ProgressHintEntry(0.33f, "LoadingScenePanel_ProgressHint_033"),
            new ProgressHintEntry(0.66f, "LoadingScenePanel_ProgressHint_066"),
            new ProgressHintEntry(1.00f, "LoadingScenePanel_ProgressHint_100"),
        };

        /// <summary>
        /// Pairs a progress threshold from 0 to 1 with the localization key of the text shown
        /// there.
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

        /// <summary>
        /// Pool of hint texts not yet shown in the current cycle. It is refilled from
        /// mNonEmptyHints when empty, so no hint repeats until every hint has appeared once.
        /// </summary>
        private readonly List<string> mUnusedHints = new List<string>();
        private IEnumerator<ProgressHintEntry> mNextProgressHint;
        /// <summary>
        /// Holds translated texts rather than keys, so ShowNextHint assigns them directly.
        /// </summary>
        private string[] mNonEmptyHints;
        private RepeatedTask mShowHintTask;

        private IInstrumentation mInstrumentation;
        private int mTotalTimescopes;
        private int mFinishedTimescopes;
        private ILoadingProgress mLoadingProgress;
        /// <summary>
        /// Gates random hints and progress hints, since both need translated text.
        /// </summary>
        private bool mLocalizationLoaded;
        private AnimationRepository mAnimations;
        private IUIContext mUiContext;

        #endregion

        #region Implementation

        /// <summary>
        /// numberOfSteps is the denominator of the bar's step fraction. TimescopeRemoved is
        /// subscribed here and the panel registers for updates, which Dispose undoes.
        /// </summary>
        public void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetBundleStep, bool isInitialLoadingScreen, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // On an initial loading screen the flag stays false until OnLocalizationLoaded sets
            // it.
            if (!isInitialLoadingScreen)
                mLocalizationLoaded = true; // we have been freshly loaded after fresh login or returning from game. for initial loading, this is set by OnLocalizationLoaded

            uiContext.UpdateDispatcher.Register(this);

            // The placeholder always reports 0, so the bar cannot pass 0.5 until
            // PushAssetBundleLoadingProgress supplies real progress.
            if (hasAssetBundleStep)
                mLoadingProgress = new FakeLoadingProgress();
            
            mInstrumentation = instrumentation;
            mInstrumentation.TimescopeRemoved += OnTimescopeRemoved;
            mTotalTimescopes = numberOfSteps;
            // Draws the starting value at once; with no steps finished this shows 0.
            UpdateLoadingProgress();

            if (mLocalizationLoaded)
                StartRandomHints();

            // Hiding plays the outro tween and then calls HideFinished.
            mAnimations.OnHide(this).Tween(OutroTween).Do(HideFinished);

            mAnimations.Initialize();
        }

        private void StartRandomHints()
        {
            // Keeps only hints whose key translates to non-empty text and stores the texts
            // themselves.
            mNonEmptyHints = sAvailableHints
                .Select(hintId => new { hintId, text = LocalizationManager.Instance.TranslateText(hintId) })
                .Where(a => !string.IsNullOrEmpty(a.text))
                .Select(a => a.text)
                .ToArray();

            HintGroup.IsEnabled = mNonEmptyHints.Length > 0;
            if (mNonEmptyHints.Length > 0)
                ShowNextHint();

            // The rotation timer is scheduled only with two or more hints, because a single hint
            // would never change.
            if (mNonEmptyHints.Length > 1)
            {
                mShowHintTask = new RepeatedTask(TIME_BETWEEN_HINTS, ShowNextHint);
                mUiContext.UpdateDispatcher.Schedule(mShowHintTask);
            }
        }

        private void ShowNextHint()
        {
            if (mUnusedHints.Count <= 0)
                mUnusedHints.AddRange(mNonEmptyHints);

            // The integer form of Random.Range excludes the upper bound, so the index is always a
            // valid position in the pool.
            var index = Random.Range(0, mUnusedHints.Count);
            var nextHint = mUnusedHints[index];
            // Removing by value drops the first equal string, so duplicate translations are each
            // used once per cycle.
            mUnusedHints.Remove(nextHint);

            Hint.Text = nextHint;
        }

        public void PushAssetBundleLoadingProgress([NotNull] ILoadingProgress loadingProgress)
        {
            // Replaces any placeholder; the next Update blends in this object's Progress.
            mLoadingProgress = loadingProgress;
        }

        public void OnLocalizationLoaded()
        {
            mLocalizationLoaded = true;
            StartRandomHints();
            // Passing 0 shows the first progress hint, whose threshold is 0, right away.
            CheckNextProgressHint(0.0f);
        }

        private void UpdateLoadingProgress()
        {
            // 0-1
            var barProgress = (float) mFinishedTimescopes / mTotalTimescopes;
            // Finished steps fill ASSET_BUNDLE_STEP_WEIGHT of the bar and the bundle progress
            // fills the rest.
            if (mLoadingProgress != null)
                barProgress = barProgress * ASSET_BUNDLE_STEP_WEIGHT + mLoadingProgress.Progress * (1 - ASSET_BUNDLE_STEP_WEIGHT);
            // Clamps to 1 in case more timescopes finish than numberOfSteps announced.
            barProgress = Mathf.Min(1, barProgress);

            if (mLocalizationLoaded)
            {
                CheckNextProgressHint(barProgress);
            }

            LoadingProgressBar.Value = barProgress;
            // P0 formats a whole percentage in the current culture, so 0.456 shows as about 46
            // percent.
            Progress.Text = barProgress.ToString("P0");
        }

        private void CheckNextProgressHint(float progress)
        {
            // After the last entry the enumerator's Current is the default struct with a null
            // HintText, which stops further progress hints.
            if (!string.IsNullOrEmpty(mNextProgressHint.Current.HintText) && progress >= mNextProgressHint.Current.Progress)
            {
                ProgressHint.Visible = true;
                ProgressHint.Text = LocalizationManager.Instance.TranslateText(mNextProgressHint.Current.HintText);
                // Advances one entry per call, so thresholds that were passed together appear on
                // consecutive updates.
                mNextProgressHint.MoveNext();
            }
        }

        /// <summary>
        /// Undoes the registration and subscription made in SetData and disposes the hint task and
        /// animations, with null checks in case SetData never ran.
        /// </summary>
        public override void Dispose()
        {
            if (mUiContext != null)
                mUiContext.UpdateDispatcher.Unregister(this);

            if (mInstrumentation != null)
            {
                mInstrumentation.TimescopeRemoved -= OnTimescopeRemoved;
            }

            if (mShowHintTask != null)
            {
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

        private void OnTimescopeRemoved()
        {
            // Each removed timescope counts as one finished loading step toward mTotalTimescopes.
            mFinishedTimescopes++;
            UpdateLoadingProgress();
        }

        public void Update(IDeltaTime delta)
        {
            // Recomputes on every tick so asset bundle progress moves the bar even when no
            // timescope finishes.
            UpdateLoadingProgress();
        }

        #endregion
    }

    /// <summary>
    /// Loading progress that always reports 0 and never finishes; SetData uses it to hold the
    /// bundle share of the bar empty until real progress is pushed.
    /// </summary>
    public class FakeLoadingProgress : ILoadingProgress
    {
        public float Progress { get { return 0; } }

        public bool HasFinished { get { return false; } }

    }
}
