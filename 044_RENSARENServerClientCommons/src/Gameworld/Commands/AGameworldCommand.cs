/*
 * Base for gameworld commands: ExecutionTime starts as the UTC construction time but remains
 * settable, and subclasses implement Execute.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public abstract class AGameworldCommand : IGameworldCommand
	{
		protected AGameworldCommand()
		{
			ExecutionTime = System.DateTime.UtcNow;
		}

		public abstract void Execute(ICommandContext context);

		public DateTime ExecutionTime { get; set; }
	}
}
