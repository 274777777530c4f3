/*
 * Groups the system and profile UI view models, input manager and controller, audio engine,
 * over-GUI check and main menu manager into one object whose get-only properties are set once by
 * the constructor.
 */
namespace RENSAREN.Client.Mission.ResourceLoading
{
    using UserInterface;
    using UserInterface.ViewModels.SystemUI;
    using AudioEngine = Dalvevio.Audio.IAudioEngine;
    using IInputManager = RENSAREN.UnityCommons.Input.IInputManager;

    public class VisualizationBuilderContext
    {
        /// <summary>
        /// Stores each argument as given, without null checks. The properties cannot change
        /// afterwards.
        /// </summary>
        public VisualizationBuilderContext(ISystemUIViewModel systemUIViewModel, IProfileUIViewModel profileUIViewModel,
            IInputManager inputManager, UnityCommons.Input.IInputController inputController, AudioEngine audioEngine,
            IOverGuiCheck overGuiCheck, IMainMenuManager mainMenuManager)
        {
            SystemUIViewModel = systemUIViewModel;
            ProfileUIViewModel = profileUIViewModel;
            InputManager = inputManager;
            InputController = inputController;
            AudioEngine = audioEngine;
            OverGuiCheck = overGuiCheck;
            MainMenuManager = mainMenuManager;
        }

        public ISystemUIViewModel SystemUIViewModel { get; }
        public IProfileUIViewModel ProfileUIViewModel { get; }
        public IInputManager InputManager { get; }
        public UnityCommons.Input.IInputController InputController { get; }
        /// <summary>
        /// AudioEngine is an alias for the Dalvevio audio engine interface, so the property and its
        /// type share a name.
        /// </summary>
        public AudioEngine AudioEngine { get; }
        public IOverGuiCheck OverGuiCheck { get; }
        public IMainMenuManager MainMenuManager { get; }
    }
}
