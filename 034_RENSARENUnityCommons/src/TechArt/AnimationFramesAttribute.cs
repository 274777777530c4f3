/*
 * Inspector property attribute that carries a display label and a frame rate, which defaults to 30
 * frames per second.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    public class AnimationFramesAttribute : PropertyAttribute
    {
        public string Name { get; set; }

        public int AnimFps { get; set; }

        public AnimationFramesAttribute()
        {
            AnimFps = 30;
        }
    }
}
