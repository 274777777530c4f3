/*
 * Builds a texture atlas from a set of atlas elements according to a texture combining
 * specification.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
	public interface IAtlasCombiner
	{
		void BuildAtlas(IEnumerable<AtlasElement> elements, TextureCombiningSpecification specification);
	}
}
