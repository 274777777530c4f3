namespace RENSAREN.UnityCommons.Visualization.Camera {
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

    /// <summary>
    /// Wraps each Unity camera the given factory creates in a camera controller with no modules
    /// yet; callers add theirs.
    /// </summary>
    public class CameraControllerFactory : ICameraControllerFactory {
        private readonly IUnityCameraControllerFactory mUnityCameraControllerFactory;

        public CameraControllerFactory(IUnityCameraControllerFactory unityCameraControllerFactory) {
            this.mUnityCameraControllerFactory = unityCameraControllerFactory;
        }

        public ICameraController Create() {
            return new CameraController(this.mUnityCameraControllerFactory.Create());
        }
    }
}
