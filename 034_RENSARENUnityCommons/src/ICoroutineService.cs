/*
 * Starts a Unity coroutine from an IEnumerator and returns its Coroutine handle.
 */
using System.Collections;
using UnityEngine;

namespace RENSAREN.UnityCommons {
    public interface ICoroutineService {
        Coroutine StartCoroutine(IEnumerator routine);
    }
}
