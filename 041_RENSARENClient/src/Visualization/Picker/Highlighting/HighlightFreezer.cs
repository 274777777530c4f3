/*
 * Freezes the highlight while the active entity's skill mode passes the supplied validator, and
 * captures the skill's last mouse-position evaluation at the moment of freezing. IsFreezed exposes
 * that state as an observable. Initialize subscribes to active-entity changes, and each change
 * rebinds the skill-mode observer. A mode that fails the validator, or an explicit Clear, drops
 * the captured result and unfreezes.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class HighlightFreezer : IHighlightFreezer
    {
        protected BindingRepository mBindings;
        protected ISelection mSelection;

        private Func<SkillMode, bool> mValidator;
        public ActivityEvaluationResult SkillModeResult { get; private set; }
        public IGenericVisualEntity VisualEntity { get; private set; }

        private ObservableBool mIsFreezed = new ObservableBool(false);

        public HighlightFreezer(
            Func<SkillMode, bool> validator)
        {
            mValidator = validator;
            mBindings = new BindingRepository();
            SkillModeResult = null;
            VisualEntity = null;
        }

        /// <summary>
        /// Dispose unsubscribes through mSelection, so Initialize must have been called before.
        /// </summary>
        public virtual void Dispose()
        {
            mBindings.Dispose();
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
        }

        public IObservableValue<bool> IsFreezed
        {
            get
            {
                return mIsFreezed;
            }
        }

        public void Clear()
        {
            SkillModeResult = null;
            VisualEntity = null;
            mIsFreezed.Value = false;
        }

        public void Initialize(ISelection selection)
        {
            mSelection = selection;
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
        }

        void OnActiveEntityChanged(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// The bindings are cleared first, so repeated active-entity changes leave only one
        /// skill-mode binding in place.
        /// </summary>
        void Bind()
        {
            mBindings.Clear();
            mBindings.Bind(mSelection.SkillMode, OnSkillModeChanged);

            mBindings.Initialize();
        }

        /// <summary>
        /// The result is captured when the mode changes, not afterwards, so later mouse movement
        /// does not alter a frozen SkillModeResult.
        /// </summary>
        void OnSkillModeChanged(SkillMode skillMode)
        {
            if (mValidator.Invoke(skillMode))
            {
                SkillModeResult = mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
                mIsFreezed.Value = true;
            }
            else
            {
                SkillModeResult = null;
                VisualEntity = null;
                mIsFreezed.Value = false;
            }
        }
    }
}
