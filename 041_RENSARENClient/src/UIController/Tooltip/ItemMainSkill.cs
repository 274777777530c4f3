/*
 * Lists, in the item info panel, the reasons the selected entity cannot use a skill right now. The
 * constructor dry-runs the skill's activity through the gameworld instance. Each failed condition
 * detail becomes a malus-coloured entry under the panel's ModificationGroup. The entries are kept
 * in a list so that Dispose can detach and destroy them.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemMainSkill : IDisposable
    {
        public ItemMainSkill(ItemInfoPanelView view, ISkillViewModel skillViewModel, IGameworldInstance gameworldInstance, ISelection selection)
        {
            mGameworldInstance = gameworldInstance;
            mSelection = selection;
            mView = view;
            mViewModel = skillViewModel;

            DryRun();
        }

        public void Dispose()
        {
            foreach (var view in mMalusViews)
            {
                view.gameObject.transform.SetParent(null);
                UnityEngine.Object.Destroy(view.gameObject);
            }
            mMalusViews.Clear();
        }

        private void DryRun()
        {
            var id = mViewModel.SkillDefinition.Id;
            // The active entity is both the target and the instigator, with an invalid grid
            // position and a null trigger context, so the dry run checks the skill against the
            // entity itself. An active entity must therefore be selected.
            var targetEntity = mSelection.ActiveEntity.Entity;
            var triggerActivityContext = new NullTriggerActivityContext();
            var instigator = targetEntity;
            var result = mGameworldInstance.ActivityDryRunner.DryRunActivity(id, triggerActivityContext, targetEntity, IntVector2D.InvalidVector, instigator);

            AddFailedConditionText(result.FailedConditionDetails);
        }

        private void AddFailedConditionText(List<ActivityEvaluationResult.FailedConditionDetail> failedConditionDetails)
        {
            // One entry is added per detail, in the order the result lists them; an empty list
            // adds nothing.
            foreach (var failedConditionDetail in failedConditionDetails)
                AddMalusText(failedConditionDetail.DetailText);
        }

        private void AddMalusText(string text)
        {
            var view = CreateMalusView(text);

            view.gameObject.transform.SetParent(mView.ModificationGroup, false);
            mMalusViews.Add(view);
            // Rebuilding after each entry lets the group's size reflect the new text at once
            // instead of on the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mView.ModificationGroup);
        }

        private ItemInfoModificationEntryView CreateMalusView(string text)
        {
            return new ItemInfoModificationEntryView
            {
                Text =
                {
                    Text = text,
                    Color = ColorManager.Get(ColorManager.Scheme.ItemInfoMalusText)
                },
            };
        }

        private readonly IGameworldInstance mGameworldInstance;
        private readonly ISelection mSelection;
        private readonly ItemInfoPanelView mView;
        private readonly ISkillViewModel mViewModel;
        private readonly List<ItemInfoModificationEntryView> mMalusViews = new List<ItemInfoModificationEntryView>();
    }
}
