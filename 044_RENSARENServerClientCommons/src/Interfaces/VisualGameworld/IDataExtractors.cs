/*
 * Bundles the core, character, skill and gameplay extractors so one object hands out all four data
 * sources.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IDataExtractors {
        ICoreDataExtractor CoreDataExtractor { get; }
        ICharacterDataExtractor CharacterDataExtractor { get; }
        ISkillDataExtractor SkillDataExtractor { get; }
        IGameplayDataExtractor GameplayDataExtractor { get; }
    }
}
