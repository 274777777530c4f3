/*
 * Exposes a settable id and takes a callback that marks Unity objects dirty.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Export
{
	public interface IExportableTileWithDataSelection
	{
		int Id { get; set; }
		void SetDirty(Action<UnityEngine.Object> dirtyFct);
	}
}
