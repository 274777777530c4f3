/*
 * Attack pattern display model with observable line-of-sight requirement and icon values.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IAttackPatternViewModel
	{
        IObservableValue<bool> RequiresLineOfSight { get; }

        IObservableValue<String> Icon { get; }
	}
}
