/*
 * Unity component that stores one serialized TailsType value in its Environment field.
 */
using System;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    using UnityEngine;

    public class AudioEnvironmentBehaviour : MonoBehaviour
    {
        public TailsType Environment;
    }
}
