/*
 * Exposes a settable agent id and takes a callback that marks Unity objects dirty.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Export
{
	public interface IAgentReceiver
	{
		int AgentId { get; set; }
		void SetDirty(Action<UnityEngine.Object> setDirty);
	}
}
