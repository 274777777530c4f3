/*
 * SetNextScene returns scene data for a model, marked non-null, and ResetScene takes that data
 * back.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Paperdolls
{
    public interface IPaperdollSceneManager : IDisposable
    {
        [NotNull]
        IPaperdollSceneData SetNextScene(GameObject model);

        void ResetScene(IPaperdollSceneData sceneData);
    }
}
