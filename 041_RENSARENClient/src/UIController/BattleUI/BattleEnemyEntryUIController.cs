/*
 * Drives one clone of the enemy-list entry for a single target of the active entity's selected
 * item. It shows the target's portrait and chance to succeed, tints the health bar and background
 * by whether the evaluated skill succeeds, and swaps the button sprite while the target's view
 * model reports hover. Everything is set up once in the constructor from the
 * ActivityEvaluationResult passed in, so a changed result needs a new instance. The owning panel
 * orders entries through SetIndex and must call Dispose to release the hover binding and destroy
 * the clone.
 */
namespace RENSAREN.Client.UIController.BattleUI
{
    using System;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using UnityCommons.ResourceLoading;
    using static UserInterface.EnemiesPanelView;
    using UserInterface.Setup;
    using Dalvevio.Unity.UnityUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    using UnityEngine;
    using Selection;
    using Visualization;
    using Visualization.Agents;
    using ViewModels;
    using Skillbar;

    public class BattleEnemyEntryUIController
    {
        private readonly IChanceForSuccessData mChanceForSuccessData;
        private readonly LocalResourceLoader mLocalResourceLoader;
        private readonly ISelection mSelection;
        private readonly EntryView mView;
        /// <summary>
        /// Sprite on the entry's Image when the entry is built. Highlight restores it after hover
        /// ends, so it must be read before any hover callback swaps the sprite.
        /// </summary>
        private Sprite mNormalButtonSprite;
        private IEntityViewModel mEntityViewModel;
        private ActivityEvaluationResult mResult;
        private LoopBlinkTween mBlinkTween;
        private readonly BindingRepository mBindingRepository = new BindingRepository();
        private IVisualEntity mVisualEntity;
        private readonly SkillbarUIController mSkillBarUiController;

        /// <summary>
        /// The chance as a fraction (the label prints it times 100), or -1 when the result or its
        /// chance is missing. It is set once during Setup, and the panel sorts entries by it.
        /// </summary>
        public float ChanceForSuccess { get; private set; }

        public BattleEnemyEntryUIController(GameObject instance,
                                            IVisualEntity visualEntity,
                                            ISelection selection,
                                            IChanceForSuccessData chanceForSuccessData,
                                            ActivityEvaluationResult result, SkillbarUIController skillBarUIController)
        {
            mSkillBarUiController = skillBarUIController;
            mVisualEntity = visualEntity;
            mEntityViewModel = visualEntity.EntityViewModel;
            mSelection = selection;
            mChanceForSuccessData = chanceForSuccessData;
            mView = new EntryView(instance);

            mLocalResourceLoader = new LocalResourceLoader();

            mNormalButtonSprite = mView.gameObject.GetComponent<UnityEngine.UI.Image>().sprite;
            mResult = result;

            mBlinkTween = mView.BlinkTween;

            // Setup runs last so every field it reads, including mResult and mBlinkTween, is
            // already assigned.
            Setup();
        }

        private void Setup()
        {
            SetPortrait();
            mBindingRepository.Bind(mEntityViewModel.IsHovered, Highlight);

            mBindingRepository.Initialize();

            mView.Button.onClick.AddListener(OnPointerClickEvent);

            // Chance, colours and blink all read mResult. A null result gives chance -1, the
            // failed-cost colours and no preview switch on click.
            UpdateChanceForSuccess();
            UpdateColors();
            BlinkIfSuccessfullNewTarget();
        }

        private void BlinkIfSuccessfullNewTarget()
        {
            // Asks the active entity's selected-item view model whether this target just became
            // successful. The cast assumes an active entity exists and that its visual is an
            // IVisualEntity.
            var isNewSuccessfullTarget = ((IVisualEntity)mSelection.ActiveEntity.VisualEntity).SelectedItemViewModel.IsNewSuccessfullTarget(mVisualEntity);
            if (isNewSuccessfullTarget)
            {
                Blink();
            }
        }

        private void UpdateColors()
        {
            // A null result counts as failure, so both colours fall back to the CostsFailed
            // variants.
            var healthbarColor = mResult != null && mResult.SkillWasSuccessful
                ? ColorManager.Scheme.EnemyPanelForegorundNormal
                : ColorManager.Scheme.EnemyPanelForegroundCostsFailed;
            var backgroundColor = mResult != null && mResult.SkillWasSuccessful
                ? ColorManager.Scheme.EnemyPanelBackgroundNormal
                : ColorManager.Scheme.EnemyPanelBackgroundCostsFailed;

            var healthbarTint = ColorManager.Get(healthbarColor);
            var backgroundTint = ColorManager.Get(backgroundColor);

            mView.Healthpoints.Color = healthbarTint;
            mView.Button.targetGraphic.color = backgroundTint;
        }

        private void Blink()
        {
            // Views without a blink tween skip the effect. The tween object is activated before
            // Execute so that a disabled object still plays.
            if (mBlinkTween != null)
            {
                mBlinkTween.gameObject.SetActive(true);
                mBlinkTween.Execute();
            }
        }

        private void OnPointerClickEvent()
        {
            // Only a successful result while the selection is in SelectedItem target mode
            // re-enters skill mode; any other click just retargets.
            var switchPreviewTarget = (mResult != null &&
                                       mResult.SkillWasSuccessful &&
                                       mSelection.TargetMode.Value == TargetMode.SelectedItem);
            if (switchPreviewTarget)
            {
                EnterSkillModeOfSelectedItemSkill();
                // The dry-run target is the first successful target of the selected-item skill,
                // which need not be this entry.
                var dryRunTarget = mSelection.TryGetFirstSuccessfullTarget(mSelection.ActiveEntity.SelectedItemSkill.Skill);
                
                mSkillBarUiController.SetDryRunTarget(dryRunTarget);
                mSkillBarUiController.SetSkillInfoFromActiveSkill();
            }

            // Runs on every click, after any preview switch, so the clicked entity becomes the
            // active target and the camera moves to it.
            mSelection.SetActiveTargetAndMoveCamera(mVisualEntity);
        }

        private void EnterSkillModeOfSelectedItemSkill()
        {
            var skill = mSelection.ActiveEntity.SelectedItemSkill.Skill;
            var selectedItem = mSelection.GetSelectedItem();
            // The final false is passed unchanged to SelectSkill. EnterSkillModeOfActiveSkill then
            // works from the skill just selected.
            mSelection.SelectSkill(skill, selectedItem, false);
            mSelection.EnterSkillModeOfActiveSkill();
        }
        
        private void SetPortrait()
        {
            CharacterDefinitionComponent component;
            // Entities without a CharacterDefinitionComponent keep whatever sprite the cloned
            // template had; only a null or empty path clears it.
            if (mVisualEntity.Entity.TryGetComponent(out component))
            {
                var path = component.PortraitPath;
                if (!string.IsNullOrEmpty(path))
                {
                    Sprite icon = mLocalResourceLoader.LoadResource<Sprite>(path);
                    mView.Portrait.sprite = icon;
                    return;
                }
                mView.Portrait.sprite = null;
            }
        }

        private void UpdateChanceForSuccess()
        {
            ChanceForSuccess = mResult != null && mResult.SourceWorkspace.ChanceForSuccess != null ? mResult.SourceWorkspace.ChanceForSuccess.Value : -1;
            var label = "100%";

            // The label stays "100%" when GetStepFor returns null for the value. Otherwise ##0
            // rounds to a whole percent: 0.756 * 100 = 75.6 prints "76%".
            if (mChanceForSuccessData.GetStepFor(ChanceForSuccess) != null)
            {
                label = string.Format("{0:##0}%", ChanceForSuccess * 100);
            }

            mView.Healthpoints.Text = label;
            // Always shows the entry: it becomes interactable, fully opaque and active.
            SetVisibleAndInteractable(true);
        }

        private void SetVisibleAndInteractable(bool visible)
        {
            mView.CanvasGroup.interactable = visible;
            mView.CanvasGroup.alpha = visible ? 1 : 0;
            mView.gameObject.SetActive(visible);
        }

        private void Highlight(bool isHovered)
        {
            if (isHovered)
            {
                // Hovering puts the button's highlighted sprite directly on the Image; leaving
                // restores the sprite captured in the constructor.
                mView.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = mView.Button.spriteState.highlightedSprite;
            }
            else
            {
                mView.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = mNormalButtonSprite;
            }
        }

        public void Dispose()
        {
            // Releasing the hover binding first keeps Highlight from running against the destroyed
            // view.
            mBindingRepository.Dispose();
            UnityEngine.Object.Destroy(mView.gameObject);
        }

        public void SetIndex(int index)
        {
            // The panel calls this with 0, 1, 2 and so on in sorted order, so sibling order in the
            // layout matches the ranking.
            mView.gameObject.transform.SetSiblingIndex(index);
        }
    }
}
