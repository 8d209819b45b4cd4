// Stand-in for the game server and the client's connection to it.
using System;
using System.Collections;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// Takes each message and answers it on the next frame by calling its response callback.
    /// </summary>
    public class GameServerConnection : MonoBehaviour
    {
        /// <summary>
        /// Opens a connection, held by a GameObject of its own.
        /// </summary>
        public static GameServerConnection Connect()
        {
            return new GameObject("GameServerConnection").AddComponent<GameServerConnection>();
        }

        public void Send(object message, Action responseCallback)
        {
            Debug.Log("GameServer received " + message);
            StartCoroutine(Answer(responseCallback));
        }

        private IEnumerator Answer(Action responseCallback)
        {
            yield return null;
            if (responseCallback != null)
            {
                responseCallback();
            }
        }
    }
}
