/*
 * Do-nothing ICharacterOutline that draws nothing, so callers can use an outline without null
 * checks.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
    public class NullCharacterOutline : ICharacterOutline
    {
        class NullHandle : ICharacterOutlineHandle
        {
        }

        public ICharacterOutlineHandle Set(Color color)
        {
            // A fresh handle each call satisfies the interface; Remove ignores it anyway.
            return new NullHandle();
        }

        public void Remove(ICharacterOutlineHandle handle)
        {
        }

        public void RemoveAll()
        {
        }

        public void Update()
        {
        }

        public void Override(Color color, float duration)
        {
        }

        public void MaterialsChanged(Renderer renderer)
        {
        }

        public void SetActive(bool active = true)
        {
        }
    }
}
