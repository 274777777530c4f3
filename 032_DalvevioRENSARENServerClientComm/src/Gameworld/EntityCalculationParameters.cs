/*
 * Gives the calculation for one target entity a view onto the shared parameters of the activity
 * being resolved. Most properties forward to that shared object, so setters such as TargetAreaId,
 * TargetPosition or CanStealthKill change it for every parameters object built on it. Only the
 * target, its workspace, the iteration counter and a stack of result builders are kept per
 * instance. A pushed builder overrides the activity's own result builder until it is popped, so
 * pushes and pops should be paired.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class EntityCalculationParameters : ICalculationParameters
    {
        private readonly ActivityParameters mActivityParameters;
        /// <summary>
        /// Created lazily on the first push; while it is null or empty, ResultBuilder falls back to
        /// the activity's builder.
        /// </summary>
        private Stack<ICalculationResultQueueBuilder> mBuilderStack;

        #region Implementation of ICalculationParameters

        public ICalculationResultQueueBuilder ResultBuilder
        {
            get
            {
                // Returns the most recently pushed builder: after pushing A then B it yields B,
                // after one pop A, and after a second pop the activity's builder.
                if(mBuilderStack != null && mBuilderStack.Count > 0)
                {
                    return mBuilderStack.Peek();
                }
                return mActivityParameters.ResultBuilder;
            }
        }

        /// <summary>
        /// Exposes the shared activity parameters that the forwarding properties read from.
        /// </summary>
        public ActivityParameters ToActivityParameters()
        {
            return mActivityParameters;
        }

        public void AddChanceToHitDetail(string details, bool isBonus)
        {
            mActivityParameters.AddChanceToHitDetail(details, isBonus);
        }

        public int ActivityId
        {
            get { return mActivityParameters.Activity.Id; }
        }

        public Entity Target 
        { 
            get; 
            set;
        }

        public EntityCalculationWorkspace TargetWorkspace
        {
            get;
            private set;
        }

        public List<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers.IWeightedItem<IntVector2D>> WeightedBulletDistributionArea
        {
            get { return mActivityParameters.WeightedBulletDistributionArea; }
        }
        #endregion

        #region Constructors

        public EntityCalculationParameters(Entity entity, ActivityParameters activityParameters)
        {
            mActivityParameters = activityParameters;
            Target = entity;
            // The workspace is looked up only for a non-null target that the activity holds a
            // workspace for; otherwise TargetWorkspace stays null.
            if(Target != null && mActivityParameters.TargetWorkspaces.Contains(Target))
            {
                TargetWorkspace = mActivityParameters.TargetWorkspaces[Target];         
            }
        }

        /// <summary>
        /// Shares the activity parameters of an existing instance for another target. The builder
        /// stack, CurrentIteration and workspace are not carried over, so the new instance starts
        /// with the activity's result builder and an iteration of zero.
        /// </summary>
        public EntityCalculationParameters(Entity entity, EntityCalculationParameters parameters)
        {
            mActivityParameters = parameters.mActivityParameters;
            Target = entity;

            if (Target != null && mActivityParameters.TargetWorkspaces.Contains(Target))
            {
                TargetWorkspace = mActivityParameters.TargetWorkspaces[Target];
            }
        }
        #endregion

        #region Implementation of ICalculationParameters
        public IRandomNumberGenerator RandomNumberGenerator
        {
            get { return mActivityParameters.RandomNumberGenerator; }
        }

        public IGameworldInstance GameworldInstance
        {
            get { return mActivityParameters.GameworldInstance; }
        }

        public EntitySystem EntitySystem
        {
            get { return mActivityParameters.EntitySystem; }
        }

        public Entity Source
        {
            get { return mActivityParameters.Source; }
        }

        public Entity ExecutingEntity
        {
            get { return mActivityParameters.ExecutingEntity; }
        }

        public int TargetAreaId
        {
            get { return mActivityParameters.TargetAreaId; }
            set { mActivityParameters.TargetAreaId = value; }
        }

        public int OriginalTargetAreaId
        {
            get { return mActivityParameters.OriginalTargetAreaId; }
        }

        public Entity EnvironmentEntity
        {
            get { return GameworldInstance.EnvironmentEntity; }
        }

        public bool CanStealthKill
        {
            get { return mActivityParameters.CanStealthKill; }
            set { mActivityParameters.CanStealthKill = value; }
        }

        public Dictionary<NoiseType, List<NoiseInfo>> NoiseInformation
        {
            get { return mActivityParameters.NoiseInformation; }
        }

        public SourceCalculationWorkspace SourceWorkspace
        {
            get { return mActivityParameters.SourceWorkspace; }
        }

        #endregion
        public Guid Id
        {
            get { return mActivityParameters.Id; }
        }

        #region IParameters implementation

        public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.ActivityUsage Usage
        {
            get { return mActivityParameters.Usage; }
        }

        public IntVector2D TargetPosition
        {
            get { return mActivityParameters.TargetPosition; }
            set { mActivityParameters.TargetPosition = value; }
        }

        public IntVector2D OriginalTargetPosition
        {
            get { return mActivityParameters.OriginalTargetPosition; }
        }

        public Vector3D? CustomLookAtPosition
        {
            get { return mActivityParameters.CustomLookAtPosition; }
            set { mActivityParameters.CustomLookAtPosition = value; }
        }

        /// <summary>
        /// Kept per instance rather than forwarded; it starts at zero and changes only when a
        /// caller sets it.
        /// </summary>
        public int CurrentIteration
        {
            get;
            set;
        }

        #endregion

        public int CurrentTargetNumber()
        {
            // Gives the target's zero-based position in the activity's target list, or -1 when the
            // target is not in it. With targets A, B, C and Target B the result is 1. Each call
            // builds a fresh list from the targets.
            return mActivityParameters.TargetWorkspaces.GetTargets().ToList().IndexOf(Target);
        }

        #region Overrides of ICalculationParameters

        public void AddFailedConditionDetail(string detail, string barkIdentifier = "", int priority = 0)
        {
            mActivityParameters.AddFailedConditionDetail(detail, barkIdentifier, priority);
        }

        #endregion

        #region Implementation of ICalculationParameters

        public void PushBuilder(ICalculationResultQueueBuilder builder)
        {
            if(mBuilderStack == null)
            {
                mBuilderStack = new Stack<ICalculationResultQueueBuilder>();
            }
            mBuilderStack.Push(builder);
        }

        public void PopBuilder()
        {
            // Popping with no pushed builder does nothing rather than throwing, so an extra pop
            // leaves the activity's builder in use.
            if(mBuilderStack != null && mBuilderStack.Count > 0)
            {
                mBuilderStack.Pop();
            }
        }

        #endregion
    }
}
