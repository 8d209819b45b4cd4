using System.Collections;

namespace com.bribevex.SDK
{
    /// <summary>
    /// A 3D actor made from a model prefab.
    /// </summary>
    public interface IActorController
    {
        /// <summary>
        /// Makes the actor's instance through the pool; with isAsync it waits one frame first.
        /// </summary>
        IEnumerator InstantiateAsync(bool isAsync, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority);

        /// <summary>
        /// Destroys the instance now; an instantiation still waiting makes nothing.
        /// </summary>
        void DestroyImmediately();
    }
}
