using Dalvevio.Unity.Implementations.Adaptions.Wrapper;

namespace Dalvevio.Unity.Implementations.Adaptions.FloatingText
{
	/// <summary>
	/// Keeps a UI element (a label, a marker) over its Target in the scene; the placement is the
	/// one of GameObjectAnchorUpdater.
	/// </summary>
	public class FollowTarget : GameObjectAnchorUpdater
	{
	}
}
