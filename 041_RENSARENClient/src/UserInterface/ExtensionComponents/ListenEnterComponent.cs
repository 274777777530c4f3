/*
 * Unity component that checks each frame for a release of the Return key and passes it to its
 * logic object, which opens the console input for typing; disposing it destroys its game object.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using RENSAREN.Client.UserInterface.ExtensionComponents.Logic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ExtensionComponents
{
    public class ListenEnterComponent : ABaseExtensionComponent<ListenEnterComponentLogic>
    {
        public override void Dispose()
        {
            Destroy(gameObject);
        }

        public override string ComponentName { get { return "ListenEnterComponent"; } }

        public void Update()
        {
            if (Input.GetKeyUp(KeyCode.Return))
            {
                (mLogic as ListenEnterComponentLogic).StartEdit();
            }
        }
    }
}
