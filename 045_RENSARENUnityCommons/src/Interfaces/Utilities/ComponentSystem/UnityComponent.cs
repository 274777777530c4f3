/*
 * Abstract MonoBehaviour base that makes each derived Unity component expose a settable component
 * controller.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem
{
	public abstract class UnityComponent : MonoBehaviour,
		IUnityComponent
	{
		public abstract IComponentController Controller { get; set; }
	}
}
