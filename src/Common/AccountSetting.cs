namespace com.bribevex.Common
{
    /// <summary>
    /// 帐号设置, saved under the account name.
    /// </summary>
    public class AccountSetting : JsonData
    {
        public string LastPassword;
        public string LastChannel;
        public SDKData SDKData;
    }
}
