using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Visualization = RENSAREN.UnityCommons.Visualization;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    /// <summary>
    /// Base for gamepad-driven UI navigation: gathers stick input into NavigationVector, throttles
    /// it through InputAllowed and picks the next UINavigationComponent in a pushed direction.
    /// Subclasses put their per-frame work in UpdateUiNavigation.
    /// </summary>
    public abstract class AUINavigation : MonoBehaviour
    {
        /// <summary>
        /// The core angle. Drag direction will be snapped to this angle to select the base direction, ignoring smaller movements.
        /// </summary>
        [UsedImplicitly]
        public float CoreAngle = 10;

        /// <summary>
        /// How fast do the navigation reactions interval (forced interval).
        /// Only used if <see cref="OverrideDefaultInputsPerSecond"/> is set to true.
        /// Else <see cref="StandaloneInputModule.inputActionsPerSecond"/> is used.
        /// </summary>
        [UsedImplicitly]
        public float InputsPerSecond = 4.5f;

        /// <summary>
        /// If true, overrides <see cref="StandaloneInputModule.inputActionsPerSecond"/> by the <see cref="InputsPerSecond"/> value.
        /// </summary>
        [UsedImplicitly]
        public bool OverrideDefaultInputsPerSecond;

        /// <summary>
        /// Maximum distance within to search for a navigation component.
        /// </summary>
        [UsedImplicitly]
        public float MaxNavigationDistance = 1000;

        /// <summary>
        /// How much do you need to move to trigger an Navigation.
        /// </summary>
        [UsedImplicitly]
        public float NavigationSensitivity = 0.1f;

        /// <summary>
        /// What navigation segmentation should be used?
        /// </summary>
        [UsedImplicitly]
        public NavigationDirectionSegmentation NavigationSegmentationType;

        /// <summary>
        /// How big should the margin of the segmentation be. This marigin defines, how "far" you need to drag beyond the core angle in order to trigger a navigation.
        /// </summary>
        [UsedImplicitly, Range(0, 45)]
        public float SegmentationAngleMargin;

        /// <summary>
        /// If true, the debug information will be shown as gizmo in the scene editor.
        /// </summary>
        [UsedImplicitly]
        public bool ShowDebugInformation;
        /// <summary>
        /// Subclasses clear this after acting on input; UpdateInputTime sets it back once 1 /
        /// inputs-per-second seconds have passed.
        /// </summary>
        protected bool InputAllowed = true;

        /// <summary>
        /// Id of the horizontal axis.
        /// </summary>
        [UsedImplicitly]
        public int HorizontalInputAxisId;

        /// <summary>
        /// Id of the vertical axis.
        /// </summary>
        [UsedImplicitly]
        public int VerticalInputAxisId;

        /// <summary>
        /// Each axis is zero unless its absolute value exceeds NavigationSensitivity, so stick
        /// drift below the threshold reads as no input.
        /// </summary>
        protected Vector2 NavigationVector = new Vector2(0, 0);
        protected List<NavigationDirection> NavigationDirections = new List<NavigationDirection>();
        private float mElapsedTimeSinceLastInput;
        private IDisposable mInputDelegates;
        protected Action<GameObject> mOnEntrySelected;

        /// <summary>
        /// Both axes are routed to InputHandling, which tells them apart by InputActionId. Calling
        /// this twice replaces mInputDelegates without disposing the earlier registration.
        /// </summary>
        public void Initialize(IInputManager inputManager, Action<GameObject> onEntrySelected = null)
        {
            mOnEntrySelected = onEntrySelected;
            var verticalInput = new InputActionDelegate(VerticalInputAxisId, InputHandling);
            var horizontalInput = new InputActionDelegate(HorizontalInputAxisId, InputHandling);
            mInputDelegates = inputManager.Register(verticalInput, horizontalInput);
        }

        /// <summary>
        /// Takes its value from the vertical axis id, yet writes NavigationVector.x.
        /// </summary>
        private void UpdateHorizontalAxis(IInputEventArgs data)
        {
            if (data.InputActionId == VerticalInputAxisId)
            {
                NavigationVector.x = 0;
                var xAxis = data.GetAxis();

                if (Mathf.Abs(xAxis) > NavigationSensitivity)
                {
                    NavigationVector.x = xAxis;
                }
            }
        }

        private void UpdateVerticalAxis(IInputEventArgs data)
        {
            NavigationVector.y = 0;

            var yAxis = data.GetAxis();

            if (Mathf.Abs(yAxis) > NavigationSensitivity)
            {
                NavigationVector.y = yAxis;
            }
        }

        /// <summary>
        /// Cleans up the object.
        /// </summary>
        public virtual void Dispose() => mInputDelegates?.Dispose();

        /// <summary>
        /// The timer is updated before subclass navigation, so a cooldown that runs out this frame
        /// allows input in this same frame.
        /// </summary>
        private void Update()
        {
            UpdateInputTime();
            UpdateUiNavigation();
        }

        protected virtual void UpdateUiNavigation() { }

        /// <summary>
        /// Lets a subclass end the cooldown at once, for example when the selection changes by some
        /// other means.
        /// </summary>
        protected void ResetInputTimer()
        {
            mElapsedTimeSinceLastInput = 0f;
            InputAllowed = true;
        }

        /// <summary>
        /// Order of precedence: the override, then StandaloneInputModule, then a custom module that
        /// implements IInputModulePointerEventData, and finally InputsPerSecond as the fallback.
        /// </summary>
        private float GetInputsPerSecond()
        {
            if (OverrideDefaultInputsPerSecond)
                return InputsPerSecond;

            var inputModule = Visualization.Utilities.UnityEventSystem.Instance.InputModule();

            if (inputModule is StandaloneInputModule)
            {
                return (inputModule as StandaloneInputModule).inputActionsPerSecond;
            }
            else if (inputModule is IInputModulePointerEventData customInput)
            {
                return customInput.InputActionsPerSecond();
            }

            return InputsPerSecond;
        }

        /// <summary>
        /// With 4.5 inputs per second the cooldown is about 0.222 s. Time only builds up while
        /// input is blocked, and a rate of 0 makes 1 / rate infinite, so input never unlocks.
        /// </summary>
        private void UpdateInputTime()
        {
            var inputsPerSecond = GetInputsPerSecond();
            if (mElapsedTimeSinceLastInput >= 1 / inputsPerSecond)
            {
                mElapsedTimeSinceLastInput = 0;
                InputAllowed = true;
            }

            if (!InputAllowed)
            {
                mElapsedTimeSinceLastInput += Time.deltaTime;
            }
        }

        /// <summary>
        /// One callback serves both axes. An event only changes the component whose id it carries,
        /// so the other axis keeps its last value.
        /// </summary>
        private void InputHandling(IInputEventArgs data)
        {
            if (data.InputActionId == HorizontalInputAxisId)
            {
                NavigationVector.x = 0;
                var xAxis = data.GetAxis();

                if (Mathf.Abs(xAxis) > NavigationSensitivity)
                {
                    NavigationVector.x = xAxis;
                }
            }

            if (data.InputActionId == VerticalInputAxisId)
            {
                NavigationVector.y = 0;

                var yAxis = data.GetAxis();

                if (Mathf.Abs(yAxis) > NavigationSensitivity)
                {
                    NavigationVector.y = yAxis;
                }
            }
        }

        /// <summary>
        /// By default only components under this GameObject count, inactive ones excluded. Override
        /// to search more widely.
        /// </summary>
        protected virtual List<UINavigationComponent> GetAllNavigableElements()
        {
            return gameObject.GetComponentsInChildren<UINavigationComponent>().ToList();
        }

        /// <summary>
        /// Based on this input, the best fitting direction is calculated ad the vector pointing in this direction is returned.
        /// </summary>
        /// <param name="inputDirection"></param>
        /// <returns></returns>
        private Vector2 CalculateNavigationDirection(Vector2 inputDirection)
        {
            // now find the correct direction
            float angle = 0;

            // A zero input vector normalizes to zero, gives Acos(0) = 90°, and falls into the else
            // branch, which makes it 270° (South).
            var normalized = Vector3.Normalize(inputDirection);

            // Maps the input to 0–360°: above the x axis it is measured from right, otherwise it
            // is 180° plus the angle from left. For example, (0, -1) gives 180 + 90 = 270°.
            if (inputDirection.y > 0)
            {
                // Calculate the angle directly
                angle = Mathf.Acos(Vector2.Dot(normalized, Vector2.right));
            }
            else
            {
                // Calculate the angle directly
                float angleBelowZero = Mathf.Acos(Vector2.Dot(normalized, Vector2.left));

                angle = Mathf.PI + angleBelowZero;
            }

            //Find the next direction for the calculated angle
            float angleInDegree = angle * 180 / Mathf.PI;

            // Needs at least one entry. The list is empty until SetNavigationDirections has run
            // with Quater or Eight.
            var direction = NavigationDirections[0];
            var nearestAngleDistance = float.MaxValue;

            // Check directions
            foreach (var navigationDirection in NavigationDirections)
            {
                // A plain difference with no wrap. That is why the direction sets carry
                // EastWrapAround at 360°, so that 350° snaps to East instead of SouthEast.
                var distance = Mathf.Abs(angleInDegree - navigationDirection.Angle);

                if (distance < nearestAngleDistance)
                {
                    nearestAngleDistance = distance;
                    direction = navigationDirection;
                }
            }

            return direction.Direction;
        }

        /// <summary>
        /// Returns the closest fitting candidate in the snapped direction, or null when
        /// sourceObject is null or nothing qualifies.
        /// </summary>
        protected GameObject Navigate(GameObject sourceObject, Vector2 inputDirection, float maxNavigationDistance,
            NavigationDirectionSegmentation segmentationType, bool useDirectionSegmentation = true)
        {
            // Direction is used to verify again at the end
            var calculatedDirection = inputDirection;

            if (useDirectionSegmentation)
            {
                SetNavigationDirections(segmentationType);

                calculatedDirection = CalculateNavigationDirection(inputDirection);
            }

            // Only the direction matters from here on, and Vector2.Angle below ignores length in
            // any case.
            calculatedDirection.Normalize();

            var navigationElementComponentsInScene = GetAllNavigableElements();
            var navigationSourceObject = sourceObject;

            if (navigationSourceObject == null)
                return null;

            var objectposition = navigationSourceObject.transform.position;
            var objectPosition2D = new Vector2(objectposition.x, objectposition.y);

            var shortestDegreeDistance = float.MaxValue;
            var shortestDistance = float.MaxValue;

            GameObject bestFittingComponent = null;

            float maxDistance = maxNavigationDistance;
            float maxDistancePow = maxDistance * maxDistance;

            // Score = squared distance × max(CoreAngle, angle). Angles under CoreAngle count as
            // equal, so a nearer element wins over one that is only slightly better aligned. For
            // example, with CoreAngle 10, 5° at distance 100 scores 100000 and 20° at distance 50
            // scores 50000.
            foreach (var uiNavigationComponent in navigationElementComponentsInScene)
            {
                if (uiNavigationComponent.IgnoreForNavigation() == false &&
                    uiNavigationComponent.gameObject != navigationSourceObject)
                {
                    var rectTransform = uiNavigationComponent.GetComponent<RectTransform>();

                    var uiElementCenter = new Vector2(uiNavigationComponent.transform.position.x,
                        uiNavigationComponent.transform.position.y);

                    // There are 5 reference points at a rect transform. On for the pivot and one at each corner
                    var uiReferenceLocations = new List<Vector2>();
                    uiReferenceLocations.Add(uiElementCenter);
                    // The rect corners are taken as offsets from the transform position in
                    // unscaled local units, so the points are exact only when the canvas scale is
                    // 1.
                    uiReferenceLocations.Add(new Vector2(uiElementCenter.x + rectTransform.rect.xMin,
                        uiElementCenter.y + rectTransform.rect.yMax));
                    uiReferenceLocations.Add(new Vector2(uiElementCenter.x + rectTransform.rect.xMin,
                        uiElementCenter.y + rectTransform.rect.yMin));
                    uiReferenceLocations.Add(new Vector2(uiElementCenter.x + rectTransform.rect.xMax,
                        uiElementCenter.y + rectTransform.rect.yMax));
                    uiReferenceLocations.Add(new Vector2(uiElementCenter.x + rectTransform.rect.xMax,
                        uiElementCenter.y + rectTransform.rect.yMin));

                    // Get connecting vector.
                    var connectingVector = uiElementCenter - objectPosition2D;

                    var navigationFailed = false;

                    for (var index = 0; index < uiReferenceLocations.Count; index++)
                    {
                        if (!navigationFailed)
                        {
                            var referenceLocation = uiReferenceLocations[index];

                            var connectingVectorToReference = referenceLocation - objectPosition2D;
                            var sqrDistance = connectingVectorToReference.sqrMagnitude;

                            // A pivot beyond range rules out the whole element. A corner beyond
                            // range only skips that one point.
                            if (sqrDistance >= maxDistancePow)
                            {
                                if (index == 0)
                                {
                                    navigationFailed = true;
                                }

                                continue;
                            }

                            // then calculate angle between input vector and connecting vector.
                            var angle = Vector2.Angle(calculatedDirection, connectingVector);
                            var combinedDistance = sqrDistance * Mathf.Max(CoreAngle, angle);

                            var maxCombinedDistance = shortestDistance * Mathf.Max(CoreAngle, shortestDegreeDistance);

                            // Keeps points within half a sector of the direction: 45° for four
                            // directions, 22.5° for eight.
                            if (angle < GetNavigationSegmentationAngle(segmentationType))
                            {
                                // check if the combined distance is smaller than the previous best
                                if (combinedDistance < maxCombinedDistance)
                                {
                                    shortestDegreeDistance = angle;
                                    shortestDistance = sqrDistance;
                                    bestFittingComponent = uiNavigationComponent.gameObject;
                                }
                            }
                            else
                            {
                                if (index == 0)
                                {
                                    // If pivot already exceeded angle we skip the element.
                                    navigationFailed = true;
                                }
                            }
                        }
                    }
                }
            }

            if (bestFittingComponent != null)
            {
                return bestFittingComponent;
            }

            return null;
        }

        /// <summary>
        /// Any other value leaves NavigationDirections unchanged.
        /// </summary>
        private void SetNavigationDirections(NavigationDirectionSegmentation segmentationType)
        {
            switch (segmentationType)
            {
                case NavigationDirectionSegmentation.Quater:
                    NavigationDirections = UINavigationDirections.QuaterSegmentation;
                    break;
                case NavigationDirectionSegmentation.Eight:
                    NavigationDirections = UINavigationDirections.EigthSegmentation;
                    break;
            }
        }

        /// <summary>
        /// The fixed values match the constants in UINavigationDirections. SegmentationAngleMargin
        /// is not used here.
        /// </summary>
        private float GetNavigationSegmentationAngle(NavigationDirectionSegmentation segmentationType)
        {
            switch (segmentationType)
            {
                case NavigationDirectionSegmentation.Quater:
                    return Mathf.Clamp(45, 0, 45);
                case NavigationDirectionSegmentation.Eight:
                    return Mathf.Clamp(22.5f, 0, 22.5f);
            }

            return Mathf.Clamp(22.5f, 0, 22.5f);
        }
    }
}
