/*
 * Builds ActivityParameters by fluent With calls, each of which stores a value and records a name
 * for it. A Verify method then checks that the names a given subsystem requires were recorded,
 * throwing if any are missing. Build moves the recorded names into the result and returns that
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class ActivityParametersBuilder
    {
        /// <summary>
        /// The same object is returned by Build, so later With calls still change a result that has
        /// already been handed out.
        /// </summary>
        private readonly ActivityParameters mResult;
        /// <summary>
        /// Names recorded by the With methods. The list is copied into the result's set on each
        /// Verify and Build call; duplicates collapse in the set.
        /// </summary>
        private readonly List<string> mSetParameters = new List<string>();

        public ActivityParametersBuilder()
        {
            mResult = new ActivityParameters();
            // Gives the target position a value of (-1, -1) when none is supplied. TargetPosition
            // is not required by any Verify method.
            mResult.TargetPosition = new IntVector2D(-1, -1);
        }

        /// <summary>
        /// Starts from a shallow copy. Names already recorded on the given parameters count as set,
        /// and because the set itself is shared, new names are added to the original's set as well.
        /// </summary>
        public ActivityParametersBuilder(ActivityParameters parameters)
        {
            mResult = parameters.ShallowCopy();
        }

        #region Intern Private logic

        public ActivityParameters Build()
        {
            // Transfer Parameters from the Builder to the Result
            mSetParameters.Apply(s => mResult.SetParameters.Add(s));
            return mResult;
        }

        /// <summary>
        /// Requires the full set of inputs. Workspace is listed, so WithWorkspace must be called
        /// even though a default workspace exists.
        /// </summary>
        public ActivityParametersBuilder VerifyForActivitySystem()
        {
            Verify(new List<string>
            {
                "Target",
                "Source",
                "TargetCore",
                "SourceCore",
                "EnyEffectFeedbackBuilder",
                "GameworldInstance",
                "Workspace",
                "ActivityId",
                "CalculationCache",
                "MetaGameplay"
            });
            return this;
        }

        public ActivityParametersBuilder VerifyForCosts()
        {
            Verify(new List<string>
            {
                "Source",
                "SourceCore",
                "EnyEffectFeedbackBuilder",
                "GameworldInstance",
                "ActivityId",
                "MetaGameplay"
            });
            return this;
        }


        public ActivityParametersBuilder VerifyForActionSystem()
        {
            Verify(new List<string>
            {
                "Source",
                "EnyEffectFeedbackBuilder"
            });
            return this;
        }

        /// <summary>
        /// Names are moved into the result first, so a Verify call also does what Build does with
        /// names. For example, with only WithSource called, VerifyForActionSystem throws with the
        /// message ending "Missing:EnyEffectFeedbackBuilder".
        /// </summary>
        private void Verify(List<string> mandatoryParameters)
        {
            // Transfer Parameters from the Builder to the Result
            mSetParameters.Apply(s => mResult.SetParameters.Add(s));

            if (!mandatoryParameters.All(p => mResult.SetParameters.Contains(p)))
                throw new InvalidOperationException(
                    string.Format("Not all mandatory parameters set!\nMissing:{0}",
                    string.Join("|", mandatoryParameters.Where(p => !mResult.SetParameters.Contains(p)).ToArray())));
        }

        #endregion

        public ActivityParametersBuilder WithTarget(IIdentifiableComposite target)
        {
            mSetParameters.Add("Target");
            mResult.Target = target;
            return this;
        }

        public ActivityParametersBuilder WithCalculationCache(ICalculationCache cache)
        {
            mSetParameters.Add("CalculationCache");
            mResult.CalculationCache = cache;
            return this;
        }

        public ActivityParametersBuilder WithSource(IIdentifiableComposite source)
        {
            mSetParameters.Add("Source");
            mResult.Source = source;
            return this;
        }

        public ActivityParametersBuilder WithEffectFeedbackBuilder(IEffectFeedbackBuilder effectFeedbackBuilder)
        {
            // The recorded key is "EnyEffectFeedbackBuilder", not the property name, and the
            // Verify lists use this key.
            mSetParameters.Add("EnyEffectFeedbackBuilder");
            mResult.EffectFeedbackBuilder = effectFeedbackBuilder;
            return this;
        }

        public ActivityParametersBuilder WithGameworldInstance(IGameworldInstance gameworldInstance)
        {
            mSetParameters.Add("GameworldInstance");
            mResult.GameworldInstance = gameworldInstance;
            return this;
        }

        public ActivityParametersBuilder WithTargetPosition(IntVector2D targetPosition)
        {
            mSetParameters.Add("TargetPosition");
            mResult.TargetPosition = targetPosition;
            return this;
        }

        public ActivityParametersBuilder WithWorkspace(IComposite workspace)
        {
            mSetParameters.Add("Workspace");
            mResult.Workspace = workspace;
            return this;
        }

        public ActivityParametersBuilder WithActivityId(ulong id)
        {
            mSetParameters.Add("ActivityId");
            mResult.ActivityId = id;
            return this;
        }

        /// <summary>
        /// Adds to the chain workspace's list, which must already exist. Call
        /// WithActivityChainWorkspace first, because the default constructor leaves it null.
        /// </summary>
        public ActivityParametersBuilder WithSubsequentActivity(ASubsequentActivity subsequentActivity)
        {
            mSetParameters.Add("SubsequentActivity");
            mResult.ActivityChainWorkspace.SubsequentActivities.Add(subsequentActivity);
            return this;
        }

        public ActivityParametersBuilder WithSourceCore(IIdentifiableComposite sourceCore)
        {
            mSetParameters.Add("SourceCore");
            mResult.SourceCore = sourceCore;
            return this;
        }

        public ActivityParametersBuilder WithTargetCore(IIdentifiableComposite targetCore)
        {
            mSetParameters.Add("TargetCore");
            mResult.TargetCore = targetCore;
            return this;
        }

        public ActivityParametersBuilder WithAoEActivity()
        {
            mSetParameters.Add("IsAreaOfEffectActivity");
            mResult.IsAreaOfEffectActivity = true;
            return this;
        }

        public ActivityParametersBuilder WithMetaGameplay(IMetaMissionGameplayController metaGameplay)
        {
            // Stored on ActivePlayerMetaGameplay, but recorded under the key "MetaGameplay", which
            // the Verify lists expect.
            mSetParameters.Add("MetaGameplay");
            mResult.ActivePlayerMetaGameplay = metaGameplay;
            return this;
        }

        /// <summary>
        /// Does not record a name. No Verify list checks for the chain workspace.
        /// </summary>
        public ActivityParametersBuilder WithActivityChainWorkspace()
        {
            mResult.ActivityChainWorkspace = new ActivityChainWorkspace();
            return this;
        }

        public ActivityParametersBuilder WithActivityChainWorkspace(ActivityChainWorkspace activityChainWorkspace)
        {
            mResult.ActivityChainWorkspace = activityChainWorkspace;
            return this;
        }
    }
}
