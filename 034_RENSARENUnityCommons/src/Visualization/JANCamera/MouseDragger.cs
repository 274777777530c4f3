/*
 * Turns screen-space mouse movement into world-space pan offsets. StartDrag records the screen
 * point and its world hit. Each Drag call projects the previous screen point, advances it by the
 * delta, projects the new point onto a horizontal plane at the old hit's height and returns the
 * world difference in XZ. A failed projection clears ValidDrag; the next successful Drag returns
 * zero and sets it again.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public class MouseDragger : IMouseDragger
	{
		public bool ValidDrag { get; private set; }

		public RENSAREN.Core.Compatibility.Math.Vector2D StartScreenPosition { get; private set; }
		public Vector3                      StartWorldPosition { get; private set; }

        private readonly IGameCameraComponent mGameCameraComponent;
        
        public MouseDragger( IGameCameraComponent gameCameraComponent )
		{
			mGameCameraComponent = gameCameraComponent;
			ValidDrag = true;
		}

		public void StartDrag( RENSAREN.Core.Compatibility.Math.Vector2D mousePosition )
        {
			StartScreenPosition = mousePosition;
			Vector3? worldPosition = mGameCameraComponent.GetWorldPositionFromScreenPosition( mousePosition );
			if( worldPosition != null )
			{
				StartWorldPosition = (Vector3)worldPosition;
			}
			else
			{
				ValidDrag = false;
			}
		}

		public UnityEngine.Vector2 Drag( RENSAREN.Core.Compatibility.Math.Vector2D dragDirection )
		{
			// If very very low value return zero
			if( dragDirection.SquaredAbs() < 0.0001 )
			{
				return Vector2.zero;
			}

            Vector3? oldPosition = mGameCameraComponent.GetWorldPositionFromScreenPosition( StartScreenPosition );
			if( oldPosition == null )
            {
				ValidDrag	 = false;
				return Vector2.zero;
			}
			
			StartScreenPosition += dragDirection;
			// The old hit's height is used so both points lie on one plane. Old (5,0,5) and new
			// (4,0,5) give a difference of (1,0,0) and a return value of (1,0).
			Vector3? newPosition = mGameCameraComponent.GetWorldPositionFromScreenPositionOnDragPlane( StartScreenPosition, oldPosition.Value.y );
            if( newPosition == null )
			{
				ValidDrag	 = false;
				return Vector2.zero;
			}
			
			Vector3 diffVec = Vector3.zero;
			if( ValidDrag )
			{
				diffVec = (Vector3)oldPosition - (Vector3)newPosition;
			}
			else
			{
				// After a failure the first successful call only re-validates and returns zero, so
				// no jump comes from a stale anchor.
				ValidDrag = true;
			}
			
            // Only the accumulated StartWorldPosition is scaled by drag speed; the returned offset
            // is not.
            StartWorldPosition += diffVec * mGameCameraComponent.MouseDragSpeed;
			
			return new Vector2( diffVec.x, diffVec.z );
		}
	}
}
