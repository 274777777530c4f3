/*
 * Sets up a paperdoll and returns scene data, marked non-null, that Reset later takes back. The
 * manager itself is disposable.
 */
using JetBrains.Annotations;
using System;

namespace RENSAREN.UnityCommons.Paperdolls
{
    public interface IPaperdollManager : IDisposable
    {
        [NotNull]
        IPaperdollSceneData SetupPaperdoll();

        void Reset(IPaperdollSceneData sceneData);
    }
}
