/*
 * Carries every input an activity needs, such as source, target, cores, world, feedback builder
 * and cache. It also keeps a set of names recording which inputs were explicitly supplied.
 * Instances are made only inside this assembly, normally through ActivityParametersBuilder.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class ActivityParameters
    {
        public ulong ActivityId { get; internal set; }
        public HashSet<string> SetParameters { get; private set; }
        public IMetaMissionGameplayController ActivePlayerMetaGameplay { get; internal set; }

        public IIdentifiableComposite Source { get; internal set; }
        public IIdentifiableComposite Target { get; internal set; }
        public IIdentifiableComposite SourceCore { get; internal set; }
        public IIdentifiableComposite TargetCore { get; internal set; }
        public IntVector2D TargetPosition { get; internal set; }
        public IGameworldInstance GameworldInstance { get; internal set; }
		public IComposite Workspace { get; internal set; }
        public IEffectFeedbackBuilder EffectFeedbackBuilder { get; internal set; }
        public ICalculationCache CalculationCache { get; internal set; }
        /// <summary>
        /// Left null by the constructor. It is set only through the builder's
        /// WithActivityChainWorkspace overloads.
        /// </summary>
        public ActivityChainWorkspace ActivityChainWorkspace { get; set; }

        public bool IsAreaOfEffectActivity { get; internal set; }
		
        internal ActivityParameters()
        {
			// Workspace starts as an empty composite, but this default is not recorded in
			// SetParameters.
			Workspace = new Composite();
            SetParameters = new HashSet<string>();
        }

        /// <summary>
        /// MemberwiseClone copies references, so the copy shares SetParameters, Workspace and
        /// ActivityChainWorkspace with the original.
        /// </summary>
        internal ActivityParameters ShallowCopy()
        {
            return (ActivityParameters)MemberwiseClone();
        }
    }
}
