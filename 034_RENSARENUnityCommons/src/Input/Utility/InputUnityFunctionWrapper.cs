/*
 * Wraps static UnityEngine.Input and Screen queries plus an assignable cursor behind
 * IInputUnityFunctionWrapper. Unity touches and positions are converted into TouchData and
 * Vector2D values.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input.Mouse;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Utility
{
    public struct TouchData
    {
        public TouchData(TouchPhase phase, Vector2D position, Vector2D deltaPosition, float deltaTime, int id) : this()
        {
            Phase = phase;
            Position = position;
            DeltaPosition = deltaPosition;
            DeltaTime = deltaTime;
            Id = id;
        }

        public TouchData(Touch touch) : this()
        {
            Phase = touch.phase;
            Position = new Vector2D(touch.position.x, touch.position.y);
            DeltaPosition = new Vector2D(touch.deltaPosition.x, touch.deltaPosition.y);
            DeltaTime = touch.deltaTime;
            Id = touch.fingerId;
        }

        public TouchPhase Phase { get; private set; }
        public Vector2D Position { get; private set; }
        public Vector2D DeltaPosition { get; private set; }
        public float DeltaTime { get; private set; }
        public int Id { get; private set; }
    }

    public class InputUnityFunctionWrapper : IInputUnityFunctionWrapper
    {
        public IEnumerable<TouchData> CurrentTouches
        {
            get
            {
                // A lazy iterator: nothing is read until it is enumerated, and each enumeration
                // copies Input.touches afresh for the current frame.
                foreach (Touch touch in UnityEngine.Input.touches)
                {
                    yield return new TouchData(touch);
                }
            }
        }

        public float MouseWheelAmount => UnityEngine.Input.GetAxis("Mouse ScrollWheel");

	    public float ConvertInchToPixels(float inch)
	    {
		    // For example, 0.5 inch at 326 dpi gives 163 pixels; where Screen.dpi reports 0, the
		    // result is 0.
		    return inch * Screen.dpi;
	    }

	    public bool IsMouseButtonReleased(int buttonIndex)
	    {
	        // GetMouseButtonUp/Down and GetKeyUp/Down are true only in the frame the state
	        // changes, which gives the controllers edges rather than held states.
	        return UnityEngine.Input.GetMouseButtonUp(buttonIndex);
	    }

	    public bool IsMouseButtonPressed(int buttonIndex)
	    {
	        return UnityEngine.Input.GetMouseButtonDown(buttonIndex);
	    }

	    /// <summary>
	    /// MouseCursor has to be assigned before this is read. The position comes from that cursor,
	    /// not from Input.mousePosition.
	    /// </summary>
	    public Vector2D MousePosition => MouseCursor.GetScreenPosition();

	    public bool IsKeyPressed(KeyCode keyCode)
	    {
	        return UnityEngine.Input.GetKeyDown(keyCode);
	    }

	    public bool IsKeyReleased(KeyCode keyCode)
	    {
	        return UnityEngine.Input.GetKeyUp(keyCode);
	    }

	    public bool IsAnyKeyDown()
	    {
	        // Unlike the edge queries, anyKey stays true for as long as any key or mouse button is
	        // held.
	        return UnityEngine.Input.anyKey;
	    }

        public bool IsUserInterfaceSelected()
        {
            // Always false, so this wrapper never reports the user interface as selected.
            return false;
        }

        public IMouseCursor MouseCursor { get; set; }
    }
}
