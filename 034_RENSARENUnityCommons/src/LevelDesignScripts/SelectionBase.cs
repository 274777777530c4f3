using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    /// <summary>
    /// This class indicates which object is the "root" of the object, and should get access to the script that creates it
    /// </summary>
    [SelectionBase]
    public class SelectionBase : MonoBehaviour
    {
    }
}
