/*
 * Loads a Unity scene by name as a coroutine started through the coroutine service, then runs the
 * caller's callback. Level.Load passes the level name and its completion callback here.
 */
using System;
using System.Collections;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.UnityCommons.Interfaces;
using UnityEngine;

namespace RENSAREN.Client.Mission
{
    public class LevelStarter : ILevelStarter
    {
        private readonly ICoroutineService mCoroutineService;

        #region Constructor

        public LevelStarter(ICoroutineService coroutineService)
        {
            mCoroutineService = coroutineService;
        }

        #endregion

        #region Methods

        #region Implementation of ILevelStarter

        public void Run(String levelName, Action callback)
        {
            mCoroutineService.StartCoroutine(LoadLevelCoroutine(levelName, callback));
        }

        #endregion

        private static IEnumerator LoadLevelCoroutine(String levelName, Action callback)
        {
            // Yielding the async load operation suspends the coroutine until the scene has
            // finished loading, so the callback below runs only after that.
            yield return Application.LoadLevelAsync(levelName);
            callback();
        }

        #endregion
    }
}
