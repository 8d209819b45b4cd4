using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// The channel SDK's login answer, kept with the account.
    /// </summary>
    [Serializable]
    public class SDKData
    {
        public string UserId;
        public string Token;
    }
}
