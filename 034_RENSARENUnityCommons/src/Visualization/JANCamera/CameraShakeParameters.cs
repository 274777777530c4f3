/*
 * Serializable pair of animation curves describing camera shake along X and Y.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    [Serializable]
    public class CameraShakeParameters
    {
        public AnimationCurve ShakeX;
        public AnimationCurve ShakeY;
    }
}
