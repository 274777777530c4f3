/*
 * A MonoBehaviour holding the serialized list of trigger script items. The ITriggerScriptComponent
 * getter returns that same list instance.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// The editor implementation of ITriggerScriptComponent.
	/// <see cref="ITriggerScriptComponent">The interface</see>
	/// </summary>
	[UsedImplicitly]
	public class TriggerScriptComponent : MonoBehaviour, ITriggerScriptComponent
	{
		[SerializeField]
		public List<TriggerScriptItem> Items = new List<TriggerScriptItem>();

		IEnumerable<TriggerScriptItem> ITriggerScriptComponent.Items
		{
			get { return Items; }
		}
	}
}
