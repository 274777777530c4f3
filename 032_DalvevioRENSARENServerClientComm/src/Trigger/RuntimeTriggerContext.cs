/*
 * Wraps the TriggerParameters that trigger conditions and activation checks are evaluated against.
 * Instances come from the factories or from subclasses, because the constructor is protected.
 * CreateEnvironmentContext builds parameters that describe the gameworld itself instead of an
 * acting entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class RuntimeTriggerContext
    {
        public TriggerParameters Parameters { get; private set; }
        protected RuntimeTriggerContext(TriggerParameters parameters)
        {
            Parameters = parameters;
        }

        public static RuntimeTriggerContext CreateDefault(TriggerParameters parameters)
        {
            return new RuntimeTriggerContext(parameters);
        }

        /// <summary>
        /// The environment context uses the gameworld's entity system and environment entity as its
        /// source, and IntVector2D.Zero as its target position.
        /// </summary>
        public static RuntimeTriggerContext CreateEnvironmentContext(IGameworldInstance gameworld)
        {
            var triggerParameters = new TriggerParametersBuilder()
                                    .WithEntitySystem(gameworld.MetaSystemsContext.EntitySystem)
                                    .WithGameworldInstance(gameworld)
                                    .WithSource(gameworld.EnvironmentEntity)
                                    .WithTargetPosition(global::RENSAREN.Core.Compatibility.Math.IntVector2D.Zero)
                                    .Build();

            return new RuntimeTriggerContext(triggerParameters);
        }
    }
}
