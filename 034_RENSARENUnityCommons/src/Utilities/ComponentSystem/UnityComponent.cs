/*
 * Abstract MonoBehaviour base for IUnityComponent that leaves the settable Controller property to
 * subclasses.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities.ComponentSystem
{
    [IgnoreForCoverage]
    public abstract class UnityComponent : MonoBehaviour, IUnityComponent
    {
        public abstract IComponentController Controller { get; set; }
    }
}
