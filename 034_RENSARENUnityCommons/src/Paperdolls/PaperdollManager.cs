/*
 * Forwards to the scene manager: setting up claims a pooled scene, reset returns it, and dispose
 * tears the manager down.
 */
namespace RENSAREN.UnityCommons.Paperdolls
{
    public class PaperdollManager : IPaperdollManager
    {
        private readonly IPaperdollSceneManager mPaperdollSceneManager;

        public PaperdollManager(IPaperdollSceneManager sceneManager)
        {
            mPaperdollSceneManager = sceneManager;
        }

        public IPaperdollSceneData SetupPaperdoll()
        {
            // A null model reserves the scene without content, so its camera stays inactive until
            // a model is set.
            return mPaperdollSceneManager.SetNextScene(null);
        }

        public void Reset(IPaperdollSceneData sceneData)
        {
            mPaperdollSceneManager.ResetScene(sceneData);
        }

        public void Dispose()
        {
            mPaperdollSceneManager?.Dispose();
        }
    }
}
