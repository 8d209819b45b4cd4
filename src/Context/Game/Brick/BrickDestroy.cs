/*
 * Serves as a removal zone: when a cube's child collider leaves this trigger, that collider's
 * object is passed to BrickManager.CubeDestroy.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickDestroy :MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// OnTriggerStay会一直持续,因为stay一直存在
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            // Exit fires once per departure.
            if (other.tag == "Cube" && other.transform.parent.GetComponent<BrickCube>() != null)
            {
               
                SDK.RedPacket.SingletonMonoBehaviour<BrickManager>.Instance.CubeDestroy(other.gameObject, true);
            }
        }
    }
}
