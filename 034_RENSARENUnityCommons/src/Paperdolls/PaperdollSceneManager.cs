/*
 * Pools copies of one additively loaded paperdoll scene. Init loads the configured number of
 * copies one after another in a coroutine and resolves its promise when the last load is done. The
 * sceneLoaded handler, subscribed in the constructor, wraps each scene with a matching name and
 * shifts its roots along x. SetNextScene and ResetScene hand scenes out and take them back through
 * the in-use set. Dispose unsubscribes, disposes every scene's data and unloads every scene with
 * that name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using UnityEngine.SceneManagement;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Paperdolls
{
    public class PaperdollSceneManager : IPaperdollSceneManager
    {
        private readonly string mSceneName;
        /// <summary>
        /// The number of copies Init loads; SetNextScene never loads more.
        /// </summary>
        private readonly int mInitialSceneCount;

        private readonly ICoroutineService mCoroutineService;

        private readonly List<PaperdollSceneData> mPaperdolls = new List<PaperdollSceneData>();
        private readonly HashSet<PaperdollSceneData> mScenesInUse = new HashSet<PaperdollSceneData>();

        public PaperdollSceneManager(ICoroutineService coroutineService, string sceneName, int initialSceneCount)
        {
            mSceneName = sceneName;
            mInitialSceneCount = initialSceneCount;
            mCoroutineService = coroutineService;

            // Subscribing at construction means any load of a scene with this name joins the pool,
            // not only loads started by Init.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        public Promise<Nothing> Init()
        {
            Promise<Nothing> promise = new Promise<Nothing>();
            mCoroutineService.StartCoroutine(LoadScene(promise));
            return promise;
        }

        private IEnumerator LoadScene(Promise<Nothing> promise)
        {
            for (int i = 0; i < mInitialSceneCount; ++i)
            {
                AsyncOperation op = SceneManager.LoadSceneAsync(mSceneName, LoadSceneMode.Additive);
                // Yielding the operation waits for each load to finish before the next one starts.
                yield return op;
            }

            promise.Set(new Nothing());
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            if (scene.name != mSceneName)
            {
                return;
            }

            SetUpPaperdollScene(scene);
        }

        private void SetUpPaperdollScene(Scene scene)
        {
            PaperdollSceneData data = new PaperdollSceneData(scene);

            // The offset uses the count before adding: the first copy stays at x 0, the second
            // moves by -100 and the third by -200, so the copies do not overlap.
            scene.GetRootGameObjects().Apply(g => g.transform.position += new Vector3(mPaperdolls.Count * -100, 0, 0));

            mPaperdolls.Add(data);
        }

        public IPaperdollSceneData SetNextScene(GameObject model)
        {
            // First scene not handed out since its last reset wins, even one whose model is not
            // set yet; there is no growth when the pool is full.
            PaperdollSceneData freeScene = mPaperdolls.FirstOrDefault(p => !mScenesInUse.Contains(p));
            if (freeScene == null)
            {
                Logger.Default.Error("No free paperdoll");
                return null;
            }

            mScenesInUse.Add(freeScene);
            freeScene.SetPaperdoll(model);
            return freeScene;
        }

        /// <summary>
        /// The cast means only PaperdollSceneData instances can be returned. The model is cleared
        /// before the scene is freed, so the next user starts empty.
        /// </summary>
        public void ResetScene(IPaperdollSceneData sceneData)
        {
            ((PaperdollSceneData) sceneData).SetPaperdoll(null);
            mScenesInUse.Remove((PaperdollSceneData) sceneData);
        }

        public void Dispose()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;

            foreach (PaperdollSceneData paperdollSceneData in mPaperdolls)
            {
                paperdollSceneData.Dispose();
            }

            // Scenes are matched by name, so every loaded copy is unloaded, including copies
            // loaded outside Init.
            for (int i = SceneManager.sceneCount - 1; i >= 0; --i)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                if (scene.name == mSceneName)
                {
                    SceneManager.UnloadSceneAsync(scene);
                }
            }
        }
    }
}
