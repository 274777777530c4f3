/*
 * Grows the x and z scale by Speed per second from 0 to 5, then restarts, fading alpha from 1 to 0
 * each cycle.
 */
using UnityEngine;

public class WarpExplosion : MonoBehaviour {

    void OnEnable(){
        Size = 0.0f;
    }

    // Update is called once per frame
    void Update () {
        Size += Time.deltaTime*Speed;

        if(Size >= 5.0f)
        {
            Size =0.0f;
        }

        transform.localScale = new Vector3(Size,1.0f,Size);

        // With Speed 2, a cycle takes 2.5 seconds.
        renderer.material.SetFloat("_AlphaPower",1 - Size/5.0f);

    }
    private float Size;

    public float Speed;
}
