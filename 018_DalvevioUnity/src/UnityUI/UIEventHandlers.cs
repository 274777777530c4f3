/*
 * Forwards EventSystem pointer, drag and selection callbacks and LateUpdate to public delegates,
 * so other code can react by assigning an Action instead of implementing the handler interfaces.
 * Each callback does nothing while its delegate is null.
 */
using System;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Dalvevio.Unity.UnityUI
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class UIEventHandlers : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IDropHandler, IEndDragHandler, ISelectHandler, IUpdateSelectedHandler, IDeselectHandler
    {
        /// <summary>
        /// Called once per frame while assigned, after every Update of that frame.
        /// </summary>
        public Action OnLateUpdate;
        /// <summary>
        /// Assigning with = replaces any earlier handler; += chains several.
        /// </summary>
        public Action<PointerEventData> OnPointerClickEvent;
        public Action<PointerEventData> OnPointerEnterEvent;
        public Action<PointerEventData> OnPointerExitEvent;
        public Action<PointerEventData> OnDragEvent;
        public Action<PointerEventData> OnDropEvent;
        public Action<PointerEventData> OnBeginDragEvent;
        public Action<PointerEventData> OnEndDragEvent;
        public Action<BaseEventData> OnSelectEvent;
        /// <summary>
        /// OnSelectUpdateEvent fires every frame while this object is selected;
        /// OnDeselectUpdateEvent fires once when selection leaves.
        /// </summary>
        public Action<BaseEventData> OnSelectUpdateEvent;
        public Action<BaseEventData> OnDeselectUpdateEvent;

        /// <summary>
        /// Because this component implements the drag interfaces, the EventSystem sends drags to
        /// this object rather than to a handler on a parent, even while the delegates are null.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (OnBeginDragEvent != null)
            {
                OnBeginDragEvent(eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (OnDragEvent != null)
            {
                OnDragEvent(eventData);
            }
        }

        /// <summary>
        /// Runs on the object under the pointer when a drag is released, which need not be the
        /// object that was dragged.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (OnDropEvent != null)
            {
                OnDropEvent(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (OnEndDragEvent != null)
            {
                OnEndDragEvent(eventData);
            }
        }

        /// <summary>
        /// Implementing the click handler means clicks stop here and are not passed to a parent's
        /// handler.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (OnPointerClickEvent != null)
            {
                OnPointerClickEvent(eventData);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnPointerEnterEvent != null)
            {
                OnPointerEnterEvent(eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnPointerExitEvent != null)
            {
                OnPointerExitEvent(eventData);
            }
        }

        void LateUpdate()
        {
            if (OnLateUpdate != null)
            {
                OnLateUpdate();
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (OnSelectEvent != null)
            {
                OnSelectEvent(eventData);
            }
        }

        public void OnUpdateSelected(BaseEventData eventData)
        {
            if (OnSelectUpdateEvent != null)
            {
                OnSelectUpdateEvent(eventData);
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (OnDeselectUpdateEvent != null)
            {
                OnDeselectUpdateEvent(eventData);
            }
        }
    }
}
