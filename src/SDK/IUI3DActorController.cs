namespace com.bribevex.SDK
{
    /// <summary>
    /// An actor that the UI shows or hides (ShowUI3DActorSignal / HideUI3DActorSignal).
    /// </summary>
    public interface IUI3DActorController
    {
        void Show();

        void Hide();
    }
}
