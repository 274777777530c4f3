/*
 * Applies a list of animator parameter changes to one Animator found on a target or its children,
 * either on enable when ExecuteOnEnable is set or from the context menu.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
	public class SetAnimatorParameterOnExecution : MonoBehaviour
	{
		[UsedImplicitly]
		public bool ExecuteOnEnable;
		[UsedImplicitly]
		public ASetAnimatorParameterValueBehaviour[] Parameters;
		[UsedImplicitly]
		public GameObject Target;
		public Transform SearchParent;

		[UsedImplicitly]
		private void OnEnable()
		{
			if (ExecuteOnEnable)
			{
				Execute();
			}
		}

		[ContextMenu("Execute")]
		public void Execute()
		{
			// When SearchParent is set, Target becomes its first active child; if none is active,
			// Target keeps its earlier value, possibly a child chosen on a previous call.
			if (SearchParent != null)
			{
				for (var k = 0; k < SearchParent.childCount; k++)
				{
					var child = SearchParent.GetChild(k).gameObject;
					if (child.activeSelf)
					{
						Target = child;
						break;
					}
				}
			}

			if (Target == null)
			{
				return;
			}

			if (Parameters.Length == 0)
			{
				return;
			}

			var animator = Target.GetComponentsInChildren<Animator>().FirstOrDefault();

			if (animator == null)
			{
				return;
			}

			foreach (var param in Parameters)
			{
				param.Execute(animator);
			}
		}
	}
}
