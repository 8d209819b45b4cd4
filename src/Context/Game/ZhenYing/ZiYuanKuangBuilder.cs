/*
 * Persistent Unity singleton with an empty Init method and no other behaviour.
 */
using System;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.Context.Game.ZhenYing
{
    public class ZiYuanKuangBuilder : UnitySingletonPersistent<ZiYuanKuangBuilder>
    {
        public void Init()
        {
            
        }
    }
}
