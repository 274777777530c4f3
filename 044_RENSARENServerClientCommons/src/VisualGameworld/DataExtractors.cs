/*
 * Builds the four default data extractors over one shared static-data source and exposes them as
 * properties that only this class sets.
 */
#region

using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

#endregion

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// Container class for data extractors.
    /// </summary>
    public class DataExtractors : IDataExtractors
    {
        #region Constructor

        public DataExtractors(IStaticData staticData)
        {
            SkillDataExtractor = new DefaultSkillDataExtractor(staticData);
            CoreDataExtractor = new DefaultCoreDataExtractor(staticData);
            // The skill extractor must already exist here, because the character extractor
            // receives it and resolves character skills through the same instance that callers of
            // SkillDataExtractor get.
            CharacterDataExtractor = new DefaultCharacterDataExtractor(staticData, SkillDataExtractor);
            GameplayDataExtractor = new DefaultGameplayDataExtractor(staticData);
        }

        #endregion

        #region Implementation of IDataExtractors

        public IGameplayDataExtractor GameplayDataExtractor { get; private set; }

        public ICoreDataExtractor CoreDataExtractor { get; private set; }

        public ICharacterDataExtractor CharacterDataExtractor { get; private set; }

        public ISkillDataExtractor SkillDataExtractor { get; private set; }

        #endregion
    }
}
