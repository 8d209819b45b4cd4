using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// The tank shown in the main scene (UIModel.SceneTankActorController); the UI shows and hides
    /// it through ShowUI3DActorSignal and HideUI3DActorSignal.
    /// </summary>
    public class SceneTankActorController : ActorObjectManager.ActorController, IUI3DActorController
    {
        public SceneTankActorController(string prefabResourcePath, Transform parent)
            : base(prefabResourcePath, parent, null)
        {
        }

        public void Show()
        {
            SetActive(true);
        }

        public void Hide()
        {
            SetActive(false);
        }

        private void SetActive(bool isActive)
        {
            if (null != ActorGameObject)
            {
                ActorGameObject.SetActiveSilent(isActive);
            }
        }
    }
}
