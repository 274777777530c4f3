/*
 * Collects effect feedback entries for one time step and exposes them for enumeration in the order
 * they were added. Entries come in singly or from a sequence. They go into a list created by the
 * constructor, and enumeration reads that list directly.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;


namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback {
  public class TimeStep : IEnumerable<AnEffectFeedback>  {


    
    #region members
    
    readonly IList<AnEffectFeedback> mEffectFeedbacks;

    #endregion


    #region construction
    

    public TimeStep () {
      mEffectFeedbacks = new List<AnEffectFeedback> ();
    }


    #endregion


    #region methods


    public void AddEffectFeedback ( AnEffectFeedback effectFeedback ) {
      mEffectFeedbacks.Add (effectFeedback);
    }


    /// <summary>
    /// Appends each item in sequence order and keeps duplicates; a null sequence throws when the
    /// foreach starts.
    /// </summary>
    public void AddEffectFeedbacks ( IEnumerable<AnEffectFeedback> effectFeedbacks ) {
      foreach (AnEffectFeedback effectFeedback in effectFeedbacks) {
        mEffectFeedbacks.Add (effectFeedback);
      }
    }


    #region IEnumerable<AnEffectFeedback> implementation
    

    /// <summary>
    /// The list's own enumerator is returned, so adding entries during enumeration makes the next
    /// MoveNext throw.
    /// </summary>
    public IEnumerator<AnEffectFeedback> GetEnumerator () {
      return mEffectFeedbacks.GetEnumerator ();
    }


    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () {
      return GetEnumerator ();
    }


    #endregion


    #endregion


  }
  

}
