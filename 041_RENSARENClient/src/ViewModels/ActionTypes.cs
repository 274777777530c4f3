/*
 * Enumerates four kinds of action points: Standard, Movement, Resting and Rage.
 */
#region Using Directives


#endregion

namespace RENSAREN.Client.ViewModels
{
    public enum ActionTypes
    {
        Standard,
        Movement,
        Resting,
        Rage
    }
}
