using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// Model of the login context.
    /// </summary>
    public class LoginModel : Singleton<LoginModel>, IContextModel
    {
        public void Init()
        {
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// Opens the Login UI.
        /// </summary>
        public void GotoLogin()
        {
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Login });
        }

        public void Tick(float deltaTimeInSeconds)
        {
        }
    }
}
