/*
 * Starts a Unity coroutine from an enumerator and returns its Coroutine handle.
 */
using System.Collections;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces
{
	public interface ICoroutineService
	{
		Coroutine StartCoroutine(IEnumerator routine);
	}
}
