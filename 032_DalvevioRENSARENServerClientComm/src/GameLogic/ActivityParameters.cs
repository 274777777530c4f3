/*
 * Carries the state of one use of an activity: who uses it, where it aims, the gameworld services,
 * and the workspaces that calculations fill in. ActivityParametersBuilder sets the internally
 * writable members. Calculations push and pop result-queue builders on a stack whose top is
 * exposed as ResultBuilder. As they run, they record hit-chance texts, failed conditions and noise
 * here. After a result queue is built, CreateVisualResult stores its visualization so it can be
 * fetched later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using IGuidProviderMethods = RENSAREN.Core.Compatibility.Guid.AGuidProvider;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    /// <summary>
    /// Says why a condition failed; the priority and bark identifier are kept with the text.
    /// </summary>
    public struct FailedConditionDetail
    {
        public readonly int Priority;
        public readonly string Detail;
        public readonly string BarkIdentifier;

        public FailedConditionDetail(string detail, int priority,
                                     string barkIdentifier)
        {
            Detail = detail;
            Priority = priority;
            BarkIdentifier = barkIdentifier;
        }
    }

    public class ActivityParameters : ICalculationParameters, ITargetSelectionParameters
    {
        /// <summary>
        /// Created on the first PushBuilder; ResultBuilder cannot be read before then.
        /// </summary>
        private Stack<ICalculationResultQueueBuilder> mBuilderStack;

        internal IVisualizationItemFactory VisualizationItemFactory { get; set; }

        internal ActivityParameters()
        {
            // Each instance gets a new id from the current guid provider unless SetIdForGroup
            // replaces it.
            Id = IGuidProviderMethods.Current.NewGuid();
        }
        private IVisualizationItem mVisualResult;

        public Guid Id { get; private set; }

        public Entity Source { get; internal set; }

        public Entity ExecutingEntity { get; internal set; }

        public Activity Activity { get; internal set; }

        public IntVector2D TargetPosition { get; set; }

        public IEnumerable<IntVector2D> TargetArea { get; set; }

        public float TargetAreaDiameter { get; set; }

        public float TargetConeAngle { get; set; }

        public EntitySystem EntitySystem { get; internal set; }

        public IRandomNumberGenerator RandomNumberGenerator { get; internal set; }

        public IGameworldInstance GameworldInstance { get; internal set; }

        public ActivityUsage Usage { get; set; }

        /// <summary>
        /// Peeks at the stack, so reading this before any builder is pushed, or after all have been
        /// popped, throws.
        /// </summary>
        public ICalculationResultQueueBuilder ResultBuilder
        {
            get { return mBuilderStack.Peek(); }
        }

        public IntVector2D OriginalTargetPosition { get; internal set; }

        public Vector3D? CustomLookAtPosition { get; internal set; }

        public int CurrentIteration { get; set; }

        public int TargetAreaId { get; set; }

        public int OriginalTargetAreaId { get; internal set; }

        public Entity EnvironmentEntity
        {
            // Requires GameworldInstance to be set.
            get { return GameworldInstance.EnvironmentEntity; }
        }

        /// <summary>
        /// Created with the instance and cannot be replaced, so targets added through AddTarget
        /// build up over this use; AddTarget ignores null.
        /// </summary>
        public TargetWorkspaces TargetWorkspaces { get; } = new TargetWorkspaces();

        public List<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers.IWeightedItem<IntVector2D>>
                WeightedBulletDistributionArea { get; set; }

        public bool CanStealthKill { get; set; }

        public ModificationTextComponent ChanceToHitBoni { get; } = new ModificationTextComponent()
        {
            IsBonus = true
        };

        public ModificationTextComponent ChanceToHitMali { get; } = new ModificationTextComponent()
        {
            IsBonus = false
        };


        public List<FailedConditionDetail> FailedConditionDetails { get; } =
            new List<FailedConditionDetail>();

        public SourceCalculationWorkspace SourceWorkspace { get; } = new SourceCalculationWorkspace();

        public Dictionary<NoiseType, List<NoiseInfo>> NoiseInformation { get; } =
            new Dictionary<NoiseType, List<NoiseInfo>>();

        public Entity EntityForTargetSelection { get; set; }

        public void AddTarget(Entity entity)
        {
            if (entity == null)
            {
                return;
            }

            TargetWorkspaces.AddTarget(entity);
        }

        /// <summary>
        /// Adds the text only if the component does not already hold it, so repeated calls with the
        /// same detail leave one entry.
        /// </summary>
        void AddChanceToHitDetail(ModificationTextComponent component,
                                  string detail)
        {
            if (!component.Text.Contains(detail))
            {
                component.Text.Add(detail);
            }
        }


        public void AddChanceToHitDetail(string detail, bool isBonus)
        {
            if (isBonus)
            {
                AddChanceToHitDetail(ChanceToHitBoni, detail);
            }
            else
            {
                AddChanceToHitDetail(ChanceToHitMali, detail);
            }
        }

        public void AddFailedConditionDetail(string detail,
                                             string barkIdentifier = "", int priority = 0)
        {
            // Removes duplicates by detail text only. A second call with the same text but a
            // different priority or bark identifier is ignored, and the first entry stays.
            if (FailedConditionDetails.All(d => d.Detail != detail))
            {
                FailedConditionDetails.Add(new FailedConditionDetail(detail,
                    priority,
                    barkIdentifier));
            }
        }

        public void CreateVisualResult(ICalculationResultQueue result)
        {
            // Uses the factory set through the builder; GetVisualResult returns null until this
            // has run.
            mVisualResult = result.CreateVisualizationItem(VisualizationItemFactory);
        }

        public IVisualizationItem GetVisualResult()
        {
            return mVisualResult;
        }

        public void SetIdForGroup(Guid groupId)
        {
            // Replaces this instance's own guid with the given group id.
            Id = groupId;
        }

        public void PushBuilder(ICalculationResultQueueBuilder builder)
        {
            if (mBuilderStack == null)
            {
                mBuilderStack = new Stack<ICalculationResultQueueBuilder>();
            }
            mBuilderStack.Push(builder);
        }

        public void PopBuilder()
        {
            // Popping with no stack or an empty stack does nothing, so extra pops do not throw.
            if (mBuilderStack != null && mBuilderStack.Count > 0)
            {
                mBuilderStack.Pop();
            }
        }
    }
}
