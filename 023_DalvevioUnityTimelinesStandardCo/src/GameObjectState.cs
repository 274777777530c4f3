/*
 * The two states a timeline effect can put a game object into.
 */
namespace Dalvevio.Unity.Timelines.StandardComponents
{
    public enum GameObjectState
    {
        Activate, 
        Deactivate
    }
}
