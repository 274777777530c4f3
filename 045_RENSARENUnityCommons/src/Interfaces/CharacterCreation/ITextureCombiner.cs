/*
 * Merges several texture combination elements into a single element that matches a target
 * combining specification.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
	public interface ITextureCombiner
	{
		TextureCombinationElement CombineTextures(TextureCombiningSpecification target, IEnumerable<TextureCombinationElement> item);
	}
}
