/*
 * Drives selection in the radial ContextMenu from the navigation vector that the AUINavigation
 * base supplies. While the vector is non-zero, it navigates outward from the center button,
 * selects the result, and shows a pointer image turned toward the vector. When the vector comes to
 * rest, the selection either snaps back to the center or is remembered. The pointer is then
 * hidden, or aimed at the remembered entry, as the public flags decide. The center button is read
 * from ContextMenu, so SetContextCenterButton has to run after the menu is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    [RequireComponent(typeof(ContextMenu))]
    public class ContextMenuUiNavigationComponent : AUINavigation
    {
        // Public - Input
        [UsedImplicitly]
        public float PointerCenterOffset = 1f;

        // Public - Gameobjects
        [UsedImplicitly]
        public GameObject PointerImageGameObject;

        [UsedImplicitly]
        public bool DisablePointerImageIfIdle;

        [UsedImplicitly]
        public bool RememberLastSelectedEntry;

        [UsedImplicitly]
        public bool AlwaysHaveOneSelectedElement;

        // Private
        private GameObject mContextMenuCenterObject;

        private void Start()
        {
            SetContextCenterButton();
        }

        /// <summary>
        /// This method has to be called by external scripts to set the context center button to the correct game object.
        /// </summary>
        public void SetContextCenterButton()
        {
            // CenterButton is null until ContextMenu.CreateContextMenu has run; in that case the
            // pointer's position is left unchanged.
            mContextMenuCenterObject = GetComponent<ContextMenu>().CenterButton;
            SetSelected(mContextMenuCenterObject, false);
            PointerImageGameObject.SetActive(false);

            if (mContextMenuCenterObject != null)
            {
                PointerImageGameObject.transform.localPosition = mContextMenuCenterObject.transform.localPosition +
                                                                 Vector3.right * PointerCenterOffset;
            }
        }

        protected override void UpdateUiNavigation()
        {
            // A vector of magnitude 0.0001 or less counts as at rest.
            bool movement_balanced = NavigationVector.magnitude <= 0.0001f;

            if (!movement_balanced && InputAllowed)
            {
                GameObject next = Navigate(mContextMenuCenterObject, NavigationVector, MaxNavigationDistance,
                    NavigationSegmentationType, false);
                SetSelected(next, true);
                // Clearing InputAllowed limits this to one navigation step until the base class
                // allows input again.
                InputAllowed = false;
            }

            if (movement_balanced)
            {
                if (!RememberLastSelectedEntry)
                {
                    SetSelected(mContextMenuCenterObject, true);
                }
                
                if(DisablePointerImageIfIdle)
                {
                    PointerImageGameObject.SetActive(false);
                    return;
                }
                else
                {
                    // Without RememberLastSelectedEntry the pointer is not touched here, so it
                    // keeps the visibility and angle it had on the last moving frame.
                    if (RememberLastSelectedEntry)
                    {
                        GameObject last_known_position = UnityEventSystem.Instance.CurrentSelectedUIElement;
                        // Only a remembered entry other than the center gets the pointer, aimed
                        // along the world-space offset from the center to that entry.
                        if (last_known_position != null && last_known_position != mContextMenuCenterObject)
                        {
                            PointerImageGameObject.SetActive(true);
                            SetPointerImageAngle(last_known_position.transform.position -
                                                 mContextMenuCenterObject.transform.position);
                        }
                        else
                        {
                            PointerImageGameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                PointerImageGameObject.SetActive(true);
                SetPointerImageAngle(NavigationVector);
            }
        }

        /// <summary>
        /// Updates the game object, that is marked as currently being navigated to.
        /// </summary>
        private void SetSelected(GameObject nextSelectedGameObject, bool executeEntrySelectedUpdate = true)
        {
            // With AlwaysHaveOneSelectedElement, a null target is ignored whenever something is
            // already selected, so the selection and its event stay as they were.
            if (AlwaysHaveOneSelectedElement &&
                nextSelectedGameObject == null && 
                UnityEventSystem.Instance.CurrentSelectedUIElement != null)
            {
                // No update, since this way there is always one UI element with a selected handle
                return;
            }
            
            if(executeEntrySelectedUpdate)
                UnityEventSystem.Instance.SetSelectedUIElement(nextSelectedGameObject);

            if(executeEntrySelectedUpdate)
                mOnEntrySelected?.Invoke(nextSelectedGameObject);
        }

        /// <summary>
        /// Sets the pointer image's angle to match a given 2-dimensional angle vector.
        /// </summary>
        private void SetPointerImageAngle(Vector2 angleVector)
        {
            // The angle from +x is built in the range 0 to 360 degrees. Above the x axis it is the
            // acos of the dot product with right; otherwise it is 180 plus the acos of the dot
            // product with left. For (0, -1) that gives 270, and subtracting 90 turns the pointer
            // by 180 so its up axis points down.
            Vector3 normalized_angle_vector = Vector3.Normalize(angleVector);
            PointerImageGameObject.transform.localPosition = Vector3.zero;

            float angle_to_right;
            
            if (angleVector.y > 0)
            {
                angle_to_right = Mathf.Acos(Vector2.Dot(normalized_angle_vector, Vector2.right));
            }
            else
            {
                float angle_right_left = Mathf.Acos(Vector2.Dot(normalized_angle_vector, Vector2.left));
                angle_to_right = Mathf.PI + angle_right_left;
            }

            float pointer_image_angle = angle_to_right * Mathf.Rad2Deg - 90;
            PointerImageGameObject.transform.localEulerAngles = new Vector3(0, 0, pointer_image_angle);

            // The position was reset to the local origin, so moving along the pointer's rotated up
            // axis places it PointerCenterOffset out in the aimed direction.
            PointerImageGameObject.transform.Translate(new Vector3(0, PointerCenterOffset), Space.Self);
        }


        /// <summary>
        /// GetComponentsInChildren without arguments skips inactive objects, so ring buttons left
        /// inactive by ContextMenu are found only once something activates them.
        /// </summary>
        protected override List<UINavigationComponent> GetAllNavigableElements() =>
            gameObject.GetComponentsInChildren<UINavigationComponent>().ToList();
    }
}
