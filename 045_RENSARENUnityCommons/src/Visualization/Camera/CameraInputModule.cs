/*
 * Runs a group of camera input submodules as one controller module. Each Update passes the frame
 * time to every submodule. It returns the fixed timeout when at least one submodule acted, and
 * null when none did or the module is disabled. Disposing it disposes the submodules it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    /// <summary>
    ///     Keeps track of ICameraInputSubmodule and updates their behavior.
    ///     Gives timeout, so that animations don't get killed when new input frame occurs.
    /// </summary>
    public class CameraInputModule : ICameraControllerModule, IDisposable
    {
        #region Fields

        private readonly float mTimeout;
        private readonly List<ICameraInputSubmodule> mModules;

        #endregion Fields

        public bool Enabled { get; set; }

        #region Constructors

        public CameraInputModule(float timeout, params ICameraInputSubmodule[] modules)
        {
            mTimeout = timeout;
            mModules = modules.ToList();
            Enabled = true;
        }

        #endregion Constructors

        #region Methods

        public float? Update(float t)
        {
            // ToList runs every submodule's Update before Any checks the results, so all of them
            // act in the same frame even after one has returned true.
            if (Enabled == false || mModules.Select(m => m.Update(t)).ToList().Any(m => m == true) == false) return null;
            else return mTimeout;
        }

        public void Cancel(float t)
        { }

        #endregion Methods

        public void Dispose()
        {
            mModules.Apply(m => m.Dispose());
        }
    }
}
