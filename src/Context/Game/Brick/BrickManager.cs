using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    /// <summary>
    /// Merges touching cubes and removes the cubes that leave the field.
    /// </summary>
    public class BrickManager : SingletonMonoBehaviour<BrickManager>
    {
        /// <summary>
        /// Cubes already merged; OnTriggerStay keeps calling until they are destroyed.
        /// </summary>
        private readonly HashSet<Transform> _mergedCubes = new HashSet<Transform>();

        /// <summary>
        /// Replaces two cubes by one cube of the next step where they met. A wildcard takes the
        /// next step of the other cube.
        /// </summary>
        public void CubeTogether(Transform cube, Transform otherCube)
        {
            _mergedCubes.RemoveWhere(t => t == null);
            if (_mergedCubes.Contains(cube) || _mergedCubes.Contains(otherCube))
            {
                return;
            }
            _mergedCubes.Add(cube);
            _mergedCubes.Add(otherCube);

            BrickCube brickCube = cube.GetComponent<BrickCube>();
            BrickCube other = otherCube.GetComponent<BrickCube>();
            BrickCube from = brickCube.isColorfull ? other : brickCube;
            Vector3 position = (cube.position + otherCube.position) * 0.5f;
            Transform parent = cube.parent;
            Destroy(cube.gameObject);
            Destroy(otherCube.gameObject);

            RInstancePrefabLoader loader = RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "BrickCube", true, parent);
            loader.InstanceAsset.transform.position = position;
            loader.InstanceAsset.GetComponent<BrickCube>().SetCube(this, from.level + 1, from.number + 1);
        }

        /// <summary>
        /// Destroys a cube that left the field; with isBox the object is the cube's Box and its
        /// cube goes.
        /// </summary>
        public void CubeDestroy(GameObject cube, bool isBox)
        {
            Destroy(isBox ? cube.transform.parent.gameObject : cube);
        }
    }
}
