/*
 * Each frame, turns the object about its local x axis only, so its forward axis points as close to
 * the main camera as that allows.
 */
using UnityEngine;

public class muzzleBillboard : MonoBehaviour {
    Transform mCamera;
    // Use this for initialization
    void Awake () {
        mCamera = Camera.main.transform;
    }
    void Update () {
    
        Vector3 BBPos = transform.InverseTransformPoint(mCamera.position);
        // Dropping x keeps the target direction in the local y-z plane.
        BBPos.x = 0;
       
        transform.rotation = Quaternion.FromToRotation(transform.forward, transform.TransformDirection(BBPos)) * transform.rotation;
    }
}
