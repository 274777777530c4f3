/*
 * Builds up a target entity template from a player snapshot template through chained calls that
 * each return the rebuilder. Build hands back the same target instance those calls modified. Each
 * step adds to the target in the order the caller invokes it, and nothing is copied until a step
 * is called.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public class EntityTemplateRebuilder : IEntityTemplateRebuilder
    {
        private readonly EntityTemplate mPlayerEntityTemplate;
        private readonly IStaticData mStaticData;
        private readonly EntityTemplate mTemplate;

        public EntityTemplateRebuilder(IStaticData staticData, EntityTemplate playerEntityTemplate, EntityTemplate template)
        {
            mStaticData = staticData;
            mPlayerEntityTemplate = playerEntityTemplate;
            mTemplate = template;
        }

        public IEntityTemplateRebuilder SetGameplayPropertiesFromSnapshot() {
            var templateCharacterDefinition = mPlayerEntityTemplate.GetComponent<CharacterDefinitionComponent>();
            var characterGameplayProperties = mTemplate.GetComponent<GameplayPropertiesComponent>();
            return this;
        }
        
        public IEntityTemplateRebuilder CopyComponentsFromSnapshot() {
            // Each snapshot element is cast to IInstantiableComponent as foreach enumerates, so
            // any other element throws InvalidCastException. The target receives the result of
            // Instantiate() rather than the snapshot's own object.
            foreach(IInstantiableComponent component in mPlayerEntityTemplate) {
                mTemplate.Add((IInstantiableComponent)component.Instantiate());
            }
            return this;
        }

        public IEntityTemplateRebuilder SetLoadoutFromSnapshot() {
            AddSkillLoadoutComponent();
            return this;
        }

        /// <summary>
        /// Returns the target itself, not a copy, so later calls on this rebuilder still change it.
        /// </summary>
        public IEntityTemplate Build() {
            return mTemplate;
        }

        public IEntityTemplateRebuilder AddControlComponentFromSnapShot() {
            // The control component is built from the snapshot's PlayerId.
            // EntitySystem.VerifyPlayerAccess later compares a ControlComponent's PlayerId against
            // the requesting player.
            mTemplate.Add(ControlComponent.CreateForHumanPlayer(mPlayerEntityTemplate.PlayerId));
            return this;
        }

        private void AddSkillLoadoutComponent() {

        }
    }
}
