/*
 * Holds the observable name and portrait path of one rebel entity for the combat UI. The squad
 * view model creates it and calls Update on each tick to pull these values from the entity's
 * components.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class RebelViewModel : IRebelViewModel
    {
        private readonly ObservableString mRebelPortraitPath;
        private readonly ObservableString mRebelName;

        public RebelViewModel(Entity rebelEntity)
        {
            RebelEntity = rebelEntity;

            mRebelName = new ObservableString("");
            mRebelPortraitPath = new ObservableString("");
        }

        public IObservableValue<string> RebelName { get { return mRebelName; } }
        public IObservableValue<string> RebelPortraitPath { get { return mRebelPortraitPath; } }
        public Entity RebelEntity { get; private set; }

        public void Update()
        {
            var characterDefinitionComponent = RebelEntity.GetComponent<CharacterDefinitionComponent>();

            // A missing component or an empty portrait path leaves the previous value in place, so
            // the portrait stays an empty string until a path is found.
            if (!string.IsNullOrEmpty(characterDefinitionComponent?.PortraitPath))
            {
                mRebelPortraitPath.Value = characterDefinitionComponent.PortraitPath;
            }

            // The name likewise keeps its last value when the entity has no name component.
            if (RebelEntity.TryGetComponent(out NameComponent nameComponent))
            {
                mRebelName.Value = nameComponent.Name;
            }
        }

        public void Dispose()
        {
        }
    }
}
