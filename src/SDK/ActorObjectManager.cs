/*
 * Builds UI 3D actors from model prefabs and tears them down. CreateUI3DActor only records the
 * prefab path, the camera transform as parent and the placement in an ActorController; nothing is
 * loaded until the caller runs InstantiateAsync as a coroutine, which takes the instance from a
 * PrefabPoolManager. DestroyImmediately sets a flag so a pending instantiation makes nothing, and
 * destroys any instance already made.
 */
using System.Collections;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Creates and destroys the 3D actors that UI cameras render.
    /// </summary>
    public class ActorObjectManager
    {
        /// <summary>
        /// A model id names the prefab UI/Actor/Model_{id}.
        /// </summary>
        private const string ModelPrefabPathFormat = "UI/Actor/Model_{0}";

        public IActorController CreateUI3DActor(int modelId, Camera camera, TransformHelper.TransformData transformData)
        {
            // Example: modelId 7 gives the path UI/Actor/Model_7.
            return CreateUI3DActor(string.Format(ModelPrefabPathFormat, modelId), camera, transformData);
        }

        /// <summary>
        /// The actor goes under the camera, placed by transformData, once InstantiateAsync runs.
        /// </summary>
        public IActorController CreateUI3DActor(string prefabResourcePath, Camera camera, TransformHelper.TransformData transformData)
        {
            return new ActorController(prefabResourcePath, camera.transform, transformData);
        }

        public void DestroyObjectImmediately(IActorController actorController)
        {
            actorController.DestroyImmediately();
        }

        /// <summary>
        /// An actor made from a prefab under a parent.
        /// </summary>
        public class ActorController : IActorController
        {
            private readonly string _prefabResourcePath;
            private readonly Transform _parent;
            private readonly TransformHelper.TransformData _transformData;
            /// <summary>
            /// Set by DestroyImmediately and never cleared, so a destroyed controller makes no
            /// instance even if InstantiateAsync runs again.
            /// </summary>
            private bool _isDestroyed;

            public ActorController(string prefabResourcePath, Transform parent, TransformHelper.TransformData transformData)
            {
                _prefabResourcePath = prefabResourcePath;
                _parent = parent;
                _transformData = transformData;
            }

            /// <summary>
            /// Null until instantiated and after destruction.
            /// </summary>
            public GameObject ActorGameObject { get; private set; }

            public IEnumerator InstantiateAsync(bool isAsync, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority)
            {
                if (isAsync)
                {
                    yield return null;
                }
                // Checked after the optional one-frame wait, so a destroy during that frame stops
                // the instance from being made.
                if (_isDestroyed)
                {
                    yield break;
                }
                // A prefab the pool can't load leaves ActorGameObject null, and the placement
                // below is skipped.
                ActorGameObject = prefabPoolManager.Instantiate(_prefabResourcePath, _parent);
                // A null transformData, as SceneTankActorController passes, keeps the prefab's own
                // local placement.
                if (null != ActorGameObject && null != _transformData)
                {
                    var actorTransform = ActorGameObject.transform;
                    actorTransform.localPosition = _transformData.Position;
                    actorTransform.localRotation = _transformData.Rotation;
                    actorTransform.localScale = _transformData.Scale;
                }
            }

            public void DestroyImmediately()
            {
                _isDestroyed = true;
                if (null != ActorGameObject)
                {
                    ActorGameObject.DestroyImmediate();
                    // Cleared so that later null checks, such as in
                    // SceneTankActorController.SetActive, skip the destroyed object.
                    ActorGameObject = null;
                }
            }
        }
    }
}
