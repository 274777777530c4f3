/*
 * Spins the earth transform around its local Y axis from horizontal mouse drags with either
 * button, and lets it coast to a stop after release.
 */
using UnityEngine;

public class SphereDragRotationBehaviour : MonoBehaviour
{
	public Transform earth;
	public float RotationSpeed = 1.0f;

	private float mPos = 0.0f;
	private bool mRememberedPosition = false;
	private float mCurrentDelta = 0.0f;
	private int mSign = 0;
	void Update ()
    {
        if (Input.GetMouseButtonDown(0) ||
            Input.GetMouseButtonDown(1))
        {
			// Recording the press position here makes the first drag frame's delta 0, so the
			// sphere does not jump.
			mPos = Input.mousePosition.x;
			mRememberedPosition = true;
		}

        if ( !Input.GetMouseButton(0) &&
             !Input.GetMouseButton(1) )
            mRememberedPosition = false;


        if ( mRememberedPosition )
        {
			float delta = mPos - Input.mousePosition.x;
			mSign = (delta > 0) ? 1 : -1;
			mCurrentDelta = Mathf.Abs (delta);
			mPos = Input.mousePosition.x;
		
			earth.RotateAroundLocal(new Vector3(0, mSign, 0), mCurrentDelta * RotationSpeed/500);
		}else
        {
			// Coasting reuses the last drag speed and cuts it by 100 per second; at 60 frames per
			// second a speed of 20 fades in about 12 frames.
			if( mCurrentDelta > 0.01)
            {
				mCurrentDelta -= 100.0f * Time.deltaTime;
				earth.RotateAroundLocal (new Vector3 (0, mSign, 0), mCurrentDelta * RotationSpeed / 500);
			}


		}

    }
}
