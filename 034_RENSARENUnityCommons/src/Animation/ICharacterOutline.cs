/*
 * A character outline managed through handles. Set returns a handle for a colour and Remove takes
 * that handle back, while RemoveAll clears every outline. Override applies a colour for a
 * duration, and MaterialsChanged is passed the renderer whose materials changed.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation {
    public interface ICharacterOutline {
        ICharacterOutlineHandle Set(Color color);
        void Remove(ICharacterOutlineHandle handle);
        void RemoveAll();
        void Update();
        void Override(Color color, float duration);
        void MaterialsChanged(Renderer renderer);
        void SetActive(bool active = true);
    }
}
