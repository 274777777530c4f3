/*
 * One paperdoll scene: a transform and a render texture, both marked non-null. SetPaperdoll takes
 * the model to show, and the scene is disposable.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Paperdolls
{
    public interface IPaperdollSceneData : IDisposable
    {
        [NotNull]
        Transform PaperdollTransform { get; }

        [NotNull]
        RenderTexture PaperdollRenderTexture { get; }

        void SetPaperdoll(GameObject model);
    }
}
