/*
 * Each frame a timer swinging between 0 and 2 samples the Movement curve, and the sample tilts
 * four edge transforms in mirrored pairs.
 */
using UnityEngine;

public class TileEffect : MonoBehaviour
{

    public AnimationCurve Movement;
    public Transform Edge_01;
    public Transform Edge_02;
    public Transform Edge_03;
    public Transform Edge_04;
    public float Timer;
    public float Speed = 1f;
    public bool reverse;

    void Update()
    {
        // The timer can overshoot the range by one frame's step before reversing, e.g. 1.99 + 0.02
        // = 2.01.
        Timer += (reverse ? -1 : 1) * Time.deltaTime * Speed; 
        if (Timer > 2)
        {
            reverse = true;
        }
        else if (Timer < 0)
        {
            reverse = false;
        }

        // A curve value of 1 gives ±30 degrees; Edge_01 and Edge_03 turn about z, Edge_02 and
        // Edge_04 about x, each pair with opposite signs.
        Edge_01.localEulerAngles = new Vector3(0, 0, Movement.Evaluate(Timer) * -30);
        Edge_02.localEulerAngles = new Vector3(Movement.Evaluate(Timer) * 30, 0, 0);
        Edge_03.localEulerAngles = new Vector3(0, 0, Movement.Evaluate(Timer) * 30);
        Edge_04.localEulerAngles = new Vector3(Movement.Evaluate(Timer) * -30, 0, 0);

    }
}
