/*
 * Describes one character that may be spawned: its index, data, skin, start positions, a fallback
 * spawn area and a scripted restriction. All of these are set once by a constructor and cannot be
 * changed afterwards.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class CharacterSpawnCandidate
  {
    public int Index { get; private set; }
    public ICharacterData CharacterData { get; private set; }
    public ISkinData SkinData { get; private set; }
    public int MovementRange { get; private set; }
    public ICellPositionSet StartPositions { get; private set; }
    public ICellArea AlternativeSpawnArea { get; private set; }
    public ScriptedCharacterSpawnRestriction SpawnRestriction { get; private set; }

    /// <summary>
    /// Shorter overload that forwards with ScriptedCharacterSpawnRestriction.NoRestriction.
    /// </summary>
    public CharacterSpawnCandidate(int index, ICharacterData characterData, ICellPositionSet startPositions, ICellArea alternativeSpawnArea, ISkinData skinData)
        : this(index, characterData, startPositions, alternativeSpawnArea, ScriptedCharacterSpawnRestriction.NoRestriction, skinData)
    { }

    public CharacterSpawnCandidate(int index, ICharacterData characterData, ICellPositionSet startPositions, ICellArea alternativeSpawnArea, ScriptedCharacterSpawnRestriction spawnRestriction, ISkinData skinData)
    {
      Index = index;
      CharacterData = characterData;
      // MovementRange is read once here and stored, so it keeps this value even if the character
      // data later reports another. A null characterData throws at this line.
      MovementRange = characterData.MovementRange;
      StartPositions = startPositions;
      AlternativeSpawnArea = alternativeSpawnArea;
      SpawnRestriction = spawnRestriction;
      SkinData = skinData;
    }
  }
}
