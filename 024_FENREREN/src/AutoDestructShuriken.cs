/*
 * Removes a finished particle effect. While the object is enabled, a coroutine checks every half
 * second whether the system or any of its children is still alive, then either deactivates or
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!particleSystem.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
                break;
            }
        }
    }

    void OnEnable()
    {
        // Starts a fresh check on each enable, so a reactivated object is watched again.
        StartCoroutine("CheckIfAlive");
    }
}
