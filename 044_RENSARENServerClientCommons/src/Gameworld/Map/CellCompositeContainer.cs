/*
 * Builds one composite per cell position when the object is constructed, then returns them by
 * position. Each composite holds its position and its own runtime status-effect container.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.StatusEffects;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
	public class CellCompositeContainer : ICellCompositeContainer
	{
		private readonly IStatusEffectDispatcherFactory mStatusEffectDispatcherFactory;
		private readonly IDictionary<IntVector2D, IComposite> mCompositeMap = new Dictionary<IntVector2D, IComposite>(new AotCompatibleComparer<IntVector2D>());

		public CellCompositeContainer(IEnumerable<IntVector2D> cellPositions, IStatusEffectDispatcherFactory statusEffectDispatcherFactory)
		{
			mStatusEffectDispatcherFactory=statusEffectDispatcherFactory;
			GenerateCompositeMap(cellPositions);
		}

		private void GenerateCompositeMap(IEnumerable<IntVector2D> cellPositions)
		{
			// Dictionary.Add throws ArgumentException on a repeated position, so each cell must
			// appear only once in the input.
			foreach (var cellPosition in cellPositions)
				mCompositeMap.Add(cellPosition, CreateCellComposite(cellPosition));
		}

		private Composite CreateCellComposite(IntVector2D position)
		{
			var result=new Composite();
			result.AddComponent(position);
			// Every cell gets a separate container, built from the shared dispatcher factory.
			result.AddComponent(new RuntimeStatusEffectContainer(mStatusEffectDispatcherFactory));
			return result;
		}

		public IComposite GetCompositeAt(IntVector2D position)
		{
			// Positions not supplied at construction raise KeyNotFoundException, and the message
			// names the position.
			if (!mCompositeMap.ContainsKey(position))
				throw new KeyNotFoundException($"No cell composite found at position {position}");

			return mCompositeMap[position];
		}
	}
}
