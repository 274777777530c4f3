/*
 * Drives one Unity camera controller and an ordered list of modules. Update first updates the
 * camera, then runs modules in insertion order until one returns a value; each later module is
 * cancelled with that value instead of updated. Dispose releases every module, then the camera.
 */
namespace RENSAREN.UnityCommons.Visualization.Camera {
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Functional;

    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

    public class CameraController : ICameraController, IDisposable {
        private readonly List<ICameraControllerModule> mModules;
        private IUnityCameraController mUnityCameraController;

        public IUnityCameraController Camera {
            get {
                return this.mUnityCameraController;
            }
            private set {
                this.mUnityCameraController = value;
            }
        }

        /// <summary>
        /// Constructor modules are added in the given order; AddModule appends, so later additions
        /// run last.
        /// </summary>
        public CameraController(IUnityCameraController unityCamera, params ICameraControllerModule[] modules) {
            this.mModules = new List<ICameraControllerModule>();

            this.Camera = unityCamera;
            modules.Apply(this.AddModule);
        }

        public void Dispose() {
            this.mModules.Apply(m => m.Dispose());
            this.Camera.Dispose();
        }

        public void AddModule(ICameraControllerModule module) {
            this.mModules.Add(module);
        }

        public void Update(float delta) {
			this.Camera.Update(delta);

            // once one module cancels the update, the remaining modules are cancelled
            var cancelFactor = (float?)null;
            foreach (var module in this.mModules) {
                // With modules A, B, C where A returns null and B returns 0.3, C gets Cancel(0.3);
                // a null return lets the next module update.
                if (cancelFactor.HasValue) module.Cancel(cancelFactor.Value);
                else cancelFactor = module.Update(delta);
            }
        }
    }
}
