/*
 * Applies a combined texture to an attachable under a combining specification, or copies from one
 * attachable to another.
 */
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
	public interface IMaterialSetter
	{
		void Apply(IAttachable attachable, TextureCombinationElement texture, TextureCombiningSpecification specification);
		void CopyFromTo(IAttachable from, IAttachable to);
	}
}
