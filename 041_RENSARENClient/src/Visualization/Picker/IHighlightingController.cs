/*
 * Disposable highlighting controller. Initialize binds it to a selection, and Pause and Resume
 * stop and restart its work.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface IHighlightingController : IDisposable
	{
        void Pause();
        void Resume();
        void Initialize(ISelection selection);
    }
}
