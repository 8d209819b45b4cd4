using com.bribevex.Context.UI;

namespace com.bribevex.Context.Login.UI
{
    /// <summary>
    /// The login screen that LoginModel.GotoLogin opens.
    /// </summary>
    public class LoginUIView : UIBaseUIView
    {
    }
}
