using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
	/// <summary>
	/// Unity side of a character figure: the VisualAgent logic is its controller. Cached figures
	/// keep this component and only get a new controller when an agent reuses them.
	/// </summary>
	public class VisualAgentComponent : UnityComponent, IVisualAgentComponent, IAnimateable
	{
		/// <summary>
		/// Set by the entity factory on spawn and cleared when the agent is disabled, which stops
		/// the random animations of a figure that went back to the cache.
		/// </summary>
		public IRandomAnimationTrigger RandomAnimator { get; set; }

		/// <summary>
		/// activeInHierarchy also reflects parents, so this can read false right after setting
		/// true.
		/// </summary>
		public bool Visible { get { return gameObject.activeInHierarchy; } set { gameObject.SetActive(value); } }

		public void Awake()
		{
			Anchors = new Attachable(gameObject, "");
		}

		public void Update()
		{
			// Only a figure bound to an agent animates on its own.
			if (RandomAnimator != null && Controller != null)
				RandomAnimator.Update(Time.deltaTime);
		}

		public Animator Animator
		{
			// Throws if there is no Animator under the object, inactive ones included.
			get { return GetComponentsInChildren<Animator>(true)[0]; }
		}

		public Bounds Bounds
		{
			// Requires a collider on this GameObject itself.
			get { return gameObject.collider.bounds; }
		}

		public Vector3 WorldPosition
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Vector3 ForwardDirection
		{
			get { return transform.forward; }
			set { transform.forward = value; }
		}

		public GameObject GameObject
		{
			get { return gameObject; }
		}

		void OnMouseEnter()
		{
			// Unity sends this for the collider under the mouse. A cached figure without an agent
			// ignores it.
			var agent = Controller as VisualAgent;
			if (agent != null) agent.HoverEnter();
		}

		void OnMouseExit()
		{
			var agent = Controller as VisualAgent;
			if (agent != null) agent.HoverLeave();
		}

		public void Dispose()
		{
			// Destroys the whole figure, not just this component.
			Destroy(gameObject);
		}

		public IAttachable Anchors { get; private set; }

		IComponentController mController;
		public override IComponentController Controller
		{
			get { return mController; }
			set { mController = value; }
		}

		public Transform GetAnchorByName(string anchorName)
		{
			// Matches by suffix, so "Hand_R" also finds a child named "Bip01_Hand_R".
			Transform returnValue = UnityCommons.CharacterCreation.TransformExtensions.FindChildRecursively(gameObject.transform, anchorName, (string a, string b) => a.EndsWith(b));

			if (returnValue == null) Logger.Error("Anchor '{0}' could not be found on object '{1}", anchorName, gameObject.name);
			return returnValue;
		}
	}
}
