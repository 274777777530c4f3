/*
 * Creates achievement view models by id, takes them back through Release, looks up raw
 * achievements, and is disposable.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression
{
	public interface IAchievementFactory : IDisposable
	{
		IAchievementViewModel Create(ulong achievementId);
		void Release(IAchievementViewModel viewModel);
		IAchievement GetAchievement(ulong achievementId);
	}
}
