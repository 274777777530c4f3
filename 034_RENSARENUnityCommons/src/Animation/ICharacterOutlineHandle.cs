namespace RENSAREN.UnityCommons.Animation {
    /// <summary>
    /// Stands for one outline that Set put on a character. Callers keep it only to hand it back to
    /// Remove, which takes away exactly that outline and leaves the others.
    /// </summary>
    public interface ICharacterOutlineHandle {
    }
}
