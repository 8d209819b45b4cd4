using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Server id -> role info of the account on that server, saved with SystemSetting.
    /// </summary>
    [Serializable]
    public class AccountServerDataSerializableDictionary : Dictionary<int, SystemSetting.AccountServerData>
    {
    }
}
