/*
 * Declares a skill button panel that exposes its checkbox. It is bound to observables for the
 * shown and active character, the spawn selection, the tooltip state and visibility, along with a
 * tutorial system and a UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.SkillButtonPanel
{
    public interface ISkillButtonPanel : IUserInterfaceBase, IValidProvider
    {
        /// <summary>
        /// The transform argument turns a character view model into a skill view model; both the
        /// shown and the active character have that type.
        /// </summary>
        void SetData(IObservableValue<ICharacterViewModel> shownCharacter, IObservableValue<ICharacterViewModel> activeCharacter, Func<ICharacterViewModel, ISkillViewModel> transform, IObservableValue<ISpawnSelectionViewModel> spawnSelection, IObservableVariable<bool> isTooltipOpen, IReactiveTutorialSystem reactiveTutorialSystem, IObservableValue<bool> isVisible, IUIContext uiContext);
        ILogicCheckbox Button { get; }
    }
}
